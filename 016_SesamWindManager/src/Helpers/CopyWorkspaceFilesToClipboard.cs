/*
 * Collects the workspace file paths needed to reproduce a project run, for fixed or floating
 * structures, and packs a given list into a zip. The two async entry points do the gathering on a
 * worker thread and pass one mutable list to every AddPathsTo helper, which appends to it.
 * DoesNotContainThisPath keeps each exact string only once. Helpers that go through
 * AddIfFileExists add only files found on disk, stored with their on-disk casing. The seismic,
 * interface and direct-result helpers add combination paths without checking the disk. An
 * exception during gathering is logged, and the list built up to that point is still used.
 */
using MELVENIX.Sesam.Results.Floating.Core;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.DamageResults.Floating;
using MELVENIX.Sesam.Wind.Helpers.Extensions;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.Logger;
using SesamWindModel;
using SesamWindManager.Validation;
using SesamWindManager.Validation.Workspace;

namespace SesamWindManager.Helpers
{
    public static class CopyWorkspaceFilesToClipboard
    {
        /// <summary>
        /// The logger is keyed on the declaring type, found by reflection from the static
        /// initializer.
        /// </summary>
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        /// <summary>
        /// Builds the list for a fixed structure. copyAllFiles widens every per-combination helper
        /// to unselected combinations. With isSuperelementAnalysis set and copyAllFiles clear, the
        /// interface and direct-result files are skipped. Returns the pair from
        /// FilesInFolders.RemoveNonExistingFilesFromList, with existingPaths first.
        /// </summary>
        public static async Task<(List<string>, List<string>)> ListOfNecessaryFilesForFixedOwtAsync(string workspaceFolder, string projectFile, SesamWindExtensionSetUp model,
            bool copyAllFiles, bool shallRunMerger,
            bool isSuperelementAnalysis = false)
        {
            var paths = new List<string>();

            Log.Info("Finding necessary workspace files.");

            try
            {
                // An exception thrown inside the lambda surfaces at this await, so the catch below
                // handles it instead of the task faulting unobserved.
                await Task.Run(() =>
                    {
                        // These two helpers run before the structure-type test, so they add setup
                        // and journal files for any structure type.
                        AddPathsToSetupFiles(workspaceFolder, projectFile, model.ProjectSettings, paths);
                        AddPathsToPostProcessingRelatedFiles(workspaceFolder, model.ProjectSettings.CodeCheckWithSesamCore, paths);
                        if (model?.ProjectSettings?.StructureType == StructureType.Fixed)
                        {
                            // Only the superelement-sequential workflow gathers WAJAC, seismic,
                            // SESTRA, soil and interface files; every other fixed workflow goes to
                            // the else branch.
                            if(model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential) 
                            {
                                // Add files for Seismic 
                                AddPathsToWajacRelatedFiles(workspaceFolder, model, paths);
                                // Acceleration and displacement files get the same flags, so both
                                // are added or both are skipped for a given combination set.
                                AddPathsToSeismicAccelerationFiles(workspaceFolder, model, paths, copyAllFiles, isSuperelementAnalysis);
                                AddPathsToSeismicDisplacementFiles(workspaceFolder, model, paths, copyAllFiles, isSuperelementAnalysis);
                                AddPathsToSestraRelatedFiles(workspaceFolder, paths);
                                AddPathsToSoilRelatedFiles(workspaceFolder, model, paths);
                            
                                // if this run is SuperElementAnalysis, they are already copied and zipped before calling solver
                                if (copyAllFiles || isSuperelementAnalysis == false)
                                {
                                    // files that depend on the Bladed wind file contents
                                    AddPathsToInterfaceLoadFiles(workspaceFolder, model, paths, copyAllFiles, shallRunMerger);
                                    AddPathsToInterfaceDisplacementFiles(workspaceFolder, model, paths, copyAllFiles, shallRunMerger);
                                }
                            }
                            else
                            {
                                // In other fixed workflows the only per-combination inputs are
                                // direct-result files. As in the branch above, these are skipped
                                // for a superelement analysis unless copyAllFiles is set.
                                if (copyAllFiles || isSuperelementAnalysis == false)
                                {
                                    AddPathsToDirectResultsFiles(workspaceFolder, model, paths, copyAllFiles);
                                }
                            }
                        }
                    }
                );
            }
            catch (Exception ex)
            {
                // Paths added before the failure stay in the list and still pass through the
                // existence split below.
                Log.Error("Copying files to clipboard failed! Exception: ", ex);
            }

            // This count still includes the combination paths that were added without a disk
            // check.
            Log.Info($"Found {paths.Count} file(s).");

            // The split is needed because several helpers append paths without File.Exists. For
            // example, a selected combination naming a deleted seismic file ends up in
            // nonExistingPaths.
            var (existingPaths, nonExistingPaths) = FilesInFolders.RemoveNonExistingFilesFromList(paths);

            Log.Info($"Found {existingPaths.Count} existing file(s).");

            return (existingPaths, nonExistingPaths);
        }

