using System.Collections.Generic;
using SesamWindModel;

namespace MELVENIX.Sesam.Wind.InputCreator
{
    /// <summary>
    /// The direct result files (Sestra results, ".SIN") given per combination; Framework reads them as they are.
    /// </summary>
    public static class ResultsInputFile
    {
        public const string Extension = ".SIN";

        public static bool AreFileNamesOk(string projectFolderPath, List<SesamWindExtensionSetUpWaveWindCombination> combinations, InputFileNameChecks checks)
        {
            return CombinationInputFiles.AreFileNamesOk(projectFolderPath, combinations, c => c.ResultInputFile, new[] { Extension }, checks);
        }
    }
}
