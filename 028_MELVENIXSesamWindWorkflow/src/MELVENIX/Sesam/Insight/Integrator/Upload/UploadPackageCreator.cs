/*
 * Builds a zip of a workspace's results on a background task and reports the outcome through a
 * FileCreationResult instead of exceptions. CreatePackage checks, in order, that the setup file
 * exists, that a ULS workspace has member or joint punch results chosen and that a floating
 * structure has fatigue results; a failed check leaves a message, IsSuccess false and nothing to
 * upload. Otherwise it zips the project folder into a fresh temporary folder and adds the floating
 * report.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using MELVENIX.Sesam.Wind.DamageResults.Floating;
using SesamWindModel;

namespace MELVENIX.Sesam.Insight.Integrator.Upload
{
    /// <summary>
    /// Packs the results folder of a workspace into one zip file for Sesam Insight: the setup file,
    /// the files of the project folder and, for a floating structure, the fatigue report shown.
    /// </summary>
    public class UploadPackageCreator
    {
        /// <summary>
        /// Name of both the report written next to the zip and its entry at the archive root.
        /// </summary>
        public const string FloatingFlsReportFileName = "FloatingFlsResults.txt";

        /// <summary>
        /// Runs in the background; a failure ends in the messages of the result, never as an
        /// exception.
        /// </summary>
        public Task<FileCreationResult> PrepareUploadPackage(PackageCreationInput input)
        {
            return Task.Run(() =>
            {
                var result = new FileCreationResult();
                try
                {
                    CreatePackage(input, result);
                }
                catch (Exception ex)
                {
                    result.Messages.Add($"Creating the upload package failed: {ex.Message}");
                    // A failed run leaves the caller no file to upload.
                    result.FilesToUpload.Clear();
                    result.IsSuccess = false;
                }

                return result;
            });
        }

        private static void CreatePackage(PackageCreationInput input, FileCreationResult result)
        {
            string setupFile = Path.Combine(input.ProjectFolderPath, input.SetupFileName);
            if (!File.Exists(setupFile))
            {
                result.Messages.Add($"The setup file {setupFile} does not exist.");
                return;
            }

            if (input.WorkspaceType == WorkspaceType.ULS && !input.ShallUploadMemberCheckResults && !input.ShallUploadJointPunchCheckResults)
            {
                result.Messages.Add("There are no ULS results to upload.");
                return;
            }

            // A null result list counts as empty, so a floating structure without results stops
            // below, while a fixed structure ignores the list.
            List<FatigueDamageResultModel> floatingFlsResults = input.FloatingFlsResults?.ToList() ?? new List<FatigueDamageResultModel>();
            if (input.StructureType == StructureType.Floating && !floatingFlsResults.Any())
            {
                result.Messages.Add("There are no floating FLS results to upload.");
                return;
            }

            // The package is made outside the project folder, so it never packs itself.
            string packageFolder = Path.Combine(Path.GetTempPath(), "SesamInsightPackages", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(packageFolder);
            // For example, the setup file "Setups/model.xml" of a floating ULS workspace gives
            // "model_Floating_ULS.zip"; the GUID folder keeps the packages of separate runs apart.
            string packageFile = Path.Combine(packageFolder,
                $"{Path.GetFileNameWithoutExtension(input.SetupFileName)}_{input.StructureType}_{input.WorkspaceType}.zip");

            int entryCount = 0;
            using (ZipArchive archive = ZipFile.Open(packageFile, ZipArchiveMode.Create))
            {
                foreach (string file in Directory.EnumerateFiles(input.ProjectFolderPath, "*", SearchOption.AllDirectories))
                {
                    // Entries keep their path below the project folder, with forward slashes, so
                    // "LC1\out.txt" becomes "LC1/out.txt"; files in sub folders are included.
                    archive.CreateEntryFromFile(file, Path.GetRelativePath(input.ProjectFolderPath, file).Replace('\\', '/'));
                    entryCount++;
                }

                if (input.StructureType == StructureType.Floating)
                {
                    string reportFile = Path.Combine(packageFolder, FloatingFlsReportFileName);
                    FloatingResultsWriter.FloatingFlsToFile(floatingFlsResults, reportFile, input.FloatingFlsReportType, true, false);
                    if (!string.IsNullOrEmpty(input.FloatingFlsDescription))
                    {
                        // The description becomes a "# " line above the written report; the whole
                        // file is read before it is rewritten.
                        File.WriteAllLines(reportFile, new[] { "# " + input.FloatingFlsDescription }.Concat(File.ReadAllLines(reportFile)));
                    }

                    archive.CreateEntryFromFile(reportFile, FloatingFlsReportFileName);
                    entryCount++;
                }

                result.Messages.Add($"Upload package {Path.GetFileName(packageFile)} created with {entryCount} files.");
            }

            // The zip is complete only once the archive has been disposed, so it is listed for
            // upload after the using block.
            result.FilesToUpload.Add(packageFile);
            result.IsSuccess = true;
        }
    }
}
