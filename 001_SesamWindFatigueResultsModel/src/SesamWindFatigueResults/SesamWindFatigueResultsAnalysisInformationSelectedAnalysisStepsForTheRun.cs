/*
 * Holds one flag per step selected for the run. Each flag is read from an element of its own name
 * and is false when that element is absent.
 */
using System.Xml.Serialization;

namespace SesamWindFatigueResults
{
    /// <summary>
    /// The analysis steps selected for the run.
    /// </summary>
    public class SesamWindFatigueResultsAnalysisInformationSelectedAnalysisStepsForTheRun
    {
        public bool RunFloatingWasimSetup { get; set; }

        public bool RunFloatingWasimSnapshots { get; set; }

        public bool RunFloatingWasimSolve { get; set; }

        public bool RunFloatingWasimStru { get; set; }

        public bool RunFloatingPrecompute { get; set; }

        public bool RunFloatingResponseReconstruction { get; set; }

        public bool RunFloatingResponseReconstructionWithMorison { get; set; }

        public bool RunMerger { get; set; }

        /// <summary>
        /// The flags are independent, and nothing here keeps them consistent, so RunSestra can be
        /// true while RunWajac is false.
        /// </summary>
        public bool RunSestra { get; set; }

        public bool RunPostProcessing { get; set; }

        public bool RunWajac { get; set; }
    }
}
