using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MELVENIX.Sesam.Wind.Helpers.FrameworkMlgReader
{
    /// <summary>
    /// Reads the message log FRAMEWORK.MLG that Framework writes in its working folder.
    /// </summary>
    public static class Parse
    {
        private const string MlgFileName = "FRAMEWORK.MLG";
        private const string ErrorText = "*** ERROR";

        /// <summary>
        /// False, with the first failing folder, when the FRAMEWORK.MLG of one of the folders has an
        /// error line ("*** ERROR"). A folder without FRAMEWORK.MLG has no error.
        /// </summary>
        public static bool CheckFoldersForErrorInFrameworkMlgContent(List<string> folders, out string failingFolder)
        {
            failingFolder = null;
            foreach (var folder in folders ?? new List<string>())
            {
                var mlgFile = Path.Combine(folder, MlgFileName);
                if (System.IO.File.Exists(mlgFile) &&
                    System.IO.File.ReadLines(mlgFile).Any(line => line.IndexOf(ErrorText, StringComparison.OrdinalIgnoreCase) >= 0))
                {
                    failingFolder = folder;
                    return false;
                }
            }

            return true;
        }
    }
}