        /// <summary>
        /// Builds the list for a floating structure. Everything is delegated to
        /// FloatingCheckAndUpdateInputFiles, and unlike the fixed case there is no split into
        /// existing and non-existing paths.
        /// </summary>
        public static async Task<List<string>> ListOfNecessaryFilesForFloatingOwtAsync(string workspaceFolder, string projectFile, SesamWindExtensionSetUp model,
            ValidationResult structureModelFileValidationResult,
            ValidationResult morisonModelFileValidationResult,
            IEnumerable<SesamWindExtensionSetUpWaveWindCombination> selectedWaveWindCombinations,
            bool shallRunSestra, bool shallRunPostProcessing,
            bool doQuasiStaticAnalysis, bool doDynamicAnalysis, string structureFile)
        {
            var paths = new List<string>();

            Log.Info("Finding necessary workspace files.");

            try
            {
                await Task.Run(() =>
                    {
                        // For any other structure type the list stays empty, and an empty list is
                        // returned.
                        if (model.ProjectSettings?.StructureType == StructureType.Floating)
                        {
                            // The list is handed to CheckFloatingOwtFiles to fill. The flags turn
                            // off message boxes and the cloud run, and mark the call as a
                            // clipboard copy.
                            FloatingCheckAndUpdateInputFiles.CheckFloatingOwtFiles(
                                model, workspaceFolder, projectFile,
                                structureModelFileValidationResult,
                                morisonModelFileValidationResult,
                                selectedWaveWindCombinations,
                                shallRunSestra, shallRunPostProcessing, doQuasiStaticAnalysis, doDynamicAnalysis,
                                structureFile, paths,
                                showErrorMessageBox: false,
                                contextIsCopyWorkspaceToClipboard: true,
                                shallRunInCloud: false);
                        }
                    }
                );
            }
            catch (Exception ex)
            {
                Log.Error("Copying files to clipboard failed! Floating case. Exception: ", ex);
            }

            Log.Info($"Found {paths.Count} file(s).");

            return paths;
        }

        /// <summary>
        /// Adds the project file and the structure file, both resolved against the workspace
        /// folder. If the folder is missing or settings is null, nothing is added. An empty
        /// StructureFile is skipped.
        /// </summary>
        public static void AddPathsToSetupFiles(string workspaceFolder, string projectFile, SesamWindExtensionSetUpProjectSettings settings, List<string> paths)
        {
            if (!Directory.Exists(workspaceFolder) || settings == null) { return; }

            AddIfFileExists(paths, Path.Combine(workspaceFolder, projectFile));
            if (!string.IsNullOrEmpty(settings.StructureFile))
            {
                AddIfFileExists(paths, Path.Combine(workspaceFolder, settings.StructureFile));
            }
        }

        public static void AddPathsToSestraRelatedFiles(string workspaceFolder, List<string> paths)
        {
            // The six SESTRA input names below are fixed. Only those present in the folder are
            // added.
            if (!Directory.Exists(workspaceFolder)) { return; }
            
            AddIfFileExists(paths, Path.Combine(workspaceFolder, "SESTRA_DYNAMICTIMEINTEGRATION.INP"));
            AddIfFileExists(paths, Path.Combine(workspaceFolder, "SESTRA_DYNAMICMODALSUPERPOSITION.INP"));
            AddIfFileExists(paths, Path.Combine(workspaceFolder, "SESTRA_STATIC.INP"));
            AddIfFileExists(paths, Path.Combine(workspaceFolder, "SESTRA_SUPERELEMENT.INP"));
            AddIfFileExists(paths, Path.Combine(workspaceFolder, "SESTRA_SPECTRALCONVERGENCE.INP"));
            AddIfFileExists(paths, Path.Combine(workspaceFolder, "SESTRA_SPATIALCONVERGENCE.INP"));
        }

        /// <summary>
        /// Framework variant of the journal collection: passing false selects Framework_const.jnl
        /// rather than the SesamCore name.
        /// </summary>
        public static void AddPathsToFrameworkRelatedFiles(string workspaceFolder, List<string> paths)
        {
            AddPathsToPostProcessingRelatedFiles(workspaceFolder, false, paths);
        }

