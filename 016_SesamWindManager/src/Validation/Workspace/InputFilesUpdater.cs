/*
 * Repairs workspace input files by acting on the flags of an InputFileCheckData, redoing each
 * failing category and leaving passing ones untouched.
 */
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.InputFile;
using SesamWindModel;
using System.Collections.Generic;

namespace SesamWindManager.Validation.Workspace
{
    public static class InputFilesUpdater
    {
        /// <summary>
        /// Only four flags are read. The structure check, ModalSestraInpOk and Opt15Messages
        /// trigger nothing here.
        /// </summary>
        internal static void UpdateInputFiles(bool wajacFilesOnly, string projectFolderPath, string sestraInpFileName, List<SesamWindExtensionSetUpWaveWindCombination> combinations, InputFileCheckData inputFileChecks)
        {
            // When wajacFilesOnly is set, the Sestra file is never reset; the other categories are
            // handled either way.
            if (!wajacFilesOnly)
            {
                if (!inputFileChecks.SestraFileIsOk)
                {
                    SestraInputFile.SetInputFileToDefault(projectFolderPath, sestraInpFileName);
                }
            }
            // One seismic flag drives both calls, with true and then false.
            if (!inputFileChecks.SeismicFilesAreOk)
            {
                QuakeInputFile.CopyAndRenameFiles(projectFolderPath, combinations, true);
                QuakeInputFile.CopyAndRenameFiles(projectFolderPath, combinations, false);
            }
            if (!inputFileChecks.InterfaceLoadFilesAreOk)
            {
                // One routine serves both interface categories: false here for load files, true
                // below for displacement files.
                InterfaceLoadFile.CopyAndRenameFiles(projectFolderPath, combinations, false);
            }
            if (!inputFileChecks.InterfaceDisplacementFilesAreOk)
            {
                InterfaceLoadFile.CopyAndRenameFiles(projectFolderPath, combinations, true);
            }
        }
    }
}
