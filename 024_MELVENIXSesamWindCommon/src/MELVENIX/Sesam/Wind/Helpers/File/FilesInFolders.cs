using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MELVENIX.Sesam.Wind.Helpers.File
{
    /// <summary>
    /// Looks for files in folders and moves them between folders.
    /// </summary>
    public static class FilesInFolders
    {
        /// <summary>
        /// Checks that the file named in the workspace (relative to the workspace folder) exists.
        /// An existing file sets fullPath and gives string.Empty; else fullPath is left and the
        /// message tells which file is missing, e.g. "Mass input file 'mass.FEM' does not exist."
        /// </summary>
        public static string CheckIfFileExists(string projectFolderPath, string fileName, string description, ref string fullPath)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return $"{description} is not given.";
            }
            var path = Path.Combine(projectFolderPath ?? string.Empty, fileName);
            if (!System.IO.File.Exists(path))
            {
                return $"{description} '{fileName}' does not exist.";
            }
            fullPath = path;
            return string.Empty;
        }

        /// <summary>
        /// The path of the file in the folder or in one of the levels folders above it (the
        /// nearest first); null when none holds it.
        /// </summary>
        public static string FindFileInFoldersAbove(string startFolder, string fileName, int levels)
        {
            var folder = string.IsNullOrEmpty(startFolder) ? null : new DirectoryInfo(startFolder);
            for (int level = 0; level <= levels && folder != null; level++)
            {
                var path = Path.Combine(folder.FullName, fileName);
                if (System.IO.File.Exists(path)) return path;
                folder = folder.Parent;
            }
            return null;
        }

        /// <summary>
        /// Moves the files of fromFolder that match the pattern (e.g. "*R*.SIN") into toFolder,
        /// replacing files of the same name there.
        /// </summary>
        public static void MoveAllFilesWithTheGivenExtensionFromWorkingDirectoryToTheProjectDirectory(string fromFolder, string toFolder, string pattern)
        {
            if (string.IsNullOrEmpty(fromFolder) || !Directory.Exists(fromFolder)) return;
            FileUtils.EnsureDirectoryExists(toFolder);
            foreach (var file in Directory.GetFiles(fromFolder, pattern))
            {
                FileUtils.MoveFile(file, Path.Combine(toFolder, Path.GetFileName(file)));
            }
        }

        /// <summary>
        /// Splits the paths into those that exist and those that do not, each in the given order
        /// and without repeats.
        /// </summary>
        public static (List<string> existingPaths, List<string> nonExistingPaths) RemoveNonExistingFilesFromList(IEnumerable<string> paths)
        {
            var distinct = (paths ?? Enumerable.Empty<string>()).Where(p => !string.IsNullOrEmpty(p)).Distinct().ToList();
            return (distinct.Where(System.IO.File.Exists).ToList(), distinct.Where(p => !System.IO.File.Exists(p)).ToList());
        }
    }
}