        /// <summary>
        /// Adds the const journal first, then every other .jnl in the folder. Because
        /// AddIfFileExists skips repeats, a file matching both steps appears once.
        /// </summary>
        public static void AddPathsToPostProcessingRelatedFiles(string workspaceFolder, bool codeCheckWithSesamCore, List<string> paths)
        {
            if (!Directory.Exists(workspaceFolder))
            {
                return;
            }
            
            // For example, codeCheckWithSesamCore = true looks for SesamCore_const.jnl; false
            // looks for Framework_const.jnl.
            var constJournalFileName = codeCheckWithSesamCore ? "SesamCore_const.jnl" : "Framework_const.jnl";
            // Add the post processing const journal file
            var postProcessingConstJournalFiles = GetPostProcessingConstJournalFiles(workspaceFolder, constJournalFileName);
            foreach (var constJournal in postProcessingConstJournalFiles)
            {
                AddIfFileExists(paths, Path.Combine(workspaceFolder, constJournal));
            }

            // Add other post processing input journal files
            var frameworkJournalFiles = FileUtils.GetListOfFilesWithCertainFileType(workspaceFolder, "*.jnl")
                .Where(f => !f.IsOneOf("SesamCore_screening.jnl", "SesamCore_hotspot.jnl"))
                .Where(f => !FrameworkInputFile.IsPostProcessingConstJournalFile(f));
            // The candidates exclude SesamCore_screening.jnl, SesamCore_hotspot.jnl and any file
            // the single-argument IsPostProcessingConstJournalFile flags.
            foreach (var jnl in frameworkJournalFiles)
            {
                // Jnl file is moved to extract folder after solver run.
                // Add the file path only if its not XTRACT.jnl
                if (!string.Equals(jnl.ToLower(), "Xtract.jnl".ToLower(), StringComparison.CurrentCultureIgnoreCase))
                {
                    AddIfFileExists(paths, Path.Combine(workspaceFolder, jnl));
                }
            }
        }

        /// <summary>
        /// Returns a deferred query, so the folder listing runs only when the caller enumerates it.
        /// </summary>
        private static IEnumerable<string> GetPostProcessingConstJournalFiles(string workspaceFolder,
            string constJournalFileName)
        {
            // Add the post processing const journal file
            var postProcessingJournalFiles = FileUtils.GetListOfFilesWithCertainFileType(workspaceFolder, "*.jnl")
                .Where(fileName => FrameworkInputFile.IsPostProcessingConstJournalFile(fileName, constJournalFileName));
            return postProcessingJournalFiles;
        }

        /// <summary>
        /// Soil files are added only when RunSplice is on; otherwise, or if ProjectSettings is
        /// null, nothing is added.
        /// </summary>
        public static void AddPathsToSoilRelatedFiles(string workspaceFolder, SesamWindExtensionSetUp model, List<string> paths)
        {
            if (!Directory.Exists(workspaceFolder) || model == null) { return; }

            if (model.ProjectSettings != null && model.ProjectSettings.RunSplice)
            {
                // These two are created in the user project folder
                AddIfFileExists(paths, Path.Combine(workspaceFolder, "gensod.inp"));
                // The third file name is built by FileNames from the structure file's prefix, so
                // it changes with StructureFile.
                AddIfFileExists(paths, Path.Combine(workspaceFolder, "splice.inp"));

                // Always add the soil section created by SPLICE input
                AddIfFileExists(paths, Path.Combine(workspaceFolder, FileNames.GetSesamFileName(FileNames.GetStructureFilePrefix(model.ProjectSettings.StructureFile), FileSymbol.SEMICOLON, 21, FileExtension.XML)));
            }
        }

        /// <summary>
        /// Adds the base WAJAC input, the calm-sea input and the numbered extra sea-state inputs,
        /// each only if it exists.
        /// </summary>
        private static void AddPathsToWajacRelatedFiles(string workspaceFolder, SesamWindExtensionSetUp model, List<string> paths)
        {
            if (!Directory.Exists(workspaceFolder) || model == null) 
            { 
                return; 
            }

            AddIfFileExists(paths, Path.Combine(workspaceFolder, "WAJAC.INP"));

            AddIfFileExists(paths, Path.Combine(workspaceFolder, "WAJAC_CalmSea.INP"));

            // The numbers are 1-based and inclusive: a count of 2 tries the names generated for 1
            // and 2, and a count of 0 adds none.
            for (int nbrOfSeaStates = 1; nbrOfSeaStates <= model.ProjectSettings.NumberOfAdditionalSeaStateFiles; nbrOfSeaStates++)
            {
                AddIfFileExists(paths, Path.Combine(workspaceFolder, InputFileNameUtil.GenerateInputFileNameWithNumber("WAJAC.INP", nbrOfSeaStates, false)));
            }
        }

