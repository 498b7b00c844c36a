using System;
using System.IO;
using System.Linq;
using MELVENIX.Sesam.Wind.Common;

namespace MELVENIX.Sesam.Wind.Helpers.BHawC
{
    /// <summary>
    /// The project's superelement folder: the superelement files of every combination are
    /// gathered in "SuperElement_&lt;format&gt;" under the project folder.
    /// </summary>
    public static class Prefix
    {
        private const string SuperelementFolderPrefix = "SuperElement_";

        public static string GetSuperelementFolder(string projectDirectory, SuperelementFormatType formatType)
        {
            return Path.Combine(projectDirectory, SuperelementFolderPrefix + formatType);
        }

        /// <summary>
        /// Copies the file into the superelement folder of its format, made when missing; an
        /// earlier copy is overwritten.
        /// </summary>
        public static void CopyToSuperelementFolder(string projectDirectory, string superelementFile, SuperelementFormatType formatType)
        {
            string folder = GetSuperelementFolder(projectDirectory, formatType);
            Directory.CreateDirectory(folder);
            System.IO.File.Copy(superelementFile, Path.Combine(folder, Path.GetFileName(superelementFile)), true);
        }

        /// <summary>
        /// Copies the newest .dat file of the combination folder (a finished run, also one
        /// downloaded from the cloud) into the superelement folder; nothing when there is none.
        /// </summary>
        public static void CopyYoungestDatFileToSuperelementFolder(string projectDirectory, string combinationFolder, SuperelementFormatType formatType)
        {
            if (!Directory.Exists(combinationFolder))
            {
                return;
            }

            FileInfo youngest = new DirectoryInfo(combinationFolder).GetFiles("*.dat")
                .OrderByDescending(f => f.LastWriteTimeUtc)
                .FirstOrDefault();
            if (youngest != null)
            {
                CopyToSuperelementFolder(projectDirectory, youngest.FullName, formatType);
            }
        }

        /// <summary>
        /// The format named in a text such as a cloud job description, e.g. "Superelement VTS_FLEX5";
        /// the longest format name found wins, None when none is.
        /// </summary>
        public static SuperelementFormatType SuperElementFormatTypeBasedOnString(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return SuperelementFormatType.None;
            }

            return Enum.GetValues(typeof(SuperelementFormatType)).Cast<SuperelementFormatType>()
                .Where(f => text.IndexOf(f.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
                .OrderByDescending(f => f.ToString().Length)
                .DefaultIfEmpty(SuperelementFormatType.None)
                .First();
        }
    }
}
