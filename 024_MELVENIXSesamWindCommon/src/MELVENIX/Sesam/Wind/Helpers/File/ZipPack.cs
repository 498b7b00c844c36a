using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using MELVENIX.Sesam.Wind.Logger;

namespace MELVENIX.Sesam.Wind.Helpers.File
{
    /// <summary>
    /// Packs workspace files into zip archives.
    /// </summary>
    public static class ZipPack
    {
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(typeof(ZipPack));

        /// <summary>
        /// Packs the files into "&lt;projectName&gt;.zip" in a folder of its own under the temporary
        /// folder, each under its path relative to the workspace folder (a file outside the
        /// workspace under its name). Returns the archive's path and the messages of the files
        /// that could not be packed.
        /// </summary>
        public static (string, IList<string>) PackTheseFiles(List<string> files, string projectFolderPath, string projectName)
        {
            var messages = new List<string>();
            var folder = Path.Combine(Path.GetTempPath(), "SesamWindManager", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var zipFile = Path.Combine(folder, projectName + ".zip");
            using (var archive = ZipFile.Open(zipFile, ZipArchiveMode.Create))
            {
                foreach (var file in files ?? new List<string>())
                {
                    var relative = Path.GetRelativePath(projectFolderPath, file);
                    var entryName = relative.StartsWith("..", StringComparison.Ordinal) || Path.IsPathRooted(relative)
                        ? Path.GetFileName(file)
                        : relative.Replace(Path.DirectorySeparatorChar, '/');
                    try
                    {
                        archive.CreateEntryFromFile(file, entryName);
                    }
                    catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                    {
                        messages.Add($"{file}: {e.Message}");
                        Log.Warn($"Not packed: {file}: {e.Message}");
                    }
                }
            }
            return (zipFile, messages);
        }

        /// <summary>
        /// Packs the file (relative to the workspace folder or full) into a zip archive beside it,
        /// with the file's extension replaced by ".zip", as the one entry fileNameInsideZipFile.
        /// An existing archive is replaced. False when it fails.
        /// </summary>
        public static bool PackThisFileWithThatNameInsideArchive(string projectFolderPath, string file, string fileNameInsideZipFile)
        {
            try
            {
                var path = Path.Combine(projectFolderPath ?? string.Empty, file);
                var zipFile = Path.ChangeExtension(path, ".zip");
                FileUtils.DeleteFileIfExists(zipFile);
                using var archive = ZipFile.Open(zipFile, ZipArchiveMode.Create);
                archive.CreateEntryFromFile(path, fileNameInsideZipFile);
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
            {
                Log.Error($"Could not pack {file}", e);
                return false;
            }
        }
    }
}