        /// <summary>
        /// Adds each chosen combination's seismic acceleration file. Both gates below must pass,
        /// and copyAllFiles opens both.
        /// </summary>
        private static void AddPathsToSeismicAccelerationFiles(string workspaceFolder, SesamWindExtensionSetUp model, 
            List<string> paths, bool copyAllFiles, bool isSuperelementAnalysis)
        {
            if (!Directory.Exists(workspaceFolder) || model?.WaveWindCombination == null || model.ProjectSettings == null) 
            { 
                return; 
            }

            // A combination is kept when it is non-null and either selected or copyAllFiles is
            // set. ToList takes a snapshot before the loop.
            var waveWindCombinations = model.WaveWindCombination
                .Where(combination => combination != null && (combination.Selected || copyAllFiles))
                .ToList();

            // Outer gate: at least one of the three seismic application modes is enabled.
            if (copyAllFiles || model.ProjectSettings.UseDifferentSeismicTypePerPrescribedNode || 
                model.ProjectSettings.UseSameSeismicTypeForAllPrescribedNodes || 
                model.ProjectSettings.UseSeismicApplicationPerZLevel)
            {
                // Inner gate: in a superelement analysis the files are kept only when
                // General.IncludeSeismicAccDispInSuperelement is true.
                if (copyAllFiles || isSuperelementAnalysis == false 
                                 || (isSuperelementAnalysis && model.General != null 
                                                            && model.General.IncludeSeismicAccDispInSuperelement))
                {
                    foreach (var wwc in waveWindCombinations) 
                    {
                        if(!string.IsNullOrEmpty(wwc.SeismicAccelerationInputFile))
                        {
                            var seismicAccFile = Path.Combine(workspaceFolder, wwc.SeismicAccelerationInputFile);
                            // No File.Exists check here. A missing file is still listed and is
                            // left to the caller's existence split.
                            if (DoesNotContainThisPath(paths, seismicAccFile))
                            {
                                paths.Add(seismicAccFile);
                            }
                        }   
                    }
                }
            }
        }

        /// <summary>
        /// Same filtering and gates as the acceleration helper, applied to
        /// SeismicDisplacementInputFile.
        /// </summary>
        private static void AddPathsToSeismicDisplacementFiles(string workspaceFolder, SesamWindExtensionSetUp model, 
            List<string> paths, bool copyAllFiles, bool isSuperelementAnalysis)
        {
            if (!Directory.Exists(workspaceFolder) || model?.WaveWindCombination == null || model.ProjectSettings == null) 
            { 
                return; 
            }

            var waveWindCombinations = model.WaveWindCombination
                .Where(combination => combination != null && (combination.Selected || copyAllFiles))
                .ToList();

            if (copyAllFiles || model.ProjectSettings.UseDifferentSeismicTypePerPrescribedNode || 
                model.ProjectSettings.UseSameSeismicTypeForAllPrescribedNodes || 
                model.ProjectSettings.UseSeismicApplicationPerZLevel)
            {
                if (copyAllFiles || isSuperelementAnalysis == false 
                                 || (isSuperelementAnalysis && model.General != null 
                                                            && model.General.IncludeSeismicAccDispInSuperelement))
                {
                    foreach (var wwc in waveWindCombinations) 
                    {
                        if(!string.IsNullOrEmpty(wwc.SeismicDisplacementInputFile))
                        {
                            var seismicDispFile = Path.Combine(workspaceFolder, wwc.SeismicDisplacementInputFile);
                            if (DoesNotContainThisPath(paths, seismicDispFile))
                            {
                                paths.Add(seismicDispFile);
                            }
                        }   
                    }
                }
            }
        }

        /// <summary>
        /// Adds each chosen combination's wind input file, but only when shallRunMerger is set and
        /// the analysis is not displacement controlled.
        /// </summary>
        private static void AddPathsToInterfaceLoadFiles(string workspaceFolder, SesamWindExtensionSetUp model, List<string> paths, 
            bool copyAllFiles, bool shallRunMerger)
        {
            if (!Directory.Exists(workspaceFolder) || model?.WaveWindCombination == null || model.ProjectSettings == null) 
            { 
                return; 
            }

            var waveWindCombinations = model.WaveWindCombination
                .Where(combination => combination != null && (combination.Selected || copyAllFiles))
                .ToList();

            foreach (var wwc in waveWindCombinations) 
            {
                // interface load file is not produced in the displacement controlled analysis
                if (shallRunMerger && model.ProjectSettings.DisplacementControlledAnalysis == false
                    && !string.IsNullOrEmpty(wwc.WindInputFile))
                {
                    if (DoesNotContainThisPath(paths, Path.Combine(workspaceFolder, wwc.WindInputFile)))
                    {
                        paths.Add(Path.Combine(workspaceFolder, wwc.WindInputFile));
                    }
                }
            }
        }

