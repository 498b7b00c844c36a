using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace MELVENIX.Sesam.Wind.NewDataMerger
{
    /// <summary>
    /// File helpers of the mergers.
    /// </summary>
    public static class Helpers
    {
        /// <summary>
        /// Unpacks the first file of the zip archive <paramref name="filePath"/> into
        /// <paramref name="workingDirectory"/> under the fixed name <paramref name="unpackedFileName"/>
        /// and returns that path; <paramref name="fileNameInsideZip"/> gets the name the file has in
        /// the archive. An archive without a file leaves the name unchanged and returns the archive
        /// path. A file that is not a zip-file is returned unchanged.
        /// </summary>
        public static string UnzipIfTheFileIsZippedAndCopyItToTheWorkingFolder(string workingDirectory, string filePath, string unpackedFileName, ref string fileNameInsideZip)
        {
            if (!string.Equals(Path.GetExtension(filePath), ".zip", StringComparison.OrdinalIgnoreCase))
            {
                return filePath;
            }

            using (ZipArchive archive = ZipFile.OpenRead(filePath))
            {
                // Folder entries have an empty name.
                ZipArchiveEntry entry = archive.Entries.FirstOrDefault(e => !string.IsNullOrEmpty(e.Name));
                if (entry == null)
                {
                    return filePath;
                }

                string unpackedFilePath = Path.Combine(workingDirectory, unpackedFileName);
                entry.ExtractToFile(unpackedFilePath, true);
                fileNameInsideZip = entry.Name;
                return unpackedFilePath;
            }
        }
    }
}
