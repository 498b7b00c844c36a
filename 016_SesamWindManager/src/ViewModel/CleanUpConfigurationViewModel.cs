/*
 * Keeps the choice of which file groups to delete after an analysis, separately for the local job
 * folder and the cloud processing folder, and keeps it in step with the model's CleanUpSettings.
 * The constructor first makes sure the model holds both selection arrays, creating or extending
 * them from built-in defaults. It then copies each stored Selected and Locked flag onto the
 * FileOptions list. Edits happen on FileOptions through the select, deselect and default commands,
 * SaveAllCleanUpOptions writes them back to the model by name, and GetFilePatterns turns the
 * chosen group names for one location into include and exclude pattern dictionaries.
 */
using SesamWindManager.Models;
using SesamWindModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace SesamWindManager.ViewModel
{
    /// <summary>
    ///  A class that help configuring file clean up settings:
    ///  - Local clean up can be done manually or automatically after analysis if the member CleanUpFoldersAutomatically is true
    ///  - Cloud clean up is always done after the analysis
    /// </summary>
    public class CleanUpConfigurationViewModel : FileConfigurationViewModel
    {
        public CleanUpConfigurationViewModel(SesamWindExtensionSetUp model) : base(model)
        {
            // GetAllSavedCleanUpOptions also creates the model's clean-up settings when they are
            // absent, so FileOptions and the model are ready before any command or save runs.
            FileOptions = GetAllSavedCleanUpOptions();
        }

        /// <summary>
        /// Get the Include and Exclude patterns depending on the clean up location. 
        /// - If cloud is chosen, the include and exclude paterns are about what to delete in the cloud processing folder.
        /// - If local is chosen, the include and exclude paterns are about what to delete on the local job folder. 
        /// </summary>
        public (Dictionary<string, List<string>> patterns, Dictionary<string, List<string>> excludePatterns) GetFilePatterns(CleanUpLocation cleanUpLocation)
        {
            // Only options whose flag for the requested location is set are kept; e.g. with
            // LocalOption true for two groups and CloudOption true for one, Local yields two names
            // and Cloud yields one.
            var filesToDelete = cleanUpLocation == CleanUpLocation.Cloud
                ? FileOptions.Where(p => p.CloudOption).Select(n => n.Name).ToList()
                : FileOptions.Where(p => p.LocalOption).Select(n => n.Name).ToList();

            var excludePatterns = GetFileExcludePatternsForFileTypeNames(filesToDelete);
            var patterns = GetFilePatternsForFileTypeNames(filesToDelete);

            // We do not want to delete the ApplicationsUsed.xml file
            foreach (var key in patterns.Keys.Where(key => patterns[key].Contains("ApplicationsUsed.xml")))
            {
                patterns[key].Remove("ApplicationsUsed.xml");
            }

            return (patterns, excludePatterns);
        }

        /// <summary>
        /// Copies each FileOption onto the model entry with the same name, once for the local array
        /// and once for the cloud array, storing Locked as the inverse of the CanModify flag;
        /// options without a matching entry are skipped. The ensure call runs first so both arrays
        /// exist before the lookups.
        /// </summary>
        public void SaveAllCleanUpOptions()
        {
            EnsureThatTheModelContainsCleanUpInformation();
            
            var specification = Model.CleanUpSettings.CleanUpFoldersLocal;
            foreach (var deleteOption in FileOptions)
            {
                var spec = specification.SingleOrDefault(l => l.Name == deleteOption.Name);
                if (spec != null)
                {
                    spec.Selected = deleteOption.LocalOption;
                    spec.Locked = !deleteOption.CanModifyLocal;
                }
            }

            specification =  Model.CleanUpSettings.CleanUpFoldersCloud;
            foreach (var deleteOption in FileOptions)
            {
                var spec = specification.SingleOrDefault(l => l.Name == deleteOption.Name);
                if (spec != null)
                {
                    spec.Selected = deleteOption.CloudOption;
                    spec.Locked = !deleteOption.CanModifyCloud;
                }
            }
        }

        /// <summary>
        /// Reads and writes straight through to the model's settings, which the constructor creates
        /// when missing.
        /// </summary>
        public bool CleanUpFoldersAutomatically
        {
            get => Model.CleanUpSettings.CleanupFoldersAutomatically;
            set => Model.CleanUpSettings.CleanupFoldersAutomatically = value;
        }

        /// <summary>
        /// Any location other than Cloud gets the local list.
        /// </summary>
        private static SelectionSpecification[] CreateCleanUpSpecification(CleanUpLocation cleanUpLocation)
        {
            return cleanUpLocation != CleanUpLocation.Cloud
                ? CreateCleanUpSpecificationLocal()
                : CreateCleanUpSpecificationCloud();
        }

        /// <summary>
        /// One entry per file group in a fixed order, selected when the group is in the local
        /// defaults; the third argument is false for every entry.
        /// </summary>
        private static SelectionSpecification[] CreateCleanUpSpecificationLocal()
        {
            var defaultFilesToDelete = DefaultFileTypesToDeleteLocal();
            var specification = new List<SelectionSpecification>
            {
                CreateSpecification(InputFilesName, defaultFilesToDelete.Contains(InputFilesName), false),
                CreateSpecification(LoadFilesName, defaultFilesToDelete.Contains(LoadFilesName), false),
                CreateSpecification(IntermediateFilesName, defaultFilesToDelete.Contains(IntermediateFilesName), false),
                CreateSpecification(BackupFilesName, defaultFilesToDelete.Contains(BackupFilesName), false),
                CreateSpecification(LogFilesName, defaultFilesToDelete.Contains(LogFilesName), false),
                CreateSpecification(AnalysisResultFilesName, defaultFilesToDelete.Contains(AnalysisResultFilesName), false),
                CreateSpecification(PermanentLoadsFilesName, defaultFilesToDelete.Contains(PermanentLoadsFilesName), false),
                CreateSpecification(OutputFilesName, defaultFilesToDelete.Contains(OutputFilesName), false)
            };
            return specification.ToArray();
        }

        /// <summary>
        /// Same groups and order as the local list, but selection comes from the cloud defaults and
        /// the third argument is true for LoadFilesName only.
        /// </summary>
        private static SelectionSpecification[] CreateCleanUpSpecificationCloud()
        {
            var defaultFilesToDelete = DefaultFileTypesToDeleteCloud();
            var specification = new List<SelectionSpecification>
            {
                CreateSpecification(InputFilesName, defaultFilesToDelete.Contains(InputFilesName), false),
                CreateSpecification(LoadFilesName, defaultFilesToDelete.Contains(LoadFilesName), true),
                CreateSpecification(IntermediateFilesName, defaultFilesToDelete.Contains(IntermediateFilesName), false),
                CreateSpecification(BackupFilesName, defaultFilesToDelete.Contains(BackupFilesName), false),
                CreateSpecification(LogFilesName, defaultFilesToDelete.Contains(LogFilesName), false),
                CreateSpecification(AnalysisResultFilesName, defaultFilesToDelete.Contains(AnalysisResultFilesName), false),
                CreateSpecification(PermanentLoadsFilesName, defaultFilesToDelete.Contains(PermanentLoadsFilesName), false),
                CreateSpecification(OutputFilesName, defaultFilesToDelete.Contains(OutputFilesName), false)
            };
            return specification.ToArray();
        }
        
        /// <summary>
        /// Starts from a fresh option list and overlays the stored flags, matched by Name: the
        /// local array sets LocalOption and CanModifyLocal, the cloud array sets CloudOption and
        /// CanModifyCloud. Stored entries with no matching option are ignored, and options with no
        /// stored entry keep their initial values.
        /// </summary>
        private List<FileOption> GetAllSavedCleanUpOptions()
        {
            EnsureThatTheModelContainsCleanUpInformation();
            
            var allOptions = InitializeFileOptions();

            var specification = Model.CleanUpSettings.CleanUpFoldersLocal;
            for (var index = 0; index < specification.Length; index++)
            {
                var spec = specification[index];
                var deleteOption = allOptions.SingleOrDefault(n => n.Name == spec.Name);
                if (deleteOption != null)
                {
                    deleteOption.LocalOption = spec.Selected;
                    deleteOption.CanModifyLocal = !spec.Locked;
                }
            }
            specification = Model.CleanUpSettings.CleanUpFoldersCloud;
            for (var index = 0; index < specification.Length; index++)
            {
                var spec = specification[index];
                var deleteOption = allOptions.SingleOrDefault(n => n.Name == spec.Name);
                if (deleteOption != null)
                {
                    deleteOption.CloudOption = spec.Selected;
                    deleteOption.CanModifyCloud = !spec.Locked;
                }
            }

            return allOptions;
        }

        /// <summary>
        /// With no settings, both arrays are built from the defaults and automatic clean-up starts
        /// off. Otherwise each stored array is passed with a fresh default array to
        /// UpdateSettingsWithMissingOptions and replaced by its result. A null model is logged and
        /// raises ApplicationException.
        /// </summary>
        private void EnsureThatTheModelContainsCleanUpInformation()
        {
            if (Model != null)
            {
                if (Model.CleanUpSettings == null)
                {
                    Model.CleanUpSettings = new SesamWindExtensionSetUpCleanUpSettings 
                    {
                        CleanUpFoldersLocal = CreateCleanUpSpecification(CleanUpLocation.Local),
                        CleanUpFoldersCloud = CreateCleanUpSpecification(CleanUpLocation.Cloud),
                        CleanupFoldersAutomatically = false
                    };
                    // The merge is skipped because the arrays were just built from the same
                    // defaults.
                    return;
                }

                Model.CleanUpSettings.CleanUpFoldersLocal =
                    UpdateSettingsWithMissingOptions(Model.CleanUpSettings.CleanUpFoldersLocal, CreateCleanUpSpecification(CleanUpLocation.Local));
                Model.CleanUpSettings.CleanUpFoldersCloud = 
                    UpdateSettingsWithMissingOptions(Model.CleanUpSettings.CleanUpFoldersCloud, CreateCleanUpSpecification(CleanUpLocation.Cloud));
                
                return;
            }

            Log.Error($"Error in: {MethodBase.GetCurrentMethod()?.Name}: Trying to access a not-existing model");
            throw new ApplicationException("Trying to access a not-existing model");
        }

        protected override bool CanSetDefaultPatterns()
        {
            return true;
        }

        /// <summary>
        /// Resets file-type options only, without checking CanModifyLocal or CanModifyCloud; e.g.
        /// the log group becomes unselected locally while the analysis results group becomes
        /// selected for the cloud.
        /// </summary>
        protected override void SetDefaultPatterns()
        {
            var defaultFilesToDelete = DefaultFileTypesToDeleteLocal();
            foreach (var fileOption in FileOptions)
            {
                if(fileOption.IsFileType)
                    fileOption.LocalOption = defaultFilesToDelete.Contains(fileOption.Name);
            }
            
            defaultFilesToDelete = DefaultFileTypesToDeleteCloud();
            foreach (var fileOption in FileOptions)
            {
                if (fileOption.IsFileType)
                    fileOption.CloudOption = defaultFilesToDelete.Contains(fileOption.Name);
            }
        }

        protected override bool CanSelectDeselectAll()
        {
            return FileOptions != null && FileOptions.Any();
        }

        protected override void SelectAll()
        {
            SetAllTo(true);
        }

        protected override void DeselectAll()
        {
            SetAllTo(false);
        }

        /// <summary>
        /// Local and cloud are handled independently, so an option locked at one location can still
        /// change at the other.
        /// </summary>
        private void SetAllTo(bool selectionChoice)
        {
            foreach (var fileOption in FileOptions.Where(f => f.CanModifyLocal))
            {
                if (fileOption.CanModifyLocal && fileOption.IsFileType) 
                    fileOption.LocalOption = selectionChoice;
            }
            foreach (var fileOption in FileOptions.Where(f => f.CanModifyCloud))
            {
                if (fileOption.CanModifyCloud && fileOption.IsFileType) 
                    fileOption.CloudOption = selectionChoice;
            }
        }

        /// <summary>
        /// Compares the number of selected, modifiable file-type options at the location with the
        /// number of all modifiable file-type options. Three modifiable with three selected gives
        /// true. With none modifiable, both counts are zero, which also gives true.
        /// </summary>
        public bool IsAllSelected(CleanUpLocation cleanUpLocation)
        {
            return cleanUpLocation == CleanUpLocation.Cloud
                ? FileOptions.Count(f => f.CanModifyCloud && f.IsFileType && f.CloudOption) == FileOptions.Count(f => f is { CanModifyCloud: true, IsFileType: true })
                : FileOptions.Count(f => f.CanModifyLocal && f.IsFileType && f.LocalOption) == FileOptions.Count(f => f is { CanModifyLocal: true, IsFileType: true });
        }

        /// <summary>
        /// Used both when building the model array and when SetDefaultPatterns resets local
        /// options.
        /// </summary>
        private static List<string> DefaultFileTypesToDeleteLocal()
        {
            return [InputFilesName, LoadFilesName, IntermediateFilesName, BackupFilesName];
        }

        /// <summary>
        /// Adds the analysis result and permanent loads groups to the four local defaults.
        /// </summary>
        private static List<string> DefaultFileTypesToDeleteCloud()
        {
            return [InputFilesName, LoadFilesName, IntermediateFilesName, BackupFilesName, AnalysisResultFilesName, PermanentLoadsFilesName];
        }

        protected override void InitializeInformation()
        {
            var info = new StringBuilder();
            info.AppendLine("On the local machine, clean up of folders can be run either manually or automatically after the analysis of a load case completes.");
            info.Append("For cloud analyses, clean up of folders will always be run automatically after the analysis of a load case completes.");
            Information = info.ToString();
        }
    }
}
