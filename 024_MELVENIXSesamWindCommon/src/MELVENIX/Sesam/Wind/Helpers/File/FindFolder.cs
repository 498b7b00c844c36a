using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using MELVENIX.Sesam.Wind.Helpers.Math;

namespace MELVENIX.Sesam.Wind.Helpers.File
{
    /// <summary>
    /// Finds the folders of a workspace: the folders of the wave/wind combinations and, inside a
    /// combination's folder, the Framework and Sesam Core post-processing folders of each journal
    /// file run and load factor.
    /// </summary>
    public static class FindFolder
    {
        /// <summary>
        /// A deleted combination's folder is renamed with this prefix, so that undo can restore it.
        /// </summary>
        public const string DeletedDirectoryPrefix = "_deleted_";

        private const string FrameworkFolderName = "Framework";

        private const string SesamCoreFolderName = "SesamCore";

        /// <summary>
        /// The full paths of the folders directly in the folder; empty when it does not exist.
        /// </summary>
        public static HashSet<string> GetDirectoriesInFolder(string folder)
        {
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                return new HashSet<string>();
            }
            return new HashSet<string>(Directory.GetDirectories(folder));
        }

        /// <summary>
        /// The first folder of the list whose name holds one of the texts (empty texts are not
        /// looked for), a folder in use before a deleted one; string.Empty when none does.
        /// </summary>
        public static string ThatContainsOneOfTheseTexts(IEnumerable<string> directories, string text, string otherText)
        {
            var texts = new[] { text, otherText }.Where(t => !string.IsNullOrEmpty(t)).ToList();
            if (directories == null || texts.Count == 0) return string.Empty;
            return directories
                .Where(directory => texts.Any(t => (Path.GetFileName(directory.TrimEnd(Path.DirectorySeparatorChar)) ?? string.Empty)
                    .Contains(t, StringComparison.OrdinalIgnoreCase)))
                .OrderBy(directory => Path.GetFileName(directory).StartsWith(DeletedDirectoryPrefix, StringComparison.Ordinal))
                .ThenBy(directory => directory, StringComparer.OrdinalIgnoreCase)
                .FirstOrDefault() ?? string.Empty;
        }

        /// <summary>
        /// As above, on the folders in the folder.
        /// </summary>
        public static string ThatContainsOneOfTheseTexts(string folder, string text, string otherText)
        {
            return ThatContainsOneOfTheseTexts(GetDirectoriesInFolder(folder), text, otherText);
        }

        /// <summary>
        /// The path the folder gets when its combination is deleted:
        /// "ws\DLC1_id" gives "ws\_deleted_DLC1_id".
        /// </summary>
        public static string GetDeletedDirectoryPath(string directory)
        {
            var trimmed = directory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return Path.Combine(Path.GetDirectoryName(trimmed) ?? string.Empty, DeletedDirectoryPrefix + Path.GetFileName(trimmed));
        }

        /// <summary>
        /// The folder of a Framework run, journal file runNumber with the load factors:
        /// "Framework1_fEnv1.35_fGrav1_fBuo0.9" (invariant numbers, at most four decimals).
        /// </summary>
        public static string GetFrameworkSubFolderName(int runNumber, double fEnv, double fGrav, double fBuo)
        {
            return GetSubFolderName(FrameworkFolderName, runNumber, fEnv, fGrav, fBuo);
        }

        /// <summary>
        /// The folder of Framework journal file number runNumber in a fatigue (FLS) load case
        /// folder, made when missing: "Framework0".
        /// </summary>
        public static string GetFrameworksSubFolder(string loadCaseFolder, int runNumber)
        {
            var folder = Path.Combine(loadCaseFolder, FrameworkFolderName + runNumber.ToString(CultureInfo.InvariantCulture));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// The Framework folders of journal file level in the load case folder root, one for each
        /// pair of gravity and buoyancy factors of the combination (lists such as "1.0;1.1") when
        /// useLoadFactors, else one folder with the factors 1. createFolders makes the folders.
        /// </summary>
        public static List<(double fGrav, double fBuo, string folderName)> GetListOfFrameworkSubFolders(bool useLoadFactors,
            double fEnv, string fGrav, string fBuo, string root, int level, bool createFolders = true)
        {
            return GetSubFolders(FrameworkFolderName, useLoadFactors, fEnv, fGrav, fBuo, root, level, createFolders);
        }

        /// <summary>
        /// The post-processing folders of journal file level, as GetListOfFrameworkSubFolders; the
        /// Sesam Core folders when codeCheckWithSesamCore. onlyExistingFolders leaves out the
        /// folders that are not on disk.
        /// </summary>
        public static List<(double fGrav, double fBuo, string folderName)> GetListOfPostProcessingSubFolders(bool useLoadFactors,
            double fEnv, string fGrav, string fBuo, string root, int level, bool onlyExistingFolders = true, bool codeCheckWithSesamCore = false)
        {
            var folders = GetSubFolders(codeCheckWithSesamCore ? SesamCoreFolderName : FrameworkFolderName,
                useLoadFactors, fEnv, fGrav, fBuo, root, level, false);
            return onlyExistingFolders ? folders.Where(f => Directory.Exists(f.folderName)).ToList() : folders;
        }

        private static List<(double fGrav, double fBuo, string folderName)> GetSubFolders(string name, bool useLoadFactors,
            double fEnv, string fGrav, string fBuo, string root, int level, bool createFolders)
        {
            var gravityFactors = useLoadFactors ? fGrav.GetListOfEntriesAsDouble() : new List<double>();
            var buoyancyFactors = useLoadFactors ? fBuo.GetListOfEntriesAsDouble() : new List<double>();
            if (gravityFactors.Count == 0) gravityFactors.Add(1.0);
            if (buoyancyFactors.Count == 0) buoyancyFactors.Add(1.0);

            var folders = new List<(double fGrav, double fBuo, string folderName)>();
            foreach (var gravity in gravityFactors)
            {
                foreach (var buoyancy in buoyancyFactors)
                {
                    var folder = Path.Combine(root ?? string.Empty, GetSubFolderName(name, level, useLoadFactors ? fEnv : 1.0, gravity, buoyancy));
                    if (createFolders && !string.IsNullOrEmpty(root))
                    {
                        Directory.CreateDirectory(folder);
                    }
                    folders.Add((gravity, buoyancy, folder));
                }
            }
            return folders;
        }

        private static string GetSubFolderName(string name, int runNumber, double fEnv, double fGrav, double fBuo)
        {
            return string.Create(CultureInfo.InvariantCulture, $"{name}{runNumber}_fEnv{fEnv:0.####}_fGrav{fGrav:0.####}_fBuo{fBuo:0.####}");
        }
    }
}