        /// <summary>
        /// Counterpart of the load helper: it requires DisplacementControlledAnalysis to be true.
        /// So for one model only the load-file helper or this one can add anything.
        /// </summary>
        private static void AddPathsToInterfaceDisplacementFiles(string workspaceFolder, SesamWindExtensionSetUp model, List<string> paths, 
            bool copyAllFiles, bool shallRunMerger)
        {
            if (!Directory.Exists(workspaceFolder) || model?.WaveWindCombination == null || model.ProjectSettings == null) 
            { 
                return; 
            }

            var waveWindCombinations = model.WaveWindCombination
                .Where(combination => combination != null && (combination.Selected || copyAllFiles))
                .ToList();

            foreach (var wwc in waveWindCombinations) 
            {
                if(shallRunMerger && model.ProjectSettings.DisplacementControlledAnalysis 
                   && !string.IsNullOrEmpty(wwc.InterfaceDisplacementFile))
                {
                    if(DoesNotContainThisPath(paths, Path.Combine(workspaceFolder, wwc.InterfaceDisplacementFile)))
                    {
                        paths.Add(Path.Combine(workspaceFolder, wwc.InterfaceDisplacementFile));
                    }
                }
            }
        }

        /// <summary>
        /// Adds ResultInputFile for each chosen combination for which HasDirectResultInputFile
        /// returns true, without checking the disk.
        /// </summary>
        private static void AddPathsToDirectResultsFiles(string workspaceFolder, SesamWindExtensionSetUp model, List<string> paths,
            bool copyAllFiles)
        {
            if (!Directory.Exists(workspaceFolder) || model?.WaveWindCombination == null || model.ProjectSettings == null) 
            { 
                return; 
            }

            var waveWindCombinations = model.WaveWindCombination
                .Where(combination => combination != null && (combination.Selected || copyAllFiles))
                .ToList();

            foreach (var wwc in waveWindCombinations) 
            {
                if(wwc.HasDirectResultInputFile())
                {
                    if(DoesNotContainThisPath(paths, Path.Combine(workspaceFolder, wwc.ResultInputFile)))
                    {
                        paths.Add(Path.Combine(workspaceFolder, wwc.ResultInputFile));
                    }
                }
            }
        }

        /// <summary>
        /// Uses List.Contains, an ordinal, case-sensitive string match done as a linear scan.
        /// </summary>
        private static bool DoesNotContainThisPath(List<string> paths, string path) => paths.Contains(path) == false;

        /// <summary>
        /// Appends file only if the list lacks that exact string and the file exists. The stored
        /// value is the on-disk-cased form from GetExactPathName.
        /// </summary>
        internal static void AddIfFileExists(List<string> paths, string  file)
        {
            if (DoesNotContainThisPath(paths, file) && File.Exists(file))
            { 
                paths.Add(GetExactPathName(file));
            }
        }

        // Used to get the file path with the casing it has on disk
        private static string GetExactPathName(string pathName)
        {
            // A path that is neither a file nor a directory comes back unchanged.
            if (!(File.Exists(pathName) || Directory.Exists(pathName)))
                return pathName;

            var di = new DirectoryInfo(pathName);

            // Recurses up to the root and rebuilds each segment from the parent's directory
            // listing. For example, c:\work\proj.xml becomes GetExactPathName(c:\work) combined
            // with the name as stored on disk.
            if (di.Parent != null)
            {
                return Path.Combine(
                    GetExactPathName(di.Parent.FullName),
                    di.Parent.GetFileSystemInfos(di.Name)[0].Name);
            }

            // Only the root has no parent. Its name is uppercased, so c:\ becomes C:\.
            return di.Name.ToUpper();
        }

        /// <summary>
        /// The project name is the setup file name without its extension; MyProject.xml gives
        /// MyProject. The tuple comes straight from ZipPack.PackTheseFiles.
        /// </summary>
        internal static (string, IList<string>) ZipWorkspace(List<string> necessaryExistingPaths, string projectFolderPath, string setupFileName)
        {
            var projectName = Path.GetFileNameWithoutExtension(setupFileName);
            return ZipPack.PackTheseFiles(necessaryExistingPaths, projectFolderPath, projectName);
        }
    }
}
