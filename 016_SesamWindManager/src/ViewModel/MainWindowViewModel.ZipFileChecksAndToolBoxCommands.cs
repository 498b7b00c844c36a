/*
 * Sorts the input files of the selected wave/wind combinations into three lists: files to pack
 * into zip archives, files that are missing, and files with an unsuitable extension. It also names
 * the packed entries and archives, and hosts the main window's command handlers. Collection runs
 * GetListOfFilesToConvertToZip, then ListOfInputFilesAndValidExtensions, then
 * GetInputFileAndListOfValidExtensions for each selected combination, then
 * CheckIfThisFileShallBeConvertedToZip for each input. Every file check resolves names against
 * ProjectFolderPath, and the collection step raises progress-bar change notifications after each
 * input. Most commands pair an ICommand property with a Can predicate and an action method of
 * matching name. The commands that change the model or its wave/wind lists run under
 * modelUpdateLock.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using MELVENIX.Sesam.Insight.Integrator;
using MELVENIX.Sesam.Results.Floating;
using MELVENIX.Sesam.SifApi.Core;
using MELVENIX.Sesam.Wind.Bladed.BladedToSesamBackgroundWorkers;
using MELVENIX.Sesam.Wind.Bladed.Reader;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Converters.BHawCToWind;
using MELVENIX.Sesam.Wind.Helpers;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.Windows.File;
using MELVENIX.Sesam.Wind.InputCreator;
using Microsoft.Win32;
using Newtonsoft.Json;
using SesamWindManager;
using static SesamWindManager.Controls.InformationBox;
using SesamWindManager.Properties;
using SesamWindManager.Validation.Workspace;
using SesamWindManager.View;
using Application = System.Windows.Application;
using Clipboard = System.Windows.Clipboard;
using ContextMenu = System.Windows.Controls.ContextMenu;
using DataGrid = System.Windows.Controls.DataGrid;
using DataGridSelectionUnit = System.Windows.Controls.DataGridSelectionUnit;
using MenuItem = System.Windows.Controls.MenuItem;
using MessageBox = System.Windows.MessageBox;
using Visibility = System.Windows.Visibility;
using SesamWindModel;
using MELVENIX.Sesam.Wind.Logger;

// ReSharper disable FormatStringProblem

namespace SesamWindManager.ViewModel
{
    public partial class MainWindowViewModel

    {
        #region private methods related to fill in InterfaceLoadFile


        /// <summary>
        /// On the given file return the corresponding xxx.wind.yyy where xxx may be optional
        /// depending on the file type and file located inside the zip archive
        /// </summary>
        /// 
        /// <param name="file"></param>
        /// <param name="fileType"></param>
        /// <param name="getWholeZipArchiveName"></param>
        /// <returns></returns>
        internal static string GetFileNameInsideZipArchive(string file, FileType fileType, bool getWholeZipArchiveName = false)
        {
            try
            {

                if (file == null)
                {
                    return null;
                }

                // The name is built from the last extension only. For example, "loads.wind" with
                // InterfaceLoadsFile gives base "loads", extension "wind" and target "interface".
                string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(file);
                string fileExtension = Path.GetExtension(file).TrimStart('.');
                string extensionToUse = null;
                // Only the four listed file types set extensionToUse. For any other type it stays
                // null, the comparison below throws, and the catch returns null.
                switch (fileType)
                {
                    case FileType.InterfaceLoadsFile:
                        extensionToUse = ".interface".TrimStart('.');
                        break;
                    case FileType.InterfaceDisplacementFile:
                        extensionToUse = ".interfaceDisp".TrimStart('.');
                        break;
                    case FileType.SeismicAccelerationFile:
                        extensionToUse = ".quakeAcc".TrimStart('.');
                        break;
                    case FileType.SeismicDisplacementFile:
                        extensionToUse = ".quakeDisp".TrimStart('.');
                        break;
                }

                var extra = "";
                // The comparison ignores case, so "loads.INTERFACE" keeps no suffix and becomes
                // "loads.interface". A different extension is folded into the name, so
                // "loads.wind" becomes "loads_wind.interface".
                if (fileExtension.ToLowerInvariant() != extensionToUse.ToLowerInvariant())
                {
                    extra = "_" + fileExtension;
                }

                var file2Use = fileNameWithoutExtension + extra + "." + extensionToUse;

                if (getWholeZipArchiveName)
                {
                    // The archive name replaces the dot before the target extension with an
                    // underscore and adds ".zip". "loads.wind" gives "loads_wind_interface.zip",
                    // and "loads.interface" gives "loads_interface.zip".
                    file2Use = $"{fileNameWithoutExtension}{extra}_{extensionToUse}{".zip"}";
                }

                return file2Use;
            }
            catch (Exception e)
            {
                // Any failure yields null instead of an exception, so callers must handle a null
                // name.
                Log.Error($"Error in {nameof(GetFileNameInsideZipArchive)} File: {file ?? "null"} FileType: {fileType}. Exception: ", e);
                return null;
            }
        }


        /// <summary>
        /// On the current configuration go trough this and set up all zip files that should be done
        /// </summary>
        /// 
        /// <param name="fileType"></param>
        /// <param name="result"></param>
        /// <param name="badFiles"></param>
        /// <param name="nonExistingFiles"></param>
        internal void GetListOfFilesToConvertToZip(FileType fileType, ref ConcurrentBag<string> result, ref ConcurrentBag<string> badFiles, ref ConcurrentBag<string> nonExistingFiles)
        {
            // Only result is replaced with a fresh bag through ref. badFiles and nonExistingFiles
            // keep their contents, so entries from earlier calls stay unless the caller supplies
            // new bags. A null bag makes every input fail and be logged.
            result = new ConcurrentBag<string>();
            var filesAndExtensions = ListOfInputFilesAndValidExtensions(fileType);

            foreach (var (inputFile, validExtensions) in filesAndExtensions)
            {
                try
                {
                    CheckIfThisFileShallBeConvertedToZip(inputFile, validExtensions, result, badFiles, nonExistingFiles);
                    // The progress value is the number of files accepted so far. It is raised
                    // after each input so the bound progress bar follows the loop.
                    WaveWindTabProgressBarShallValue = result.Count;
                    OnPropertyChanged(() => WaveWindTabProgressBarShallValue);
                    OnPropertyChanged(() => WaveWindTabProgressBarVisibility);
                }
                catch (Exception e)
                {
                    // A failure on one input is logged and the loop continues with the next, so
                    // one bad entry does not stop the collection.
                    Log.Error($"Could not add {inputFile} to conversion list. Exception: ", e);
                }
            }
        }

        /// <summary>
        ///  Check all rules and add inputFile to the conversion list if it passes tests.
        /// </summary>
        /// <param name="inputFile">
        /// Input file to check
        /// </param>
        /// <param name="validExtensions">
        /// The extensions that inputFile might have and be valid
        /// </param>
        /// <param name="result">
        /// List of files to convert in the end
        /// </param>
        /// <param name="badFiles">
        /// List of files that did not pass tests and this is reported in the GUI for user as warnings
        /// </param>
        /// <param name="nonExistingFiles">
        /// The files that do not exists. This can happen if an InterfaceDisplacementFile is selected to be used in
        /// at least one of the W/W combinations. This information is reported in the GUI for user as information
        /// </param>
        internal void CheckIfThisFileShallBeConvertedToZip(string inputFile, List<string> validExtensions, ConcurrentBag<string> result, ConcurrentBag<string> badFiles, ConcurrentBag<string> nonExistingFiles)
        {
            // The order of checks decides the outcome. Zip names are handled first and never reach
            // the missing or bad lists. For "loads.zip", each valid extension is tried instead,
            // for example "loads.wind".
            if (ExtensionIsZip(inputFile))
            {
                AddFilesToResultsListThatHaveTheSameNameButWithAnotherAndValidExtension(inputFile, validExtensions, result);
                return;
            }

            // A missing file is recorded in nonExistingFiles only once, even when several
            // combinations reference it.
            if (FileDoesNotExistAndIsNotAddedToListYet(inputFile, nonExistingFiles))
            {
                nonExistingFiles.Add(inputFile);
                return;
            }

            // An existing file with a valid extension is queued for packing once. Repeats from
            // other combinations are filtered by the Contains check.
            if (FileExistsAndHasValidExtensionAndIsNotInResultsList(inputFile, validExtensions, result))
            {
                result.Add(inputFile);
                return;
            }

            // Anything else is reported once as a bad file. Contains on a ConcurrentBag is the
            // LINQ extension, a linear scan over the bag's contents.
            if (badFiles.Contains(inputFile))
            {
                return;
            }

            badFiles.Add(inputFile);
        }

        private bool FileDoesNotExistAndIsNotAddedToListYet(string inputFile, ConcurrentBag<string> nonExistingFiles)
        {
            // Existence is checked after combining with ProjectFolderPath. Path.Combine returns
            // the second argument unchanged when it is already rooted, so absolute names work too.
            return FileDoesNotExist(inputFile) && !nonExistingFiles.Contains(inputFile);
        }


        private bool FileExistsAndHasValidExtensionAndIsNotInResultsList(string inputFile, IEnumerable<string> validExtensions,
            ConcurrentBag<string> result)
        {
            // Is this file already in the convert list or is it a duplicate entry (we cannot have both .wind.zip and .windBLA.zip as these will become the same file)
            return
                FileExistsAndHasValidExtension(inputFile, validExtensions) &&
                // Not in list yet
                !result.Contains(inputFile);
        }

        /// <summary>
        /// Add files to results that have the same name but different extension, possibly this was encoded to include extension2
        /// </summary>
        /// <param name="inputFile"></param>
        /// <param name="validExtensions"></param>
        /// <param name="result"></param>
        private void AddFilesToResultsListThatHaveTheSameNameButWithAnotherAndValidExtension(string inputFile, List<string> validExtensions, ConcurrentBag<string> result)
        {
            foreach (var ext in validExtensions)
            {
                string newInputFile = Path.ChangeExtension(inputFile, ext);
                // Path.ChangeExtension replaces only the last extension and adds the dot when
                // missing, so "loads.zip" with "wind" or ".wind" gives "loads.wind". The unpacked
                // name, not the zip name, is what goes into result.
                if (File.Exists(Path.Combine(ProjectFolderPath, newInputFile)) && !result.Contains(newInputFile))
                {
                    result.Add(newInputFile);
                }
            }
        }


        private bool FileExistsAndHasValidExtension(string inputFile, IEnumerable<string> validExtensions)
        {
            // Path.GetExtension returns only the last segment with its dot, so "a.wind.txt" is
            // compared as ".txt". The comparison ignores case. Entries in validExtensions must
            // carry the leading dot to match.
            return File.Exists(Path.Combine(ProjectFolderPath, inputFile)) && validExtensions.Any(ext => ext.ToLowerInvariant() == Path.GetExtension(inputFile).ToLowerInvariant());
        }


        private bool FileDoesNotExist(string inputFile)
        {
            return !File.Exists(Path.Combine(ProjectFolderPath, inputFile));
        }

        private static bool ExtensionIsZip(string inputFile)
        {
            // Only the final extension counts, so "loads.wind.zip" is treated as a zip and
            // "loads.zip.wind" is not.
            return Path.GetExtension(inputFile).ToLowerInvariant() == ".zip";
        }

        /// <summary>
        /// Create a list of files to check for zip conversion
        /// </summary>
        /// <returns>A list of inputfiles and the corresponding bunch of extensions that are ok as extensions (this spoecially concerns the wind data file and may include extension2 convention)</returns>
        private List<(string inputFile, List<string> validExtensions)> ListOfInputFilesAndValidExtensions(FileType fileType)
        {
            var result = new List<(string inputFile, List<string> validExtensions)>();
            // Only combinations marked Selected contribute, in list order. The same file used by
            // several combinations appears once per combination here and is deduplicated later by
            // the Contains checks.
            var combinations = WaveWindCombinations.Where(x => x.Selected);
            foreach (var combination in combinations)
            {
                var (file, extensions) = GetInputFileAndListOfValidExtensions(fileType, combination);
                // Combinations that have no file of this type are skipped, so they never show up
                // as missing or bad.
                if (!string.IsNullOrEmpty(file))
                {
                    result.Add((file, extensions));
                }
            }

            return result;
        }


        internal static (string file, List<string> extensions) GetInputFileAndListOfValidExtensions(FileType fileType,
            SesamWindExtensionSetUpWaveWindCombination combination)
        {
            string inputFile = null;
            var extensions = new List<string>();
            // A null combination yields a null file through the ?. operator. A file type outside
            // the four cases yields a null file and an empty list. The caller drops both cases.
            switch (fileType)
            {
                case FileType.InterfaceLoadsFile:
                    inputFile = combination?.WindInputFile;
                    extensions = CommonConstants.UnpackedInterfaceLoadFileExtensions;
                    break;
                case FileType.InterfaceDisplacementFile:
                    inputFile = combination?.InterfaceDisplacementFile;
                    extensions = CommonConstants.UnpackedInterfaceDisplacementFileExtensions;
                    break;
                case FileType.SeismicAccelerationFile:
                    inputFile = combination?.SeismicAccelerationInputFile;
                    extensions = CommonConstants.UnpackedSeismicAccelerationFileExtensions;
                    break;
                case FileType.SeismicDisplacementFile:
                    inputFile = combination?.SeismicDisplacementInputFile;
                    extensions = CommonConstants.UnpackedSeismicDisplacementFileExtensions;
                    break;
            }


            return (file: inputFile, extensions: extensions);

        }

        internal void SetThisFileAsWindFileForTheSelectedWaveWindCombination(string fullPath)
        {
            try
            {
                // SaveReplaceFile returns true to mean stop. Otherwise it has already copied the
                // chosen file into the project folder, replacing any file of that name, and stored
                // the source folder as the last used wind folder.
                if (SaveReplaceFile(fullPath, out var fileName))
                {
                    return;
                }

                if (SelectedWaveWindCombination == null)
                {
                    return;
                }

                // Only the bare file name is stored, so the zip checks above resolve it against
                // ProjectFolderPath, where the copy was placed.
                SelectedWaveWindCombination.WindInputFile = fileName;
            }
            catch (Exception e)
            {
                Log.Error("Exception in SetThisFileAsInterfaceDisplacementFileForTheSelectedWaveWindCombination Exception: ", e);
            }
        }

        private bool SaveReplaceFile(string fullPath, out string fileName)
        {
            fileName = Path.GetFileName(fullPath);
            // Path.GetFileName returns null only for a null path. That is the single case reported
            // as stop.
            if (fileName == null) return true;
            var targetPath = Path.Combine(ProjectFolderPath, fileName);

            Settings.Default.LastUsedWindFileFolder = Path.GetDirectoryName(fullPath);
            WindowsFileUtils.ReplaceTargetFileWithSourceFile(fullPath, targetPath, Settings.Default.WindowScaleFactor);
            return false;
        }
        #endregion

        #region Commands

        #region Document Parameters Commands

        public ICommand SelectWithInterfaceDisplacementFileCommand { get; private set; }



        internal bool CanSelectWithInterfaceDisplacementFile()
        {
            // Requires loaded project settings, displacement-controlled analysis and a fixed
            // structure. The Without variant reuses this predicate, so both commands are enabled
            // together.
            return Model?.ProjectSettings != null && Model.ProjectSettings.DisplacementControlledAnalysis && Model.ProjectSettings.StructureType == StructureType.Fixed;
        }
        private void SelectWithInterfaceDisplacementFile()
        {
            // The flag is the only difference from SelectWithoutInterfaceDisplacementFile. The
            // same pattern holds for the two load-file commands below.
            SelectAllWaveWindCombinationsWithInterfaceDisplacementFile(true);
        }


        public ICommand SelectWithInterfaceLoadFileCommand { get; private set; }



        internal bool CanSelectWithInterfaceLoadFile()
        {
            // Same shape as the displacement predicate, but it requires force-controlled analysis.
            // The Without variant shares it.
            return Model?.ProjectSettings != null && Model.ProjectSettings.ForceControlledAnalysis && Model.ProjectSettings.StructureType == StructureType.Fixed;
        }

        private void SelectWithInterfaceLoadFile()
        {
            SelectAllWaveWindCombinationsWithWindFile(true);
        }
        public ICommand SelectWithoutInterfaceDisplacementFileCommand { get; private set; }



        internal bool CanSelectWithoutInterfaceDisplacementFile()
        {
            return CanSelectWithInterfaceDisplacementFile();
        }

        private void SelectWithoutInterfaceDisplacementFile()
        {
            SelectAllWaveWindCombinationsWithInterfaceDisplacementFile(false);
        }

        public ICommand SelectWithoutInterfaceLoadFileCommand { get; private set; }



        internal bool CanSelectWithoutInterfaceLoadFile()
        {
            return CanSelectWithInterfaceLoadFile();
        }

        private void SelectWithoutInterfaceLoadFile()
        {
            SelectAllWaveWindCombinationsWithWindFile(false);
        }

        public ICommand SelectWorkspaceTypeCommand { get; private set; }

        internal static bool CanSelectWorkspaceType()
        {
            return true;
        }

        private void SelectWorkspaceType()
        {
            // The whole sequence holds modelUpdateLock, including the modal dialog. Other code
            // waiting on the lock blocks until the dialog closes and the follow-up checks finish.
            lock (modelUpdateLock)
            {
                var viewModel = new WorkspaceTypeViewModel(Model.ProjectSettings);
                var view = new WorkspaceTypeWindow(viewModel);
                viewModel.ApplyProjectSettings();
                if (view.ShowDialog() == true)
                {
                    // Notification settings are refreshed only when the dialog returns true. The
                    // column, warning-bar, application and Wajac updates below run whatever the
                    // dialog result.
                    RefreshNotificationWorkflowSettings();
                }
                UpdateWindDirAndYawErrorColumns(YawErrorAndWindDirAreForAnnotationOnly(Model.ProjectSettings));
                HideTopWarningMessageBar();
                VerifySesamApplicationsInAvmBasedOnStructureType();

                // The Wajac check runs last, after the structure-type checks, using the current
                // DOS mode, project folder, count of additional sea-state files and model.
                FixedCheckAndUpdateInputFiles.CheckUpdateWajacForFixedOwt(IsDosMode, ProjectFolderPath, NumberOfAdditionalSeaStateFiles, Model);
            }
        }

        private void ResetWaveWindCombinationsExecutionStatusCaches(SesamWindExtensionSetUpWaveWindCombination wwc)
        {
            // Returns the combination to the not-yet-run state: AnalysisState.None, zero progress
            // and an empty job status.
            wwc.AnalysisState = AnalysisState.None;
            wwc.Progress = 0;
            wwc.JobStatus = string.Empty;
        }

        #endregion

        #region Sesam To Bladed Commands

        public ICommand SesamToBladedCommand { get; private set; }

        internal bool CanSesamToBladed()
        {
            // Enabled only when a project folder is set and exists on disk, because the conversion
            // window is opened on that folder.
            return ProjectFolderPath != null && Directory.Exists(ProjectFolderPath);
        }

        private void SesamToBladed()
        {
            try
            {
                if (Log.IsDebugEnabled) Log.Debug(MethodBase.GetCurrentMethod());
                // The window is modal. Any exception from creating or showing it is logged and not
                // rethrown, so the command never fails the caller.
                var convertSesamToBladedWindow = new ConvertSesamToBladedWindow(ProjectFolderPath, TelemetryProxy) { ShowActivated = true };
                convertSesamToBladedWindow.ShowDialog();
            }
            catch (Exception e)
            {
                Log.Error("Exception in: SesamToBladed => ", e);
            }
        }

        #endregion

        #region Tool Box Commands

        public ICommand SetDefaultWorkspaceFolderCommand { get; private set; }



        internal static bool CanSetDefaultWorkspaceFolder()
        {
            return true;
        }

        private void SetDefaultWorkspaceFolder()
        {
            using System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            folderBrowserDialog.Description = "Select Default Workspace Folder";
            folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;

            // The using declaration disposes the dialog on every return path. Cancelling leaves
            // the stored project root untouched.
            if (folderBrowserDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            // A path with spaces is rejected unless it passes as a floating workspace. The status
            // bar then reports that the default was not changed.
            if (XmlFile.PathHasSpacesAndIsNotFloatingWorkspace(folderBrowserDialog.SelectedPath))
            {
                ActualStatus = "Default workspace folder not changed. No spaces allowed in fixed workspace: " + folderBrowserDialog.SelectedPath;
                return;
            }

            Settings.Default.ProjectRoot = folderBrowserDialog.SelectedPath;
            // Save persists the new root, so it is still in effect after a restart.
            Settings.Default.Save();
            ActualStatus = "Default workspace folder set to: " + Settings.Default.ProjectRoot;
        }

        public ICommand SetWaveWindDataGridSelectionModeToCellCommand { get; private set; }



        internal bool CanSetWaveWindDataGridSelectionModeToCell()
        {
            // This predicate and its Row counterpart are exact opposites, so exactly one of the
            // two selection-mode commands is enabled at a time.
            return WaveWindDataGridSelectionUnitIsRow;
        }

        private void SetWaveWindDataGridSelectionModeToCell()
        {
            // CellOrRowHeader lets the user select single cells while a click on the row header
            // still selects the whole row.
            WaveWindDataGridSelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        public ICommand SetWaveWindDataGridSelectionModeToRowCommand { get; private set; }



        internal bool CanSetWaveWindDataGridSelectionModeToRow()
        {
            return !WaveWindDataGridSelectionUnitIsRow;
        }

        private void SetWaveWindDataGridSelectionModeToRow()
        {
            WaveWindDataGridSelectionUnit = DataGridSelectionUnit.FullRow;
        }

        #endregion

        #region Help Box Commands

        public ICommand ShowAboutWindowCommand { get; private set; }

        public static bool CanShowAboutWindow()
        {
            return true;
        }

        private void ShowAboutWindow()
        {
            try
            {
                var aboutWindow = new About();
                if (aboutWindow.ShowDialog() == true)
                {
                    if (DeveloperModeEnabled == Visibility.Collapsed)
                    {
                        // Each time the About dialog returns true, developer mode flips between
                        // visible and collapsed. A false or null result leaves it as it is.
                        DeveloperModeEnabled = Visibility.Visible;
                        ActualStatus = "Developer mode enabled.";
                    }
                    else
                    {
                        DeveloperModeEnabled = Visibility.Collapsed;
                        ActualStatus = "Developer mode disabled.";
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error("Exception in " + MethodBase.GetCurrentMethod()?.Name + ": ", e);
            }
        }

        public ICommand ShowDetailedDamageWindowCommand { get; private set; }

        public bool CanShowDetailedDamageWindow()
        {
            // Enabled only while a damage result row is selected, because the window is built from
            // that row.
            return SelectedResultRow != null;
        }

        public void ShowDetailedDamageWindow()
        {
            try
            {
                // ToList passes a snapshot of the selected combinations, so later selection
                // changes do not alter the open window's list.
                var detailedDamageInfoWindow = new DetailedDamageInfoWindow(
                    Model, SelectedResultRow,
                    SelectedWaveWindCombinations.ToList(),
                    ProjectFolderPath,
                    ShallShowGuidInReports,
                    LogSaveReportTelemetry
                    );
                // FLS result columns are added before ShowDialog because ShowDialog blocks until
                // the window closes.
                detailedDamageInfoWindow.AddFlsResultColumns();
                detailedDamageInfoWindow.ShowDialog();
            }
            catch (Exception e)
            {
                Log.Error("Exception in " + MethodBase.GetCurrentMethod()?.Name + ": ", e);
            }
        }

        public ICommand ShowDetailedFloatingFlsDamageResultsCommand { get; private set; }



        internal bool CanShowDetailedFloatingFlsDamageResults()
        {
            return SelectedFloatingFlsResult != null;
        }

        public void ShowDetailedFloatingFlsDamageResults()
        {
            try
            {
                // Detailed results are prepared from the internal floating FLS results for the
                // selected checkpoint, with its plate side name mapped to a checkpoint side, and
                // for the dominating damage type. The same report type goes to the preparation and
                // the window. Saving a report calls LogSaveReportTelemetry.
                var detailedFloatingDamageReportWindow = new DetailedFloatingDamageReportWindow(DetailedFloatingResultsProvider.PrepareDetailedResults(FloatingFlsResultsInternal, FloatingFlsDamageReportType, SelectedFloatingFlsResult.CheckpointId,
                                                                                                                                                         CheckpointSideHelper.GetFatigueCheckPointSideFromName(SelectedFloatingFlsResult.PlateSide),
                                                                                                                                                         SelectedFloatingFlsResult.DominatingDamageType),
                                                                                                projectFolderPath: ProjectFolderPath,
                                                                                                floatingFlsReportType: FloatingFlsDamageReportType, onReportSaved: LogSaveReportTelemetry);
                detailedFloatingDamageReportWindow.ShowDialog();
            }

            catch (Exception e)
            {
                Log.Error("Exception in " + MethodBase.GetCurrentMethod()?.Name + ": ", e);
            }
        }


        public ICommand ShowDetailedUlsMemberWindowCommand { get; private set; }



        internal bool CanShowDetailedUlsMemberWindow()
        {
            return (SelectedUlsMemberResultRow != null);
        }

        public void ShowDetailedUlsMemberWindow()
        {
            try
            {
                try
                {
                    // Same window type as the damage window, but built from the ULS member row. No
                    // FLS columns are added.
                    var detailedDamageInfoWindow = new DetailedDamageInfoWindow(
                        Model, SelectedUlsMemberResultRow,
                        SelectedWaveWindCombinations.ToList(),
                        ProjectFolderPath,
                        ShallShowGuidInReports,
                        LogSaveReportTelemetry);
                    detailedDamageInfoWindow.ShowDialog();
                }
                catch (Exception e)
                {
                    Log.Error("Exception in " + MethodBase.GetCurrentMethod()?.Name + ": ", e);
                }
            }
            catch (Exception e)
            {
                Log.Error("Exception in " + MethodBase.GetCurrentMethod()?.Name + ": ", e);
            }
        }

        public ICommand ShowDetailedUlsPunchWindowCommand { get; private set; }

        internal bool CanShowDetailedUlsPunchWindow()
        {
            return (SelectedUlsPunchResultRow != null);
        }

        public void ShowDetailedUlsPunchWindow()
        {
            try
            {
                try
                {
                    // Built from the ULS punch row in the same way as the member window, without
                    // FLS columns.
                    var detailedDamageInfoWindow = new DetailedDamageInfoWindow(
                        Model, SelectedUlsPunchResultRow,
                        SelectedWaveWindCombinations.ToList(),
                        ProjectFolderPath,
                        ShallShowGuidInReports,
                        LogSaveReportTelemetry);
                    detailedDamageInfoWindow.ShowDialog();
                }
                catch (Exception e)
                {
                    Log.Error("Exception in " + MethodBase.GetCurrentMethod()?.Name + ": ", e);
                }
            }
            catch (Exception e)
            {
                Log.Error("Exception in " + MethodBase.GetCurrentMethod()?.Name + ": ", e);
            }
        }


        public ICommand ShowUserManualCommand { get; set; }



        internal bool CanShowUserManual()
        {
            if (Log.IsDebugEnabled) Log.Debug($"{nameof(CanShowUserManual)} - {nameof(GetPathToHelpFiles)} is {GetPathToHelpFiles(UserManualFile)}");

            // The == binds tighter than ??, so the first call tests the file and caches the result
            // in manualExists. Later calls return the cached value. A manual that appears after
            // the first check is not seen until manualExists is cleared.
            return manualExists ?? (manualExists = File.Exists(GetPathToHelpFiles(UserManualFile))) == true;
        }

        private static string GetPathToHelpFiles(string relativePathToPdfFromInstallationDirectory)
        {
            if (Log.IsDebugEnabled) Log.Debug("GetPathToHelpFiles Find this file: '" + relativePathToPdfFromInstallationDirectory + "'");
            // A missing help file is only logged. The path is still returned, so the caller's
            // File.Exists or Process.Start decides what happens.
            var path = Path.Combine(GetInstallationDirectory(), relativePathToPdfFromInstallationDirectory);

            if (!File.Exists(path))
            {
                Log.Error("Could not find help file: " + path);
            }

            return Path.Combine(GetInstallationDirectory(), relativePathToPdfFromInstallationDirectory);
        }

        /// <summary>
        /// Returns the application path that points out the production model. This is 2 levels up from where the application is running from (below "app")
        /// </summary>
        internal static string GetInstallationDirectory()
        {
            try
            {
                // BaseDirectory normally ends with a separator. For "C:\Inst\app\", the first
                // GetParent yields "C:\Inst\app" and the second yields "C:\Inst".
                return Directory.GetParent(Directory.GetParent(AppDomain.CurrentDomain.BaseDirectory).ToString()).ToString();
            }
            catch (Exception e)
            {
                Log.Error("Exception in " + MethodBase.GetCurrentMethod()?.Name + ": ", e);
                // On failure the empty string makes Path.Combine return the relative help path
                // alone, so it resolves against the current working directory.
                return string.Empty;
            }
        }


        private void ShowUserManual()
        {
            try
            {
                // UseShellExecute true lets the operating system open the PDF with its associated
                // viewer. Without an association, Win32Exception is caught and shown as a status.
                Process.Start(new ProcessStartInfo()
                {
                    FileName = GetPathToHelpFiles(UserManualFile),
                    UseShellExecute = true
                });
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // This exception has no application associated 
                // with opening the PDF file..  
                ActualStatus = "No application is associated with PDF.";
            }
            catch (Exception e)
            {
                Log.Error("Exception in " + MethodBase.GetCurrentMethod()?.Name + ": ", e);
            }
        }

        public ICommand UndoDeleteWaveWindCombinationsCommand { get; private set; }

        internal bool CanUndoDeleteWaveWindCombinations()
        {
            // Read under the same lock that undo and the other model commands hold, so the button
            // state does not race a list change.
            lock (modelUpdateLock)
            {
                return DeletedWaveWindCombinations.Any();
            }
        }

        internal void UndoDeleteWaveWindCombinations()
        {
            lock (modelUpdateLock)
            {
                try
                {
                    int recoveredWaveWindCombinations = 0;

                    //Move back the directories from .deleted
                    foreach (SesamWindExtensionSetUpWaveWindCombination deletedWaveWindCombination in DeletedWaveWindCombinations)
                    {
                        try
                        {
                            // The deleted folder path is derived from the combination's default
                            // folder. When it is absent nothing is moved, but the combination
                            // still counts as recovered. Only an exception skips the count.
                            var waveWindCombinationPath = FileUtils.GenerateDefaultPathForWaveWindCombination(ProjectFolderPath, deletedWaveWindCombination);
                            var deletedPath = FindFolder.GetDeletedDirectoryPath(waveWindCombinationPath);
                            if (Directory.Exists(deletedPath))
                            {
                                Directory.Move(deletedPath, waveWindCombinationPath);
                            }
                            recoveredWaveWindCombinations++;
                        }
                        catch (Exception e)
                        {
                            // A failure for one combination is logged at debug level only, and the
                            // remaining combinations are still moved back.
                            if (Log.IsDebugEnabled)
                            {
                                Log.Debug(e);
                            }
                        }
                    }

                    // Now re-add them to the active list of waves/wind combos
                    var addingFinished = false;
                    // AddWaveWindToTheEndOfList returns a task. The list is cleared only in its
                    // continuation, so it is not emptied while it is still being added.
                    AddWaveWindToTheEndOfList(DeletedWaveWindCombinations, true).ContinueWith(t =>
                    {
                        DeletedWaveWindCombinations.Clear();
                        FilterAnalysisState.UpdateFilterDisplayInformation(false);
                        if (Application.Current != null)
                        {
                            // The continuation may run off the UI thread, so the status is set
                            // through the dispatcher at background priority when a WPF application
                            // exists. Without one it is set directly.
                            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                            {
                                ActualStatus = $"Recovered {recoveredWaveWindCombinations} wave/wind combinations.";
                            }));
                        }
                        else
                        {
                            ActualStatus = $"Recovered {recoveredWaveWindCombinations} wave/wind combinations.";
                        }

                        addingFinished = true;
                    });
                    // In DOS mode the method blocks here, checking the flag every 100 ms, until
                    // the continuation has finished. The wait happens while modelUpdateLock is
                    // still held. In GUI mode the method returns at once.
                    if (IsDosMode)
                    {
                        while (!addingFinished)
                        {
                            Thread.Sleep(TimeSpan.FromMilliseconds(100));
                        }
                    }

                }
                catch (Exception e)
                {
                    Log.Error("Exception in: UndoDeleteWaveWindCombinations => ", e);
                }
            }
        }


        public ICommand UpdatePileSoilGuiTextAndColorCommand { get; private set; }



        internal static bool CanUpdatePileSoilGuiTextAndColor()
        {
            return true;
        }

        internal void UpdatePileSoilGuiTextAndColor()
        {
            // The first matching branch wins. With ShallRunSplice true and a framework that is too
            // old, the version error is shown whether or not the splice input files exist.
            if (!ShallRunSplice)
            {
                PileSoilBoxColorScheme = ColorSchemeDefinition.Information;
                PileSoilStatusText = "Pile/Soil Information";
                PileSoilStatusLongText = string.Empty;
            }
            else if (CanRunSplice() && FrameworkVersionOkForPileSoil())
            {
                PileSoilBoxColorScheme = ColorSchemeDefinition.Information;
                PileSoilStatusText = "All Pile/Soil Files In Place";
                PileSoilStatusLongText = string.Empty;
            }
            else if (!FrameworkVersionOkForPileSoil())
            {
                PileSoilBoxColorScheme = ColorSchemeDefinition.Error;
                var foundFrameworkVersion = MELVENIX.Sesam.Wind.Helpers.AVM.InstalledVersions.FrameworkVersionNumber();
                PileSoilStatusText = "Wrong Framework version";
                // The version numbers appear only in these message texts. The actual test is
                // FrameworkVersionOkForPileSoil.
                PileSoilStatusLongText = "Framework version in Application Version Manager is too old to run Pile/Soil! (Found version '" + foundFrameworkVersion + "'. Need version '3.6.6' or higher.)";
                ActualStatus = "Found Framework version '" + foundFrameworkVersion + "' in Application Version Manager.";
                // Both messages go to ActualStatus in turn, and the requirement message is the one
                // left in place.
                ActualStatus = "Pile/Soil analysis requires Framework version '3.6.6' or higher.";
            }
            else if (!CanRunSplice() && ShallRunSplice)
            {
                // Reached only when splice is wanted and the framework version passes, but
                // CanRunSplice fails.
                PileSoilBoxColorScheme = ColorSchemeDefinition.Error;
                PileSoilStatusText = "Files missing";
                PileSoilStatusLongText = "Please check for missing gensod.inp and splice.inp";
            }
        }

        public ICommand UpdateRampUpTimeGuiTextAndColorCommand { get; private set; }



        internal static bool CanUpdateRampUpTimeGuiTextAndColor()
        {
            return true;
        }

        private void UpdateRampUpTimeGuiTextAndColor()
        {
            // Checks run in order: disabled, negative, then longer than the simulation. With
            // SeastateSimlength 600, a ramp-up of -5 or 700 shows an error, while 600 passes
            // because equality is allowed.
            if (!IncludeRampUpTime)
            {
                RampUpTimeStatusBackgroundColor = MELVENIX.Sesam.Wind.Helpers.Windows.OneDesign.Colors.StatusBackgroundColor;
                RampUpTimeStatusText = string.Empty;
                RampUpTimeStatusLongText = string.Empty;
            }
            else if (RampUpTime < 0)
            {
                RampUpTimeStatusBackgroundColor = MELVENIX.Sesam.Wind.Helpers.Windows.OneDesign.Colors.AlertErrorColor;
                RampUpTimeStatusText = "Error in Ramp-up Time";
                RampUpTimeStatusLongText = "Ramp-up Time should be non-negative";
            }
            else if (RampUpTime > SeastateSimlength)
            {
                RampUpTimeStatusBackgroundColor = MELVENIX.Sesam.Wind.Helpers.Windows.OneDesign.Colors.AlertErrorColor;
                RampUpTimeStatusText = "Error in Ramp-up Time";
                RampUpTimeStatusLongText = "Ramp-up Time should be shorter or equal to Simulation Length";
            }
            else
            {
                RampUpTimeStatusBackgroundColor = MELVENIX.Sesam.Wind.Helpers.Windows.OneDesign.Colors.StatusBackgroundColor;
                RampUpTimeStatusText = string.Empty;
                RampUpTimeStatusLongText = string.Empty;
            }
        }

        public ICommand UseDefaultFrameworkJnlFileCommand { get; set; }

        internal static bool CanUseDefaultFrameworkJnlFile(FrameworkFileInfo fileInfo)
        {
            return true;
        }

        internal void UseDefaultFrameworkJnlFile(FrameworkFileInfo fileInfo)
        {
            // Both JNL commands share UseDefaultJnlFile. They differ only in default file name,
            // display label, template copier and the file list refreshed afterwards.
            UseDefaultJnlFile(fileInfo, "Framework_const.jnl", "Framework", FrameworkInputFile.CopyTemplateFrameworkJnlToFolder, UpdateFrameworkFilesList);
        }

        public ICommand UseDefaultSesamCoreJnlFileCommand { get; set; }

        internal static bool CanUseDefaultSesamCoreJnlFile(FrameworkFileInfo fileInfo)
        {
            return true;
        }

        internal void UseDefaultSesamCoreJnlFile(FrameworkFileInfo fileInfo)
        {
            UseDefaultJnlFile(fileInfo, "SesamCore_const.jnl", "Sesam Core", FrameworkInputFile.CopyTemplateSesamCoreJnlToFolder, UpdateSesamCoreFilesList);
        }

        private void UseDefaultJnlFile(FrameworkFileInfo fileInfo, string defaultFileName, string applicationName,
            Action<string, string> copyTemplate, Action updateFilesList)
        {
            // Without a project folder there is nowhere to write, so the command does nothing.
            if (ProjectFolderPath == null)
                return;

            // With no file selected, the default name is used, so the template lands under
            // "Framework_const.jnl" or "SesamCore_const.jnl".
            var fileName = fileInfo != null ? fileInfo.Name : defaultFileName;
            var filePath = Path.Combine(ProjectFolderPath, fileName);

            // The user is asked before replacing. Declining leaves the existing file untouched.
            if (!ShallExistingFileBeReplaced(filePath))
                return;

            try
            {
                // The old file is deleted first, then the template is copied under the same name,
                // then the list is refreshed so the new file shows.
                FileUtils.DeleteFileIfExists(filePath);
                copyTemplate(ProjectFolderPath, fileName);

                ActualStatus = applicationName + " input file " + fileName + " set to default.";
                updateFilesList();
            }
            catch (Exception e)
            {
                // Log.Debug returns the formatted exception text, which is reused for the error
                // log and the status bar.
                var errorMessage = Log.Debug(e);
                Log.Error("Exception in " + MethodBase.GetCurrentMethod()?.Name + ": " + errorMessage);
                ActualStatus = errorMessage;
            }
        }

        public ICommand UseDefaultSestraDynamicFileCommand { get; private set; }

        internal bool CanUseDefaultSestraDynamicFile()
        {
            return true;
        }

        private void UseDefaultSestraDynamicFile()
        {
            // The SESTRA dynamic time-integration input is replaced through the shared SESTRA
            // template helper, using this fixed file name.
            AskAndReplaceSestraFileWithLocalTemplate("SESTRA_DYNAMICTIMEINTEGRATION.INP");
        }

        public ICommand UseDefaultSestraDynamicModalFileCommand { get; private set; }

        /// <summary>
        /// Always enabled; there is no precondition on the project state.
        /// </summary>
        internal bool CanUseDefaultSestraDynamicModalFile()
        {
            return true;
        }
        #endregion
        #endregion
    }
}
