/*
 * Sends interface file checks and renames to CombinationInputFiles. A flag chooses between
 * displacement files (InterfaceDisplacementFile, ".interfaceDisp") and load files (WindInputFile,
 * ".interface" or ".wind"). CopyAndRenameFiles does not use the checks object; it looks at each
 * combination again.
 */
using System.Collections.Generic;
using SesamWindModel;

namespace MELVENIX.Sesam.Wind.InputCreator.Sestra.InputFile
{
    /// <summary>
    /// The interface load files (".interface", or ".wind") and interface displacement files
    /// (".interfaceDisp") given per combination; the wind merge reads them by these extensions.
    /// </summary>
    public static class InterfaceLoadFile
    {
        /// <summary>
        /// Either extension is accepted in exact case. A file that needs copying always gets
        /// ".interface", because it is first.
        /// </summary>
        private static readonly string[] LoadExtensions = { ".interface", ".wind" };
        private static readonly string[] DisplacementExtensions = { ".interfaceDisp" };

        public static bool AreFileNamesOk(string projectFolderPath, List<SesamWindExtensionSetUpWaveWindCombination> combinations, bool displacementFiles, InputFileNameChecks checks)
        {
            return displacementFiles
                ? CombinationInputFiles.AreFileNamesOk(projectFolderPath, combinations, c => c.InterfaceDisplacementFile, DisplacementExtensions, checks)
                : CombinationInputFiles.AreFileNamesOk(projectFolderPath, combinations, c => c.WindInputFile, LoadExtensions, checks);
        }

        /// <summary>
        /// Handles one kind per call. The setter writes the new name into the same property the
        /// selector reads.
        /// </summary>
        public static void CopyAndRenameFiles(string projectFolderPath, List<SesamWindExtensionSetUpWaveWindCombination> combinations, bool displacementFiles)
        {
            if (displacementFiles)
            {
                CombinationInputFiles.CopyAndRenameFiles(projectFolderPath, combinations, c => c.InterfaceDisplacementFile,
                                                         (c, f) => c.InterfaceDisplacementFile = f, DisplacementExtensions);
            }
            else
            {
                CombinationInputFiles.CopyAndRenameFiles(projectFolderPath, combinations, c => c.WindInputFile,
                                                         (c, f) => c.WindInputFile = f, LoadExtensions);
            }
        }
    }
}
