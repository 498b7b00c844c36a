/*
 * Checks and renames the seismic input files given per combination, through CombinationInputFiles.
 * Acceleration files come from SeismicAccelerationInputFile and need ".quakeAcc". Displacement
 * files come from SeismicDisplacementInputFile and need ".quakeDisp". Each kind fills its own
 * InputFileNameChecks, so the results of the two kinds stay apart.
 */
using System.Collections.Generic;
using SesamWindModel;

namespace MELVENIX.Sesam.Wind.InputCreator.Sestra.InputFile
{
    /// <summary>
    /// The seismic acceleration (".quakeAcc") and displacement (".quakeDisp") files given per combination.
    /// </summary>
    public static class QuakeInputFile
    {
        public const string AccelerationExtension = ".quakeAcc";
        public const string DisplacementExtension = ".quakeDisp";

        /// <summary>
        /// Only the kinds asked for are checked; the checks of the other kind are left as they are.
        /// </summary>
        public static bool AreFileNamesOk(string projectFolderPath, List<SesamWindExtensionSetUpWaveWindCombination> combinations,
                                          bool checkAccelerationFiles, bool checkDisplacementFiles,
                                          InputFileNameChecks accelerationChecks, InputFileNameChecks displacementChecks)
        {
            // If both flags are false, the result is true and neither checks object is touched.
            bool ok = true;
            if (checkAccelerationFiles)
            {
                // The &= operator does not short-circuit, so the displacement check still runs and
                // fills its lists after the acceleration check has failed.
                ok &= CombinationInputFiles.AreFileNamesOk(projectFolderPath, combinations, c => c.SeismicAccelerationInputFile,
                                                           new[] { AccelerationExtension }, accelerationChecks);
            }

            if (checkDisplacementFiles)
            {
                // Returns false here when any displacement file is missing or only needs copying
                // to a valid name.
                ok &= CombinationInputFiles.AreFileNamesOk(projectFolderPath, combinations, c => c.SeismicDisplacementInputFile,
                                                           new[] { DisplacementExtension }, displacementChecks);
            }

            return ok;
        }

        /// <summary>
        /// True for the acceleration files, false for the displacement files.
        /// </summary>
        public static void CopyAndRenameFiles(string projectFolderPath, List<SesamWindExtensionSetUpWaveWindCombination> combinations, bool accelerationFiles)
        {
            // Only one kind is handled per call, so renaming both kinds takes two calls.
            if (accelerationFiles)
            {
                CombinationInputFiles.CopyAndRenameFiles(projectFolderPath, combinations, c => c.SeismicAccelerationInputFile,
                                                         (c, f) => c.SeismicAccelerationInputFile = f, new[] { AccelerationExtension });
            }
            else
            {
                CombinationInputFiles.CopyAndRenameFiles(projectFolderPath, combinations, c => c.SeismicDisplacementInputFile,
                                                         (c, f) => c.SeismicDisplacementInputFile = f, new[] { DisplacementExtension });
            }
        }
    }
}
