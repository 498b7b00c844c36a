using System.Linq;
using MELVENIX.Sesam.Wind.Common;
using SesamWindModel;

namespace MELVENIX.Sesam.Wind.Helpers.DesignLoadCase
{
    /// <summary>
    /// Which checks a design load case (a wave/wind combination) needs.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// A combination of an ULS workspace without simulation length is a static load case:
        /// no time series is simulated for it.
        /// </summary>
        public static bool IsThisAnUlsStaticLoadCase(SesamWindExtensionSetUpWaveWindCombination combination, WorkspaceType workspaceType)
        {
            return workspaceType == WorkspaceType.ULS && combination.SeastatsSimulationLength <= 0.0;
        }

        /// <summary>
        /// The Wajac input is checked for option 15 only when Wajac runs a time simulation of the
        /// whole structure: not for a static ULS load case and not for a superelement analysis.
        /// </summary>
        public static bool NeedToCheckForOpt15(bool isUlsStaticLoadCase, bool isSuperelementAnalysis, bool shallRunWajac)
        {
            return shallRunWajac && !isUlsStaticLoadCase && !isSuperelementAnalysis;
        }

        /// <summary>
        /// SCORR=1 on the Sestra FRSP command matters only for a modal superposition or spatial
        /// convergence analysis with prescribed displacements or accelerations (seismic files);
        /// true when no (selected, with <paramref name="selectedOnly"/>) combination is such.
        /// </summary>
        public static bool CheckIfTheSestraInpDoesNotHaveToBeCheckedForFrspScorr(SesamWindExtensionSetUp model, bool selectedOnly, SuperelementFormatType formatType)
        {
            bool modalOrSpatial = model.ProjectSettings.DoDynamicAnalysisModalSuperposition
                                  || formatType == SuperelementFormatType.SpatialConvergence;
            if (!modalOrSpatial)
            {
                return true;
            }

            var combinations = (model.WaveWindCombination ?? new SesamWindExtensionSetUpWaveWindCombination[0])
                .Where(c => !selectedOnly || c.Selected);
            return !combinations.Any(c => !string.IsNullOrEmpty(c.SeismicAccelerationInputFile) || !string.IsNullOrEmpty(c.SeismicDisplacementInputFile));
        }
    }
}
