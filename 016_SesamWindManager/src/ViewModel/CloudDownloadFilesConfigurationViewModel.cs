/*
 * Keeps the choice of which file groups are downloaded from the cloud once a load case completes,
 * in step with the model's DownloadFilesSettingsCloud array. The constructor makes sure that array
 * exists and covers the default groups, then overlays its Selected and Locked flags onto a fresh
 * FileOptions list. Edits go through the select, deselect and default commands.
 * SaveAllDownloadOptionsToModel writes them back by name, and GetCurrentDownloadOptions converts
 * the selection into include and exclude pattern dictionaries.
 */
using SesamWindManager.Models;
using SesamWindModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace SesamWindManager.ViewModel
{
    public class CloudDownloadFilesConfigurationViewModel : FileConfigurationViewModel
    {
        public CloudDownloadFilesConfigurationViewModel(SesamWindExtensionSetUp model)
            : base(model)
        {
            GetDownloadOptionsFromModel();
        }

        /// <summary>
        /// Returns the current options regarding what to download from cloud.
        /// </summary>
        public Dictionary<string, List<string>> GetCurrentDownloadOptions(out Dictionary<string, List<string>> excludePatterns)
        {
            var filesToDownload = FileOptions.Where(p => p.CloudOption).Select(n => n.Name).ToList();
            excludePatterns = GetFileExcludePatternsForFileTypeNames(filesToDownload);
            var patterns = GetFilePatternsForFileTypeNames(filesToDownload);
            patterns.Add(SpecialFileNames, GetSpecialFilePatterns());

            EnsureCorrectDownloadPatternsForPrecompute(patterns);
            
            excludePatterns.Add(SpecialFileNames, []);
            return patterns;
        }

        /// <summary>
        /// Does nothing unless the model's general settings turn on the precompute unit response; a
        /// missing General section counts as off. When on, both patterns are added even for
        /// unselected groups; e.g. with only the log group chosen, the result gains an analysis
        /// results group holding just "*R#.sin".
        /// </summary>
        private void EnsureCorrectDownloadPatternsForPrecompute(Dictionary<string, List<string>> patterns)
        {
            if (!(Model.General?.ShallRunPrecomputeUnitResponse ?? false)) return;
            AddPatternToFileGroup(patterns, AnalysisResultFilesName, "*R#.sin");
            AddPatternToFileGroup(patterns, InputFilesName, "*.json");
        }

        /// <summary>
        /// Appends to the group's existing list or creates the group with a one-element list, so
        /// callers need not know whether the group was selected.
        /// </summary>
        private static void AddPatternToFileGroup(Dictionary<string, List<string>> patterns, string fileGroup, string pattern)
        {
            if (patterns.ContainsKey(fileGroup))
            {
                patterns[fileGroup].Add(pattern);
                return;
            }
            patterns.Add(fileGroup, [pattern]);
        }

        /// <summary>
        /// Writes CloudOption to Selected and the inverse of CanModifyCloud to Locked on the model
        /// entry of the same name. First throws when no entry matches, and the catch makes that
        /// option be skipped.
        /// </summary>
        public void SaveAllDownloadOptionsToModel()
        {
            EnsureThatTheModelContainsDownloadInformation();
            
            foreach (var deleteOption in FileOptions)
            {
                try
                {
                    Model.DownloadFilesSettingsCloud.First(l => l.Name == deleteOption.Name).Selected = deleteOption.CloudOption;
                    Model.DownloadFilesSettingsCloud.First(l => l.Name == deleteOption.Name).Locked = !deleteOption.CanModifyCloud;
                }
                catch
                {
                    // There is no such mapping? Can this happen?
                }
            }
        }

        /// <summary>
        /// One entry per file group; only the log and output groups, which are also the download
        /// defaults, get false as the third argument.
        /// </summary>
        private static SelectionSpecification[] CreateDownloadSpecification()
        {
            var defaultFilesToDownload = DefaultFileTypesToDownload();
            var specification = new List<SelectionSpecification>
            {
                CreateSpecification(InputFilesName, defaultFilesToDownload.Contains(InputFilesName), true),
                CreateSpecification(LoadFilesName, defaultFilesToDownload.Contains(LoadFilesName), true),
                CreateSpecification(IntermediateFilesName, defaultFilesToDownload.Contains(IntermediateFilesName), true),
                CreateSpecification(BackupFilesName, defaultFilesToDownload.Contains(BackupFilesName), true),
                CreateSpecification(LogFilesName, defaultFilesToDownload.Contains(LogFilesName), false),
                CreateSpecification(AnalysisResultFilesName, defaultFilesToDownload.Contains(AnalysisResultFilesName), true),
                CreateSpecification(PermanentLoadsFilesName, defaultFilesToDownload.Contains(PermanentLoadsFilesName), true),
                CreateSpecification(OutputFilesName, defaultFilesToDownload.Contains(OutputFilesName), false)
            };
            return specification.ToArray();
        }

        /// <summary>
        /// The ensure call runs first, throwing when there is no model and otherwise leaving the
        /// array set. Each stored entry's flags are copied to the option of the same name; entries
        /// with no such option are skipped by the catch.
        /// </summary>
        private void GetDownloadOptionsFromModel()
        {
            EnsureThatTheModelContainsDownloadInformation();
            var allOptions = InitializeFileOptions();
            if (Model == null)
            {
                FileOptions = allOptions;
                return;
            }

            if (Model.DownloadFilesSettingsCloud == null)
            {
                FileOptions = allOptions;
                SaveAllDownloadOptionsToModel();
                return;
            }

            foreach (var downloadOptionInModel in Model.DownloadFilesSettingsCloud)
            {
                try
                {
                    allOptions.First(n => n.Name == downloadOptionInModel.Name).CloudOption = downloadOptionInModel.Selected;
                    allOptions.First(n => n.Name == downloadOptionInModel.Name).CanModifyCloud = !downloadOptionInModel.Locked;
                }
                catch
                {
                    // There is no such mapping? Can this happen?
                }
            }
            FileOptions = allOptions;
        }

        /// <summary>
        /// Builds the full default array when none is stored; otherwise passes the stored array and
        /// a new default array to UpdateSettingsWithMissingOptions and keeps its result. A null
        /// model is logged and raises ApplicationException.
        /// </summary>
        private void EnsureThatTheModelContainsDownloadInformation()
        {
            if (Model != null)
            {
                Model.DownloadFilesSettingsCloud = Model.DownloadFilesSettingsCloud == null 
                    ? CreateDownloadSpecification() 
                    : UpdateSettingsWithMissingOptions(Model.DownloadFilesSettingsCloud, CreateDownloadSpecification());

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
        /// Resets CloudOption on every file-type option, locked ones included, so only the log and
        /// output groups end up selected.
        /// </summary>
        protected override void SetDefaultPatterns()
        {
            var defaultFilesToDownload = DefaultFileTypesToDownload();
            foreach (var fileOption in FileOptions)
            {
                if (fileOption.IsFileType) 
                    fileOption.CloudOption = defaultFilesToDownload.Contains(fileOption.Name);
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
        /// Options locked for the cloud, or not file types, keep their current selection.
        /// </summary>
        private void SetAllTo(bool selectionChoice)
        {
            foreach (var fileOption in FileOptions.Where(f => f.CanModifyCloud))
            {
                if (fileOption.CanModifyCloud && fileOption.IsFileType) 
                    fileOption.CloudOption = selectionChoice;
            }
        }

        /// <summary>
        /// Counts selected file-type options whether or not they are locked, so one selected locked
        /// group makes the result true.
        /// </summary>
        public bool IsAnySelected()
        {
            return FileOptions.Count(f => f.IsFileType && f.CloudOption) > 0;
        }

        private static List<string> DefaultFileTypesToDownload()
        {
            return [LogFilesName, OutputFilesName];
        }
        
        protected override void InitializeInformation()
        {
            Information = "Select file types that will be downloaded automatically once a load case completes in the cloud.";
        }
    }
}
