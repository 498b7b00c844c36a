/*
 * Holds the wave/wind combination table tab, the FLS and ULS results tables, and loading and
 * saving of the project (setup) file. When a file is loaded, InitializeNewProperties fills in
 * settings that older files lack, and UpdateGuiPropertiesAsync then copies the Model into the
 * bindable properties. Saving goes the other way: UpdateModelAndSetupFile writes grid and property
 * values back into the Model, adjusts flags by structure type, and serializes the Model. Most
 * setters raise change notifications for themselves and for derived properties such as counts,
 * header text and "has results" flags, so bound views stay in step.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using OBBEBEX.One.Compute.Core;
using MELVENIX.One.Compute.Platform.Client.Extensions;
using MELVENIX.One.Licensing.Thales.Component;
using MELVENIX.Sesam.Insight.Integrator;
using MELVENIX.Sesam.Results.Floating;
using MELVENIX.Sesam.Wind.Bladed.LoadFileConverter;
using MELVENIX.Sesam.Wind.Bladed.Reader;
using MELVENIX.Sesam.Wind.Cloud.Shared;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.DamageResults;
using MELVENIX.Sesam.Wind.Entitlement;
using MELVENIX.Sesam.Wind.Helpers;
using MELVENIX.Sesam.Wind.Helpers.Core;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.Windows.MessageWindow;
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.Logger;
using GALDALOR.Sesam.Wind.ExecutionModel.Contexts;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using SesamWindManager.Models;
using SesamWindManager.Properties;
using SesamWindModel;
using static MELVENIX.Sesam.Wind.Helpers.String.Formatting;
using static MELVENIX.Sesam.Wind.Helpers.File.FileUtils;
using static MELVENIX.Sesam.Wind.Helpers.Model.ModelFile;
using static System.FormattableString;
using static System.MemoryExtensions;
using static MELVENIX.Sesam.Wind.Helpers.File.FindFolder;
using static MELVENIX.Sesam.Wind.Helpers.Windows.File.WindowsFileUtils;
using static SesamWindManager.Properties.Settings;
using DataGrid = System.Windows.Controls.DataGrid;
using DataGridSelectionUnit = System.Windows.Controls.DataGridSelectionUnit;
using static System.StringComparison;
using MELVENIX.Sesam.Wind.Helpers.Extensions;
using MELVENIX.Sesam.Wind.Helpers.XmlUtilities;
using ProjectSettings = SesamWindModel.SesamWindExtensionSetUpProjectSettings;

namespace SesamWindManager.ViewModel
{
    public partial class MainWindowViewModel : ScalableBaseViewModel
    {
        #region FLS

        /// <summary>
        /// Collects files matching filePattern from the post-processing subfolders of the selected
        /// combination into result, keyed by a label that holds the file name, run index and load
        /// factors. The folders are read in reverse order, and codeCheckWithSesamCore is passed
        /// through to pick which folders to list.
        /// </summary>
        private void AddFilesFromRunFolders(string filePattern, Dictionary<string, string> result,
            int numberOfAdditionalFiles, bool codeCheckWithSesamCore)
        {
            // The bound is inclusive, so numberOfAdditionalFiles = 2 scans runs 0, 1 and 2; 0
            // still scans the base run.
            for (int i = 0; i <= numberOfAdditionalFiles; i++)
            {
                // Each run yields one folder per gravity/buoyancy factor pair; the environment
                // factor comes from the selected combination and is the same for all folders.
                IEnumerable<(double fGrav, double fBuo, string folder)> reverseWaveFolders =
                    GetListOfPostProcessingSubFolders(true, SelectedWaveWindCombination.LoadFactorEnvironment,
                        SelectedWaveWindCombination.LoadFactorGravity,
                        SelectedWaveWindCombination.LoadFactorBuoyancy,
                        ActualWaveWindCombinationFolder, i, true, codeCheckWithSesamCore);

                foreach ((double fGrav, double fBuo, string folder) in reverseWaveFolders)
                {
                    // Only the top level of each folder is searched; files in nested folders are
                    // not picked up.
                    string[] codeCheckFiles = Directory.GetFiles(folder, filePattern, SearchOption.TopDirectoryOnly);

                    foreach (string codeCheckFile in codeCheckFiles)
                    {
                        string fileName = Path.GetFileName(codeCheckFile);
                        // Invariant culture and the 0.#### format keep the key culture-independent
                        // and trimmed, e.g. fEnv 1.35, fGrav 1.0, fBuo 0.9 give "fEnv: 1.35,
                        // fGrav: 1, fBuo: 0.9". Two factors that differ only past the fourth
                        // decimal therefore give the same key.
                        string uniqueKeyForMenuItem = Invariant(
                            $"{fileName} Run: {i}, fEnv: {SelectedWaveWindCombination.LoadFactorEnvironment:0.####}, fGrav: {fGrav:0.####}, fBuo: {fBuo:0.####}").EscapeFirstUnderscoreForMenuItem();
                        // TryAdd keeps the first path for a key, so a later file with an identical
                        // label is dropped silently rather than throwing.
                        result.TryAdd(uniqueKeyForMenuItem, codeCheckFile);
                    }
                }
            }
        }

        #endregion

        #region WaveWind Table Tab

        /// <summary>
        /// Selected result row for ULS or FLS results
        /// </summary>
        public DamageResultsTableRow SelectedResultRow
        {
            get => selectedResultRow;
            set
            {
                // No equality guard, so assigning the same row again still raises a notification.
                selectedResultRow = value;
                OnPropertyChanged(() => SelectedResultRow);
            }
        }

        /// <summary>
        /// Selected row in the ULS member check results grid; set with no equality check.
        /// </summary>
        public UlsResultsTableRow SelectedUlsMemberResultRow
        {
            get => selectedUlsMemberResultRow;
            set
            {
                selectedUlsMemberResultRow = value;
                OnPropertyChanged(() => SelectedUlsMemberResultRow);
            }
        }

        /// <summary>
        /// Selected row in the ULS joint punch check results grid; set with no equality check.
        /// </summary>
        public UlsResultsTableRow SelectedUlsPunchResultRow
        {
            get => selectedUlsPunchResultRow;
            set
            {
                selectedUlsPunchResultRow = value;
                OnPropertyChanged(() => SelectedUlsPunchResultRow);
            }
        }

        /// <summary>
        /// Update properties in GUI
        /// </summary>
        /// <value>Selected WaveWindCombination</value>
        public SesamWindExtensionSetUpWaveWindCombination SelectedWaveWindCombination
        {
            set
            {
                // While several rows are being deleted, selection changes from the grid are
                // ignored, so the selection does not chase each removed row.
                if (IsDeletingMultipleRows)
                {
                    return;
                }

                //equals value of itSelf. Do not select the same twice
                if (selectedWaveWindCombination == value)
                {
                    return;
                }

                // A new selection changes the selection count, the cloud run header and the
                // framework .mod file list, so all of them are notified along with the property.
                selectedWaveWindCombination = value;
                OnPropertyChanged(() => SelectedWaveWindCombination);
                OnPropertyChanged(() => NumberOfSelectedWindWaveCombinations);
                OnPropertyChanged(() => RunInCloudHeaderText);
                OnPropertyChanged(() => AvailableFrameworkModFilesWpfList);
            }
            get => selectedWaveWindCombination;
        }

        /// <summary>
        /// Public property to set the DataGrid SelectionUnit of the Wave/wind combination DataGrid
        /// Navigation back to items should be CellAndRow
        /// But when selecting the whole DataGrid it should be Row.
        /// If one has done a ctrl+a, then DataGridSelectionUnit should change to CellAndRow on MouseUp events
        /// </summary>
        public DataGridSelectionUnit WaveWindDataGridSelectionUnit
        {
            // Backing value for the grid's SelectionUnit; switching to FullRow supports select-all
            // and switching back to CellAndRow restores cell navigation.
            get => windDataGridSelectionUnit;
            set
            {
                // The guard avoids raising notifications, and a grid re-layout, when the unit does
                // not change.
                if (windDataGridSelectionUnit == value)
                {
                    return;
                }

                windDataGridSelectionUnit = value;
                OnPropertyChanged(() => WaveWindDataGridSelectionUnit);
                // The derived bool reads this unit, so it must be notified too.
                OnPropertyChanged(() => WaveWindDataGridSelectionUnitIsRow);
            }
        }

        /// <summary>
        /// This shall be set to CellAndRow when user has made a selection with the mouse on some cells, 
        /// and Row's when user use ctrl+a to select all cells/rows.
        /// This is because if SelectionUnit is Row when user use the arrow buttons on one row, 
        /// it will use more than one click to scroll in both directions
        /// 
        /// So this property indicates the current state for when we want to use ctrl+a, and it should toggle
        /// </summary>
        public bool WaveWindDataGridSelectionUnitIsRow
        {
            // True only for FullRow; CellAndRow and Cell both give false.
            get { return WaveWindDataGridSelectionUnit == DataGridSelectionUnit.FullRow; }
        }

        /// <summary>
        /// Refreshes the counters after a grid operation and updates the filter display
        /// information, by a cheap incremental path when it can.
        /// </summary>
        public void UpdateNumberOfLoadCasesFields(GridOperation userOperation,
            List<SesamWindExtensionSetUpWaveWindCombination> loadCases)
        {
            // These three are raised for every operation, whichever branch runs below.
            OnPropertyChanged(() => SelectedWaveWindCombination);
            OnPropertyChanged(() => NumberOfSelectedWindWaveCombinations);
            OnPropertyChanged(() => RunInCloudHeaderText);


            // Only select/unselect operations with a known set of affected rows can update the
            // cache incrementally; any other operation, or a null list, falls through to a full
            // rebuild.
            if ((userOperation is GridOperation.Selected or GridOperation.Unselected) && loadCases != null)
            {
                // Fast per-row / range update
                FilterAnalysisState.UpdateFilterDisplayInformationCache(userOperation, loadCases);
                return;
            }

            // Full recompute of the filter display information for operations the cache cannot
            // patch.
            FilterAnalysisState.UpdateFilterDisplayInformation(false);
        }

        /// <summary>
        /// Summing up all selected wind-wave combinations.
        /// </summary>
        /// <returns>Number of selected wind-wave combinations</returns>
        public int NumberOfSelectedWindWaveCombinations
        {
            get
            {
                // Counted over the whole collection on every read, so the value is never stale but
                // costs one pass per binding refresh.
                int numberOfCombination = WaveWindCombinations.Count(combination => combination.Selected);
                return numberOfCombination;
            }
        }

        /// <summary>
        /// Counts selected combinations whose sea state file number maps to a cached Wajac
        /// visibility state with BiSeaFound set. A combination whose sea state has no cache entry,
        /// or a null entry, is not counted.
        /// </summary>
        public int NumberOfSelectedDlCsWithBiDirectionalWaves()
        {
            int numberOfCombinationsWithBiWaves = 0;
            try
            {
                // If Model.WaveWindCombination is null, the lifted comparison is false, so the
                // loop is skipped and 0 is returned.
                for (int i = 0; i < Model.WaveWindCombination?.Length; i++)
                {
                    SesamWindExtensionSetUpWaveWindCombination waveWindCombination = Model.WaveWindCombination[i];
                    // The dictionary null check comes before TryGetValue, so a missing cache
                    // yields 0 rather than an exception.
                    if (waveWindCombination.Selected && wajacFileContentDictionary != null &&
                        wajacFileContentDictionary.TryGetValue(waveWindCombination.SeaStateFileNumber,
                            out WaveWindCombinationCellVisibilityState visibilityState) && visibilityState != null &&
                        visibilityState.BiSeaFound)
                    {
                        numberOfCombinationsWithBiWaves++;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception is logged and the count reached so far is returned, so callers
                // always get a number.
                Log.Error("NumberOfSelectedDlCsWithBiDirectionalWaves ", e);
            }

            return numberOfCombinationsWithBiWaves;
        }

        /// <summary>
        /// Property for the number of wind-wave combination
        /// </summary>
        /// <value>Current number of wind-wave combinations</value>
        public int NumberOfWindWaveCombinations
        {
            // Counts every row in the grid, selected or not.
            get => WaveWindCombinations.Count;
        }

        /// <summary>
        /// Node number to use when doing the superelement
        /// </summary>
        /// <value>Node number</value>
        public int InternalNodeNr
        {
            get => internalNodeNr;
            set
            {
                // Zero and negative values become 0 only when a structure file is set; e.g. -3
                // with a structure file gives 0, but -3 with no structure file is stored as -3.
                internalNodeNr = (value <= 0) && !string.IsNullOrEmpty(StructureFile) ? 0 : value;
                OnPropertyChanged(() => InternalNodeNr);
            }
        }

        /// <summary>
        /// Node number large structure
        /// </summary>
        /// <value>Node number</value>
        public int ExternalNodeNr
        {
            get => externalNodeNr;
            set
            {
                // Same rule as InternalNodeNr: non-positive values become 0 only while
                // StructureFile is non-empty.
                externalNodeNr = (value <= 0) && !string.IsNullOrEmpty(StructureFile) ? 0 : value;
                OnPropertyChanged(() => ExternalNodeNr);
            }
        }

        private int WindWaveCombinationNumber
        {
            get => windWaveCombinationNumber;
            set
            {
                // Clamped to at least 1, so 0 or -5 is stored as 1.
                windWaveCombinationNumber = value >= 1 ? value : 1;
                OnPropertyChanged(() => WindWaveCombinationNumber);
            }
        }

        /// <summary>
        /// Unfiltered FLS rows; ResultsTable is the filtered view derived from it by
        /// FilterResultsTable.
        /// </summary>
        public List<DamageResultsTableRow> CompleteFlsResultsTable
        {
            get => completeFlsResultsTable;
            set
            {
                // The reference equality guard skips notifications only for the same list
                // instance; a new list with equal content still notifies.
                if (completeFlsResultsTable == value)
                {
                    return;
                }

                // Assigning this does not refilter by itself; FilterResultsTable has to be called
                // to refresh ResultsTable.
                completeFlsResultsTable = value;

                OnPropertyChanged(() => CompleteFlsResultsTable);
                OnPropertyChanged(() => HasAnyFlsResults);
                OnPropertyChanged(() => HasAnyResults);
            }
        }

        /// <summary>
        /// Rebuilds ResultsTable from the complete table using the current boundary value settings
        /// and the worst-per-node option; the complete table is left unchanged.
        /// </summary>
        public void FilterResultsTable()
        {
            ResultsTable = Operations.FilterResultsTable(completeFlsResultsTable, UseBoundaryValue,
                LowestResultBoundaryValue, ShallShowWorstResultsForEachNode);
        }

        public List<DamageResultsTableRow> ResultsTable
        {
            get => resultsTable;
            set
            {
                // No equality guard, so every refilter raises the results notifications even if
                // the list is the same.
                resultsTable = value;
                OnPropertyChanged(() => ResultsTable);
                OnPropertyChanged(() => HasAnyFlsResults);
                OnPropertyChanged(() => HasAnyResults);
            }
        }

        public List<UlsResultsTableRow> UlsMemberResultsTable
        {
            get => ulsMemberResultsTable;
            set
            {
                // Assigning also refreshes the upload flag and the has-results flags that depend
                // on the member table.
                ulsMemberResultsTable = value;
                OnPropertyChanged(() => UlsMemberResultsTable);
                OnPropertyChanged(() => ShallUploadMemberCheckResults);
                OnPropertyChanged(() => HasUlsMemberCheckResults);
                OnPropertyChanged(() => HasAnyResults);
            }
        }

        public List<UlsResultsTableRow> UlsPunchResultsTable
        {
            get => ulsPunchResultsTable;
            set
            {
                // Unlike the member table, assigning the same instance is ignored here.
                if (ulsPunchResultsTable == value)
                {
                    return;
                }

                ulsPunchResultsTable = value;
                OnPropertyChanged(() => UlsPunchResultsTable);
                OnPropertyChanged(() => ShallUploadJointPunchCheckResults);
                OnPropertyChanged(() => HasUlsPunchCheckResults);
                OnPropertyChanged(() => HasAnyResults);
            }
        }

        /// <summary>
        /// Builds a new list on each read, member rows first and then punch rows; a null table
        /// counts as empty, so both null give an empty list.
        /// </summary>
        public List<UlsResultsTableRow> UlsResults =>
            (UlsMemberResultsTable ?? new List<UlsResultsTableRow>()).Concat(
                UlsPunchResultsTable ?? new List<UlsResultsTableRow>()).ToList();

        #endregion

        #region Project File functions

        /// <summary>
        /// Folder of the selected combination under the project folder, or an empty string when no
        /// Model is loaded, nothing is selected, or the selection has no UniqueId.
        /// </summary>
        internal string ActualWaveWindCombinationFolder
        {
            get
            {
                string wscFolder = null;
                if (Model != null)
                {
                    if (SelectedWaveWindCombination?.UniqueId != null)
                    {
                        // The helper returns a folder path for the combination, reusing an
                        // existing folder when one is found.
                        wscFolder = GeneratePathForWaveWindCombinationOrTakeExistingIfExists(ProjectFolderPath,
                            SelectedWaveWindCombination);
                    }
                }

                // Callers get an empty string rather than null, so path operations on the result
                // do not fail on null.
                return wscFolder ?? string.Empty;
            }
        }

        /// <summary>
        /// Renames the folder of a combination so that it is marked deleted, instead of removing it
        /// from disk. Nothing happens unless the project can be claimed first.
        /// </summary>
        internal void DeleteWaveWindCombinationFolder(string uniqueId)
        {
            try
            {
                if (!ClaimProject(ProjectFolderPath, IsDosMode, Settings.Default.WindowScaleFactor))
                {
                    //Claim operation failed or was cancelled - do not delete folder
                    return;
                }

                // Looks up the folder under the project folder whose name contains uniqueId.
                string deleteFolder = ThatContainsOneOfTheseTexts(ProjectFolderPath,
                    uniqueId, string.Empty);
                // The folder must exist, the id must be non-empty, and folders already carrying
                // the _deleted_ prefix are skipped so they are not renamed again.
                if (Directory.Exists(deleteFolder) && !string.IsNullOrEmpty(uniqueId) &&
                    Path.GetFileName(deleteFolder)!.StartsWith("_deleted_") == false)
                {
                    // The target name comes from GetDeletedDirectoryPath; Directory.Move throws if
                    // that target already exists, and the catch below then logs it.
                    string deletedFolderPath = GetDeletedDirectoryPath(deleteFolder);
                    Directory.Move(deleteFolder, deletedFolderPath);
                }
            }
            catch (Exception e)
            {
                // Failures, including a failed claim call that throws, are logged and not
                // rethrown, so the caller's delete of the row goes on.
                Log.Error("Exception in:DeleteWaveWindCombinationFolder => ", e);
            }
        }

        /// <summary>
        /// Asks the user whether to restore from backupFilePath after projectFilePath failed to
        /// open; returns true only when OK is chosen.
        /// </summary>
        private static bool AskIfRestoreShallBeDone(string projectFilePath, string backupFilePath)
        {
            FileInfo backupFileInfo = new FileInfo(backupFilePath);
            // The backup's creation time is shown so the user can judge how old the backup is.
            DateTime backupFileTimestamp = backupFileInfo.CreationTime;
            string messageBoxString =
                $"Unable to open:{Environment.NewLine}   '{projectFilePath}'." +
                $"{Environment.NewLine}{Environment.NewLine}There exists a backup file:{Environment.NewLine}   " +
                $"'{backupFilePath}'{Environment.NewLine}from {backupFileTimestamp}." +
                $"{Environment.NewLine}{Environment.NewLine}Do you want to open the backup file and overwrite:" +
                $"{Environment.NewLine}   '{projectFilePath}'?" +
                $"{Environment.NewLine}{Environment.NewLine}The original file will then be renamed to:{Environment.NewLine}   " +
                $"'{projectFilePath}.error'.";
            // Shown modally with the app's scale factor; ShowDialog blocks until the user answers.
            MessageWindow messageWindow = new(messageBoxString, "Error when opening the workspace file",
                MessageBoxButton.OKCancel,
                scaleFactor: Settings.Default.WindowScaleFactor);
            messageWindow.ShowDialog();
            // Cancel, or any result other than OK, means no restore.
            bool userWantRepair = messageWindow.Result == MessageBoxResult.OK;
            return userWantRepair;
        }

        /// <summary>
        /// Initialize properties for Wajac, Merger and Sestra - if not yet defined
        /// </summary>
        /// <param name="filePath"></param>
        private void InitializeNewProperties(string filePath)
        {
            //Wajac, merger and Sestra
            if (!XmlUtil.FileContainsProperty(filePath, nameof(Model.General.ShallAddWaveLoads)))
            {
                // A file without ShallAddWaveLoads was saved before these run flags existed, so
                // the Wajac, merger, Sestra and post-processing flags take the application
                // defaults; post-processing comes from the ShallRunFramework setting.
                ShallRunWajac = Settings.Default.ShallRunWajac;
                ShallRunMerger = Settings.Default.ShallRunMerger;
                ShallRunSestra = Settings.Default.ShallRunSestra;
                ShallRunPostProcessing = Settings.Default.ShallRunFramework;
            }

            //Floating Wasim
            if (!XmlUtil.FileContainsProperty(filePath, nameof(Model.General.ShallRunFloatingWasimSetup)))
            {
                // Same rule for the four floating Wasim flags, keyed on whether
                // ShallRunFloatingWasimSetup is in the file.
                ShallRunFloatingWasimSetup = Settings.Default.ShallRunFloatingWasimSetup;
                ShallRunFloatingWasimSolve = Settings.Default.ShallRunFloatingWasimSolve;
                ShallRunFloatingWasimSnapshots = Settings.Default.ShallRunFloatingWasimSnapshots;
                ShallRunFloatingWasimStru = Settings.Default.ShallRunFloatingWasimStru;
            }


            // Whether the file already holds seismic types decides which branch of the seismic
            // defaulting runs.
            UpdatedSeismicPropertiesIfNecessary(XmlFileContainsSeismicTypes(filePath));
            //Displacement vs force controlled analysis. Default for old models is force controlled analysis, and not for new.
            if (!XmlUtil.FileContainsProperty(filePath, nameof(ProjectSettings.ForceControlledAnalysis)) ||
                (!Model.ProjectSettings.ForceControlledAnalysis && !Model.ProjectSettings.DisplacementControlledAnalysis))
            {
                //But if neither of them are true use Force Controlled by default
                Model.ProjectSettings.ForceControlledAnalysis = true;
                // Either a missing flag or both flags false ends with force controlled on and
                // displacement controlled off, so exactly one mode is active afterwards.
                Model.ProjectSettings.DisplacementControlledAnalysis = false;
            }

            //New with new date: OutputPostProcessingTimeIncrement.
            //If this is missing, give it the value of the simulation time increment.
            //This will then be if in use of Model.ProjectSettings.TimeIncrement
            if (!XmlUtil.FileContainsProperty(filePath, nameof(ProjectSettings.OutputPostProcessingTimeIncrement)))
            {
                // Copies the simulation time increment when the file predates
                // OutputPostProcessingTimeIncrement, so post-processing output uses the same step
                // as the simulation.
                Model.ProjectSettings.OutputPostProcessingTimeIncrement = Model.ProjectSettings.TimeIncrement;
            }
        }

        /// <summary>
        /// Uses the presence of UseSameSeismicTypeForAllPrescribedNodes in the file as the sign
        /// that the seismic settings were ever saved.
        /// </summary>
        private static bool XmlFileContainsSeismicTypes(string filePath)
        {
            return XmlUtil.FileContainsProperty(filePath,
                nameof(ProjectSettings.UseSameSeismicTypeForAllPrescribedNodes));
        }

        /// <summary>
        /// Brings the seismic and superelement flags to a consistent state. The argument says
        /// whether the file already had seismic types.
        /// </summary>
        private void UpdatedSeismicPropertiesIfNecessary(bool seismicPropertiesHaveBeenInitialized)
        {
            if (seismicPropertiesHaveBeenInitialized)
            {
                // With no seismic type chosen, the superelement flags are left as loaded.
                if (!Model.ProjectSettings.UseSameSeismicTypeForAllPrescribedNodes &&
                    !Model.ProjectSettings.UseDifferentSeismicTypePerPrescribedNode &&
                    !Model.ProjectSettings.UseSeismicApplicationPerZLevel)
                {
                    return;
                }

                //If previous model this properties will both be false
                bool superelementAppliesBothDefaultBehaviorVsSeismic = !Model.General.ChangeBoundaryConditionsIntoSupernodes &&
                                                                       !Model.General
                                                                           .IncludeSeismicAccDispInSuperelement;
                //If new model however none of these two options should be applied
                bool noApplicationOfBoundaryConditionsOrSeismic = Model.General.ChangeBoundaryConditionsIntoSupernodes &&
                                                                  Model.General
                                                                      .IncludeSeismicAccDispInSuperelement;
                //they should not be TRUE both, so make the defaults for newer models
                //Check also that one of them are not TRUE or FALSE
                if (superelementAppliesBothDefaultBehaviorVsSeismic || noApplicationOfBoundaryConditionsOrSeismic)
                {
                    // Reached when both superelement flags are equal (both true or both false);
                    // afterwards they always differ, with boundary conditions into supernodes on.
                    Model.General.ChangeBoundaryConditionsIntoSupernodes = true;
                    Model.General.IncludeSeismicAccDispInSuperelement = false;
                }
            }
            else
            {
                //Old model or model where these setting has not yet been set.
                //then default is that all boundary conditions are changed into supernode contributions
                //and not that the loads are collected in supernodes in the superelement
                if (Model.General.ChangeBoundaryConditionsIntoSupernodes)
                {
                    // Both branches pick the same-type-for-all seismic mode; only
                    // IncludeSeismicAccDispInSuperelement differs, set to the opposite of
                    // ChangeBoundaryConditionsIntoSupernodes.
                    Model.ProjectSettings.UseSameSeismicTypeForAllPrescribedNodes = true;
                    Model.ProjectSettings.UseDifferentSeismicTypePerPrescribedNode = false;
                    Model.General.IncludeSeismicAccDispInSuperelement = false;
                }
                else
                {
                    // Example: ChangeBoundaryConditionsIntoSupernodes false gives
                    // IncludeSeismicAccDispInSuperelement true, so exactly one of the two is set.
                    Model.ProjectSettings.UseSameSeismicTypeForAllPrescribedNodes = true;
                    Model.ProjectSettings.UseDifferentSeismicTypePerPrescribedNode = false;
                    Model.General.IncludeSeismicAccDispInSuperelement = true;
                }
            }
        }

        /// <summary>
        /// Adds text to the top warning bar and shows it; messages pile up as "A | B" instead of
        /// replacing each other.
        /// </summary>
        private void ShowWarningBarAtTop(string text)
        {
            if (string.IsNullOrEmpty(TopWarningBarText))
            {
                TopWarningBarText = text;
            }
            else
            {
                // Uses a substring test, so a repeated message is not added twice, and neither is
                // one that already appears inside a longer message.
                if (!TopWarningBarText.Contains(text))
                {
                    TopWarningBarText = $"{TopWarningBarText} | {text}";
                }
            }

            // Set visible even when the text was already present, so a hidden bar reappears.
            ShowTopWarningBarText = Visibility.Visible;
        }

        /// <summary>
        /// Update GUI properties from loaded project file
        /// </summary>
        private async Task UpdateGuiPropertiesAsync(ProgressViewModel progressViewModel = null)
        {
            // Copies the loaded Model into the bound properties; any exception ends the copy early
            // and sets a status saying the xml file could not be read.
            try
            {
                if (Log.IsDebugEnabled)
                {
                    Log.Debug($"{nameof(UpdateGuiPropertiesAsync)}");
                }

                // The structure file is read in its own try, so a failure here is only logged and
                // reported in the status and the rest of the load continues.
                try
                {
                    StructureFile = Model.ProjectSettings.StructureFile;
                }
                catch (Exception e)
                {
                    // Log.Debug returns a message text that is reused in the status line.
                    string fileDebugMsg = Log.Debug(e);
                    ActualStatus = $"{fileDebugMsg}: {StructureFile}";
                    Log.Error($"Exception in:{nameof(UpdateGuiPropertiesAsync)} => {ActualStatus}");
                }

                // Just the wind-wave combination part is of interest here, update the list on GUI
                await UpdateModelWithWaveWindCombinationPartToGrid(progressViewModel, true);
                // Read after the grid has been filled from the Model, since the awaited call above
                // runs first.
                ShallDoStressStiffening = Model.ProjectSettings.ShallDoStressStiffening;
                DoDynamicAnalysis = Model.ProjectSettings.DoDynamicAnalysis;
                DoDynamicAnalysisModalSuperposition = Model.ProjectSettings.DoDynamicAnalysisModalSuperposition;
                // Quasi-static is derived rather than stored: it is on only when neither dynamic
                // option is on.
                DoQuasiStaticAnalysis = !DoDynamicAnalysis && !DoDynamicAnalysisModalSuperposition;
                NumberOfEigenvaluesUsedForModalSuperPosition = Model.ProjectSettings
                    .NumberOfEigenvaluesUsedForModalSuperPosition;
                NumberOfInternalModesForSuperelement = Model.ProjectSettings.NumberOfInternalModesForSuperelement;

                //Stress stiffening
                StressStiffeningLoadCase = Model.ProjectSettings.StressStiffeningLoadCaseNumber;
                // Gravity and self weight are taken as stored, with no check of their values.
                IncludeSelfWeight = Model.ProjectSettings.IncludeSelfWeight;
                Gravity = Model.ProjectSettings.Gravity;

                //Rayleigh damping
                RayleighDampingStiffnessMatrixFactor =
                    Model.ProjectSettings.RayleighDampingStiffnessMatrixFactor.ToString(CultureInfo.InvariantCulture);
                RayleighDampingMassMatrixFactor =
                    Model.ProjectSettings.RayleighDampingMassMatrixFactor.ToString(CultureInfo.InvariantCulture);

                //Wave
                WaveLoadCaseNumber = 1;
                // The wave load case number is always reset to 1 on load, whatever the file holds.
                Depth = Model.ProjectSettings.Depth;
                BelowMud = Model.ProjectSettings.BelowMud;
                //Wave/wind combination Tab
                // Complete Simulation Time Section
                SetSimulationLengthAndTimeSteps(Model.ProjectSettings.SeastatsSimulationLength,
                    Model.ProjectSettings.TimeStep, Model.ProjectSettings.TimeIncrement,
                    Model.ProjectSettings.OutputPostProcessingTimeIncrement, true);
                // The simulation time values are passed together with the last argument true,
                // rather than set one property at a time.
                SmallestWavePeriod = Model.ProjectSettings.SmallestWavePeriod;
                // Ramp Up Period Section
                SetRampUp(Model.ProjectSettings.IncludeRampUpTime, Model.ProjectSettings.UseStaticEquilibrium,
                    Model.ProjectSettings.RampUpTime, Model.ProjectSettings.RampingType);
                // Seismic Application
                if (!Model.ProjectSettings.UseSameSeismicTypeForAllPrescribedNodes &&
                    !Model.ProjectSettings.UseDifferentSeismicTypePerPrescribedNode &&
                    !Model.ProjectSettings.UseSeismicApplicationPerZLevel)
                {
                    // No seismic type in the Model means the "no seismic" option.
                    DoNotUseSeismic = true;
                }
                else
                {
                    // Only flags that are true are pushed; a false flag leaves the matching
                    // property at its current value.
                    if (Model.ProjectSettings.UseSameSeismicTypeForAllPrescribedNodes)
                    {
                        UseSeismicApplicationSameForAllPrescribedNodes =
                            Model.ProjectSettings.UseSameSeismicTypeForAllPrescribedNodes;
                    }

                    if (Model.ProjectSettings.UseDifferentSeismicTypePerPrescribedNode)
                    {
                        UseSeismicApplicationPerPrescribedNode =
                            Model.ProjectSettings.UseDifferentSeismicTypePerPrescribedNode;
                    }

                    if (Model.ProjectSettings.UseSeismicApplicationPerZLevel)
                    {
                        UseSeismicApplicationPerZLevel = Model.ProjectSettings.UseSeismicApplicationPerZLevel;
                    }
                }

                //Changing boundary conditions
                //Both shouldn't be true, but check anyways
                if (Model.General.ChangeBoundaryConditionsIntoSupernodes)
                {
                    // Same true-only pattern for the boundary condition and superelement flags.
                    ChangeBoundaryConditionsIntoSupernodes =
                        Model.General.ChangeBoundaryConditionsIntoSupernodes;
                }

                if (Model.General.IncludeSeismicAccDispInSuperelement)
                {
                    IncludeSeismicAccDispInSuperelement =
                        Model.General.IncludeSeismicAccDispInSuperelement;
                }

                //Neither should be False by default
                if (!ChangeBoundaryConditionsIntoSupernodes && !IncludeSeismicAccDispInSuperelement)
                {
                    // If both are still false, boundary conditions into supernodes is the default.
                    ChangeBoundaryConditionsIntoSupernodes = true;
                }

                //Force controlled vs displacement controlled analysis
                if (Model.ProjectSettings.ForceControlledAnalysis)
                {
                    // Set only when true, so a Model with both flags false leaves these properties
                    // unchanged.
                    ForceControlledAnalysis = Model.ProjectSettings.ForceControlledAnalysis;
                }

                if (Model.ProjectSettings.DisplacementControlledAnalysis)
                {
                    DisplacementControlledAnalysis = Model.ProjectSettings.DisplacementControlledAnalysis;
                }

                //Wind nodes
                bool isNodesValueWithoutCoordinatesAndMultiLoadPoint = Model.ProjectSettings.UseWindNodeNumber;
                // The three newer wind node flags; if any is true it is used as stored.
                bool isNodesValueCoordinatesWithoutNodesAndMultiLoadPoint =
                    Model.ProjectSettings.UseWindNodeCoordinates;
                bool isMultiLoadPointValueWithoutCoordinatesAndNodes =
                    Model.ProjectSettings.UseWindMultipleLoadPoints;
                //If any of these are TRUE, the user knows what is selected
                if (isNodesValueWithoutCoordinatesAndMultiLoadPoint ||
                    isNodesValueCoordinatesWithoutNodesAndMultiLoadPoint ||
                    isMultiLoadPointValueWithoutCoordinatesAndNodes)
                {
                    // Uses the stored wind node mode when at least one of the three is set.
                    SetWindNodeProperties(isNodesValueWithoutCoordinatesAndMultiLoadPoint,
                        isNodesValueCoordinatesWithoutNodesAndMultiLoadPoint,
                        isMultiLoadPointValueWithoutCoordinatesAndNodes);
                }
                else
                {
                    //If none of these are TRUE, old project, see if nodenumbers shall be used instead of xyz coordinates
                    bool useForceNodeNumberAndNotCoordinates =
                        Model.ProjectSettings.UseWindForceNodeNumberAndNotCoordinates;
                    // Older projects hold only the node number vs coordinates flag, so it picks
                    // between those two and multiple load points stay off.
                    SetWindNodeProperties(useForceNodeNumberAndNotCoordinates, !useForceNodeNumberAndNotCoordinates,
                        false);
                }

                // Applies the wind node mode again from the current property values.
                SetWindNodeProperties(IsWindNodeNrMode, IsWindNodeCoordMode, IsWindNodeMultipleLoadPoints);

                WindForceNode = Model.ProjectSettings.WindForceNode;
                WindForceNodeCoordinates = Model.ProjectSettings.WindForceNodeCoordinates;

                //Splice and annotations
                ShallRunSplice = Model.ProjectSettings.RunSplice;
                ProjectNameAnnotation = Model.ProjectSettings.ProjectNameAnnotation;
                ProjectPositionAnnotation = Model.ProjectSettings.ProjectPositionAnnotation;
                ProjectAdditionalAnnotation = Model.ProjectSettings.ProjectAdditionalAnnotation;

                // Only the file name part of the pile input path is kept for display.
                PileInputFile = Path.GetFileName(GetFileName(PileInputFileSuffix));

                // Sanitizes the combinations last, after the grid has been filled from them.
                RemoveIllegalCharacters(Model.WaveWindCombination);
            }
            catch (Exception e)
            {
                // Any failure in the copy leaves the properties partly updated and reports a
                // corrupt or wrong-format file in the status.
                Log.Error($"Exception in:{nameof(UpdateGuiPropertiesAsync)} => ", e);
                ActualStatus = "Problem reading xml-file " + ProjectFile + ". Corrupt or wrong format.";
            }
        }

        /// <summary>
        /// Sanitizes the eight string properties of each combination in place; a null array is a
        /// no-op.
        /// </summary>
        private static void RemoveIllegalCharacters(SesamWindExtensionSetUpWaveWindCombination[] waveWindCombinations)
        {
            if (waveWindCombinations == null)
            {
                return;
            }


            foreach (SesamWindExtensionSetUpWaveWindCombination combination in waveWindCombinations)
            {
                // The property name is passed with nameof so the string overload can look up which
                // rules apply to that property.
                combination.Name = RemoveIllegalCharacters(nameof(SesamWindExtensionSetUpWaveWindCombination.Name),
                    combination.Name);
                combination.ResultInputFile = RemoveIllegalCharacters(
                    nameof(SesamWindExtensionSetUpWaveWindCombination.ResultInputFile),
                    combination.ResultInputFile);
                combination.BladedInputFile = RemoveIllegalCharacters(
                    nameof(SesamWindExtensionSetUpWaveWindCombination.BladedInputFile),
                    combination.BladedInputFile);
                combination.WindInputFile = RemoveIllegalCharacters(
                    nameof(SesamWindExtensionSetUpWaveWindCombination.WindInputFile),
                    combination.WindInputFile);
                combination.InterfaceDisplacementFile = RemoveIllegalCharacters(
                    nameof(SesamWindExtensionSetUpWaveWindCombination.InterfaceDisplacementFile),
                    combination.InterfaceDisplacementFile);
                combination.SeismicAccelerationInputFile = RemoveIllegalCharacters(
                    nameof(SesamWindExtensionSetUpWaveWindCombination.SeismicAccelerationInputFile),
                    combination.SeismicAccelerationInputFile);
                combination.SeismicDisplacementInputFile = RemoveIllegalCharacters(
                    nameof(SesamWindExtensionSetUpWaveWindCombination.SeismicDisplacementInputFile),
                    combination.SeismicDisplacementInputFile);
                combination.SeaStateDescription = RemoveIllegalCharacters(
                    nameof(SesamWindExtensionSetUpWaveWindCombination.SeaStateDescription),
                    combination.SeaStateDescription);
            }
        }

        /// <summary>
        /// Cleans propertyValue with up to four rules, picked by whether propertyName is in each
        /// rule's set, in a fixed order: file name sanitizing, whitespace removal, forward slash to
        /// backslash, then the strict rule. Null or empty input comes back unchanged.
        /// </summary>
        public static string RemoveIllegalCharacters(string propertyName, string propertyValue)
        {
            if (string.IsNullOrEmpty(propertyValue))
            {
                return propertyValue;
            }

            // File name sanitizing runs first, so the later rules see its output.
            if (PropertiesToCheckForIllegalCharacters.Contains(propertyName))
            {
                propertyValue = SanitizeFileName(propertyValue);
            }

            if (PropertiesToCheckForWhitespace.Contains(propertyName))
            {
                // Removes every whitespace character, including inner spaces, e.g. "wave 1.bts"
                // becomes "wave1.bts".
                propertyValue = new string(propertyValue.Where(c => !char.IsWhiteSpace(c)).ToArray());
            }

            if (PropertiesToReplaceForwardSlashes.Contains(propertyName))
            {
                // Turns all forward slashes into backslashes, e.g. "run/a.out" becomes
                // "run\a.out".
                propertyValue = propertyValue.Replace("/", "\\");
            }

            // Strict rule: only letters, digits and : \ _ - . = and space may remain, the value
            // must begin with a letter or digit, and dots are removed.
            if (PropertiesToCheckForStrictRemovalOfIllegalCharacters.Contains(propertyName))
            {
                //check that all characters are valid
                if (!Regex.IsMatch(propertyValue, @"^[a-zA-Z0-9:\\_\-\.= ]+$"))
                {
                    // Runs only when some character falls outside the allowed pattern, and then
                    // removes each character of the strict list.
                    foreach (string illegalCharacter in StrictListOfIllegalCharacters)
                    {
                        Console.Write(illegalCharacter);
                        propertyValue = propertyValue.Replace(illegalCharacter, "");
                    }
                }

                //it's not allowed to use . in the beginning of a fatigue  LC
                if (!char.IsLetterOrDigit(propertyValue.FirstOrDefault()))
                {
                    // Example: ".wave 1" passes the pattern, but '.' is not a letter or digit, so
                    // it becomes "LC_.wave 1" and then "LC_wave 1" after dots are removed. A value
                    // emptied by the removal above gives '\0' here and becomes "LC_".
                    propertyValue = "LC_" + propertyValue;
                }

                //don't allow any other . is allowed
                propertyValue = propertyValue.Replace(".", "");
            }

            // Returns the value after all the rules that apply to this property have run.
            return propertyValue;
        }

        /// <summary>
        /// Set of one-character strings for char codes 0 through 254 that fail the allowed pattern;
        /// used by the strict removal rule.
        /// </summary>
        private static HashSet<string> StrictListOfIllegalCharacters
        {
            get
            {
                // Filled on the first read that finds the set empty, and reused after that.
                if (strictListOfIllegalCharacters?.Count <= 0)
                {
                    int totalNumberOfCharacters = 255; //extended ASCII
                    // The bound is exclusive, so codes 0 to 254 are checked.
                    for (int i = 0; i < totalNumberOfCharacters; i++)
                    {
                        string text = ((char)i).ToString();
                        //check that all characters are valid
                        if (!Regex.IsMatch(text, @"^[a-zA-Z0-9:\\_\-\.= ]+$"))
                        {
                            // Holds control characters and symbols such as # or /, but none of the
                            // letters, digits or : \ _ - . = and space.
                            strictListOfIllegalCharacters.Add(text);
                        }
                    }
                }

                return strictListOfIllegalCharacters;
            }
        }

        /// <summary>
        /// Marks a combination's input folder as invalid when it is not a valid coupled analysis
        /// input files folder; a null combination is ignored.
        /// </summary>
        public void ValidateInputFolder(string path,
            SesamWindExtensionSetUpWaveWindCombination waveWindCombination)
        {
            if (waveWindCombination == null)
            {
                return;
            }
            // Overwrites the flag each time, so a folder that has become valid clears it again.
            waveWindCombination.InvalidInputPath = !ValidCoupledAnalysisInputFilesFolder(path);
        }

        private void DeleteUnusedWaveWindFolders()
        {
            // Skipped when no Model, no combinations or no project folder is known.
            if (Model?.WaveWindCombination != null && ProjectFolderPath != null)
            {
                // Passes the current combinations so the helper can tell which wave/wind folders
                // under the project folder are still in use.
                FileUtils.DeleteUnusedWaveWindFolders(Model.WaveWindCombination, ProjectFolderPath);
            }
        }

        /// <summary>
        /// Writes the current state into the Model and saves it to projectFile. The steps run in a
        /// fixed order: grid to Model, version stamp, sanitizing, structure-type flags, serialize,
        /// seismic defaults, status, cleanup.
        /// </summary>
        private void UpdateModelAndSetupFile(string projectFile, bool isClosing = false)
        {
            // The guard avoids building the log text when debug logging is off.
            if (Log.IsDebugEnabled)
            {
                Log.Debug($"{MethodBase.GetCurrentMethod()?.Name} - file: {projectFile}");
            }

            //Wind-wave combination
            UpdateModelWithWaveWindCombinationPartFromGrid(isClosing);

            // Stamps the Model with the current version before it is written, so a later load can
            // tell which format it has.
            Model.Version = BackwardCompatibility.CurrentVersion.ToString();

            // Sanitizing runs after the grid has been copied into the Model, so edits made in the
            // grid are cleaned before they are written.
            RemoveIllegalCharacters(Model.WaveWindCombination);

            //Seismic
            bool seismicTypesHaveBeenInitialized = XmlFileContainsSeismicTypes(projectFile);

            //Make sure that wajac/merger/sestra only is run for regular wind models
            if (Model?.ProjectSettings?.StructureType == StructureType.Fixed)
            {
                //Don't do coupled analysis, in which case floating Wasim should also not be ran
                Model.ProjectSettings.CoupledAnalysisType = CoupledAnalysisType.Undefined;
                // For fixed structures the coupled analysis type is cleared and all four floating
                // Wasim steps are switched off.
                Model.General.ShallRunFloatingWasimSolve = false;
                Model.General.ShallRunFloatingWasimStru = false;
                Model.General.ShallRunFloatingWasimSnapshots = false;
                Model.General.ShallRunFloatingWasimSetup = false;
            }
            else
            {
                //If a fixed offshore structure, make sure that Wajac/Merger/Sestra E and F file and lece loads are not run.
                Model.ProjectSettings.WorkflowType = WorkflowType.IntegratedDirectResults;
                // For any other structure type, including a null ProjectSettings, the workflow is
                // set to integrated direct results and wave and interface loads are switched off.
                Model.General.ShallAddWaveLoads = false;
                Model.General.ShallAddInterfaceLoads = false;
            }

            (bool isSerializationSuccessful, string message) = SerializeSetupFile(projectFile, Model);

            // Presence was read from projectFile before serialization rewrote it; defaults set
            // here change the Model in memory, after the file above has already been written.
            if (!seismicTypesHaveBeenInitialized)
            {
                UpdatedSeismicPropertiesIfNecessary(false);
            }

            // Shows the serializer's message whether the save succeeded or failed.
            ActualStatus = message;

            // Unused folders are deleted only after a successful save, so a failed write does not
            // leave the file and folders out of step.
            if (isSerializationSuccessful)
            {
                // Removes wave/wind folders that no longer match a combination in the Model.
                DeleteUnusedWaveWindFolders();
            }

            //If .mod-file (Sesam model) of static analysis is changed after FLS results are calculated, there is a risk of a crash
            ClearFloatingFlsResults();
        }
        #endregion
    }
}
