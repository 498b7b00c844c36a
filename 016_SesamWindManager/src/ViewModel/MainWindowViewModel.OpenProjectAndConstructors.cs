/*
 * Opens a workspace folder and model file into the main window's view model, falls back to a
 * backup copy or to the previously opened workspace when reading fails, and sets up the
 * constructors and fields used by the rest of the partial class. OpenProjectAsync checks the
 * workspace version and then resolves the folder and file. It calls
 * ReadModelAndUpdateGuiPropertiesAsync, which deserializes the model, fixes up structure-type
 * settings, refreshes the GUI and updates the recent-projects list. After that come the
 * per-structure-type input file lists, and the file monitors that refresh load cases when files in
 * the project folder change. Batch mode (IsDosMode) skips dialogs, backup restore and file
 * monitoring throughout.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.DamageResults.Floating;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.Model;
using MELVENIX.Sesam.Wind.Helpers.Windows.Collection;
using MELVENIX.Sesam.Wind.Helpers.Windows.File;
using MELVENIX.Sesam.Wind.Helpers.Windows.MessageWindow;
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.Logger;
using MELVENIX.Sesam.Wind.StructureCompute;
using MELVENIX.Sesam.Wind.Workflow;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel.Contexts;
using SesamWindManager.Models;
using SesamWindManager.Providers;
using SesamWindManager.Telemetry;
using SesamWindManager.Validation;
using SesamWindManager.Validation.Workspace;
using SesamWindManager.View;
using SesamWindModel;
using static System.IO.Path;
using static System.Environment;
using File = System.IO.File;
using Workspace = MELVENIX.Sesam.Wind.Common.Workspace;
using FileUtils = MELVENIX.Sesam.Wind.Helpers.File.FileUtils;
using Cursor = System.Windows.Forms.Cursor;
using Cursors = System.Windows.Forms.Cursors;
using MELVENIX.Sesam.Wind.Helpers.XmlUtilities;

namespace SesamWindManager.ViewModel
{
    public partial class MainWindowViewModel : ScalableBaseViewModel
    {
        #region Methods

        /// <summary>
        /// Opens the workspace given by folder and file name. nowOpenedProjectFile is the workspace
        /// to fall back to when the new one cannot be read; null or empty means the window is
        /// cleared instead. Errors thrown while resolving paths, checking the version or reading
        /// the model are caught here, and they leave the window disabled with all project values
        /// cleared.
        /// </summary>
        internal async Task OpenProjectAsync(string selectedFolder, string fileName, string nowOpenedProjectFile,
            bool clearLogWindow, bool showProgressWindow = true)
        {
            // if both selectedFolder and filename are null or empty there is nothing to open, just get out of this method
            if (string.IsNullOrEmpty(selectedFolder) && string.IsNullOrEmpty(fileName))
            {
                return;
            }

            // Claiming can refuse the folder, and in that case nothing has been changed yet, so
            // the method leaves with the current workspace still open.
            if (!WindowsFileUtils.ClaimProject(selectedFolder, IsDosMode, Properties.Settings.Default.WindowScaleFactor))
            {
                return;
            }
            
            // The non-short-circuit '&' evaluates both operands, but both are plain booleans, so
            // the result is the same as with '&&'.
            if (!IsDosMode & clearLogWindow)
            {
                ClearLogWindow();
            }

            // The logger output directory is switched before the header below is logged.
            LoggerFactory.SetLogOutputDirectory(selectedFolder);

            if (Log.IsInfoEnabled)
            {
                // StackFrame(1) names the method that called this one, so the log shows which UI
                // action started the open.
                Log.Info($"{nameof(OpenProjectAsync)}{NewLine}" +
                         $">> coming from {new StackFrame(1).GetMethod()?.Name}{NewLine}" +
                         $" - {nameof(selectedFolder)}    : {selectedFolder}{NewLine}" +
                         $" - {nameof(fileName)}          : {fileName}{NewLine}" +
                         $" - {nameof(clearLogWindow)}    : {clearLogWindow}{NewLine}" +
                         $" - {nameof(ActualAppStyle)}    : {ActualAppStyle}{NewLine}" +
                         $" - {nameof(UserHasLicense)}    : {UserHasLicense}{NewLine}" +
                         $" - {nameof(showProgressWindow)}: {showProgressWindow}");
            }

            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // selectedFolder is passed by ref, so an empty folder is replaced here by the
                // current directory, and the error messages in the catch block show that resolved
                // folder.
                var workspaceFilePath = MakeSureTheFolderAndFileNameExist(ref selectedFolder, fileName);

                // When this returns false (the user declined to open a newer-version workspace),
                // the current project stays loaded, but the refresh steps after this block still
                // run against it.
                if (CheckIfProjectShallBeOpened(workspaceFilePath))
                {
                    var workspaceNameProvider = new WorkspaceNameProvider(workspaceFilePath);

                    // The window is emptied and the project paths are switched to the new file
                    // before reading, so ReadModelAndUpdateGuiPropertiesAsync reads from
                    // ProjectFile.
                    DisableAndEmptyMainWindow();
                    SetProjectValues(workspaceFilePath.GetProperFilePathCapitalization());
                    ActualStatus = $"Opening workspace: {workspaceNameProvider.WorkspaceName} -- " +
                                   $"{workspaceFilePath} - {nameof(UserHasLicense)}    : {UserHasLicense}{NewLine}";
                    // On a failed read the new file is dropped from the recent list. Then either
                    // the previously open workspace is read again, or all project values are
                    // cleared when there was none.
                    if (await ReadModelAndUpdateGuiPropertiesAsync(ProjectFile, showProgressWindow) == false)
                    {
                        Properties.Settings.Default.LastUsedProjects.Remove(ProjectFile);
                        AvailableProjects = GetListOfLastUsedProjects();
                        if (string.IsNullOrEmpty(nowOpenedProjectFile))
                        {
                            SetProjectValues(string.Empty);
                        }
                        else
                        {
                            SetProjectValues(nowOpenedProjectFile);

                            // A second failure leaves no workspace open, and the status line names
                            // both files.
                            if (await ReadModelAndUpdateGuiPropertiesAsync(ProjectFile, showProgressWindow) == false)
                            {
                                SetProjectValues(string.Empty);
                                ActualStatus =
                                    $"Could neither open: '{selectedFolder + DirectorySeparatorChar + fileName}' nor reopen: '{nowOpenedProjectFile}'";
                            }
                        }

                        // All analysis filters are reset to their full selection, because the
                        // model they applied to was replaced or cleared.
                        FilterAnalysisState.SetAllFilterValues(true);
                        FilterAnalysisState.UpdateFilterDisplayInformation(false);
                    }

                    // This runs whether or not reading succeeded, so after a failure with no
                    // fallback it stores an empty folder.
                    Properties.Settings.Default.LastUsedSeismicAccelerationFileFolder = ProjectFolderPath;

                    if (!IsDosMode)
                    {
                        // Only the structure-dependent lists and checks below need the GUI, so
                        // batch mode skips them.
                        VerifySesamApplicationsInAvmBasedOnStructureType();

                        UpdateWajacFilesList();
                        UpdateFrameworkFilesList();
                        UpdateSesamCoreFilesList();

                        FixedCheckAndUpdateInputFiles.CheckUpdateWajacForFixedOwt(IsDosMode, ProjectFolderPath,
                            NumberOfAdditionalSeaStateFiles, Model);

                        RefreshNotificationWorkflowSettings();
                    }
                }

                // These refresh steps run after every path through the block above, including when
                // the user declined the version dialog.
                await UpdateCellVisibilityInfoInLoadCasesAsync();
                ForResponseReconstructionSetSimulationLengthPerDlc(false);
                InitializeFileMonitoringWajacFiles();
                InitializeFileMonitoringForResponseDatabaseJson();
                ReadResponseDatabaseJsonAndUpdateLoadConditionFields();
                ReadWadam1FemAndUpdateDepthField();
            }
            catch (Exception exception)
            {
                // Disabling the fields keeps the user from editing a half-loaded model, and
                // ResetToDefaultWorkspaceValues below replaces its values.
                MainWindowFieldsEnabled = false;
                Log.Error($"Error opening workspace: Folder: {selectedFolder}, File: {fileName}, Error: ", exception);
                ActualStatus =
                    $"Error opening workspace: Folder: \"{selectedFolder ?? string.Empty}\", File: \"{fileName ?? string.Empty}\". Operation aborted by user.";
                ResetToDefaultWorkspaceValues();
                Properties.Settings.Default.LastUsedProjects.Remove(ProjectFile);
                SetProjectValues(string.Empty);
                Cursor.Current = Cursors.Default;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                // The first tab is selected after both success and failure.
                SelectedTabIndex = 0;
            }
        }

        /// <summary>
        /// Returns the full path of the workspace file. An empty folder is first replaced by the
        /// current working directory, and that is written back to the caller. A missing folder
        /// throws DirectoryNotFoundException and a missing file throws FileNotFoundException. A
        /// null fileName makes Path.Combine throw ArgumentNullException. OpenProjectAsync catches
        /// all three.
        /// </summary>
        private static string MakeSureTheFolderAndFileNameExist(ref string selectedFolder, string fileName)
        {
            if (string.IsNullOrEmpty(selectedFolder))
            {
                selectedFolder = Path.GetFullPath(Directory.GetCurrentDirectory());
            }

            if (Directory.Exists(selectedFolder) == false)
            {
                throw new DirectoryNotFoundException();
            }

            var workspaceFilePath = Path.Combine(selectedFolder, fileName);
            if (workspaceFilePath.FileExists() == false)
            {
                throw new FileNotFoundException();
            }

            return workspaceFilePath;
        }

        /// <summary>
        /// Chooses which application names to verify from the workflow flags. Fixed checks four
        /// names. Floating checks three, plus a fourth when response reconstruction is on. When
        /// neither flag is set, nothing is verified. FixedWorkflowOn is tested first, so it wins if
        /// both are set.
        /// </summary>
        private void VerifySesamApplicationsInAvmBasedOnStructureType()
        {
            string[]? sesamApplicationsToVerify = null;

            if (FixedWorkflowOn)
            {
                sesamApplicationsToVerify = new[] { "Framework", "Sestra", "Splice", "Wajac" };
            }
            else if (FloatingWorkflowOn)
            {
                sesamApplicationsToVerify = new[] { "Wasim", "Sestra", "SesamCore" };
                if (ShallRunResponseReconstruction)
                {
                    sesamApplicationsToVerify = sesamApplicationsToVerify.Append("Wadam").ToArray();
                }
            }

            if (sesamApplicationsToVerify != null)
            {
                VerifySesamApplicationsInAvm(sesamApplicationsToVerify);
            }
        }

        /// <summary>
        /// Rebuilds the list of numbered sea-state input files shown in the GUI, starting at
        /// WajacListViewedFrom. The list is capped at 51 entries. With WajacListViewedFrom = 1 and
        /// 100 additional files, it holds numbers 1 to 51.
        /// </summary>
        private void UpdateWajacFilesList()
        {
            if (Model?.ProjectSettings == null)
            {
                return;
            }
            var wajacFiles = new ObservableCollection<WajacFileInfo>();
            if (Model.ProjectSettings.NumberOfAdditionalSeaStateFiles > 0)
            {
                for (var i = WajacListViewedFrom; i <= Model.ProjectSettings.NumberOfAdditionalSeaStateFiles; i++)
                {
                    var wajacFileName = InputFileNameUtil.GenerateInputFileNameWithNumber("WAJAC.INP", i, false);
                    var wajacFileInfo = new WajacFileInfo { Name = wajacFileName };
                    wajacFiles.Add(wajacFileInfo);

                    if (wajacFiles.Count >= 51)
                    {
                        break;
                    }
                }
            }

            // When there are no additional files, or the start index is past the last one, the
            // list holds just the file numbered 0, so it is never empty.
            if (wajacFiles.Count <= 0)
            {
                var wajacFileName = InputFileNameUtil.GenerateInputFileNameWithNumber("WAJAC.INP", 0, false);
                var wajacFileInfo = new WajacFileInfo { Name = wajacFileName };
                wajacFiles.Add(wajacFileInfo);
            }

            WajacFiles = wajacFiles;
        }

        /// <summary>
        /// Builds the framework input file list. Without stored framework files, a single entry
        /// uses the unnumbered description directly. Otherwise there is entry 0 plus one entry for
        /// each additional file: with two additional files the entries are numbered 0, 1 and 2.
        /// </summary>
        private void UpdateFrameworkFilesList()
        {
            if (Model?.ProjectSettings == null)
            {
                return;
            }

            var frameworkFiles = new ObservableCollection<FrameworkFileInfo>();
            
            if (Model.ProjectSettings.FrameworkFiles == null)
            {
                const string frameworkInputFileTypeDescription = "Framework_const.jnl";
                var frameworkFileInfo = new FrameworkFileInfo(GetCreateFrameworkInputFileSpecification(frameworkInputFileTypeDescription));
                frameworkFiles.Add(frameworkFileInfo);
            }
            else
            {
                const string frameworkInputFileTypeDescription = "Framework_const.jnl";
                var frameworkInputFileName = InputFileNameUtil.GenerateInputFileNameWithNumber(frameworkInputFileTypeDescription, 0, false);
                var frameworkFileInfo = new FrameworkFileInfo(GetCreateFrameworkInputFileSpecification(frameworkInputFileName));
                frameworkFiles.Add(frameworkFileInfo);
                
                if (Model.ProjectSettings.NumberOfAdditionalFrameworkFiles > 0)
                {
                    for (var i = 0; i < Model.ProjectSettings.NumberOfAdditionalFrameworkFiles; i++)
                    {
                        frameworkInputFileName = InputFileNameUtil.GenerateInputFileNameWithNumber(frameworkInputFileTypeDescription, i + 1, false);
                        frameworkFileInfo = new FrameworkFileInfo(GetCreateFrameworkInputFileSpecification(frameworkInputFileName));
                        frameworkFiles.Add(frameworkFileInfo);
                    }
                }
            }

            FrameworkFiles = frameworkFiles;
        }
        
        /// <summary>
        /// The loop bound is inclusive, so the list always holds the base file 0 plus each
        /// additional file. Zero additional files gives one entry, and three gives four entries
        /// numbered 0 to 3.
        /// </summary>
        private void UpdateSesamCoreFilesList()
        {
            if (Model?.ProjectSettings == null)
            {
                return;
            }
            var sesamCoreFiles = new ObservableCollection<FrameworkFileInfo>();

            for (var i = 0; i <= Model.ProjectSettings.NumberOfAdditionalSesamCoreFiles; i++)
            {
                const string sesamCoreInputFileTypeDescription = "SesamCore_const.jnl";
                var sesamCoreInputFileName = InputFileNameUtil.GenerateInputFileNameWithNumber(sesamCoreInputFileTypeDescription, i, false);
                var sesamCoreInputFileSpecification = GetCreateSesamCoreInputFileSpecification(sesamCoreInputFileName);
                sesamCoreFiles.Add(new FrameworkFileInfo(sesamCoreInputFileSpecification));
            }

            SesamCoreFiles = sesamCoreFiles;
        }
        
        /// <summary>
        /// Watches the project folder for the sea-state input files of non-floating structures
        /// only, and only outside batch mode with a project folder set. Each call replaces the
        /// fileMonitor field with a new monitor.
        /// </summary>
        private void InitializeFileMonitoringWajacFiles()
        {
            if (Model.ProjectSettings.StructureType == SesamWindModel.StructureType.Floating)
            {
                return;
            }

            if (IsDosMode)
            {
                return;
            }

            if (string.IsNullOrEmpty(ProjectFolderPath))
            {
                return;
            }
            
            fileMonitor = new FileMonitor(ProjectFolderPath, "WAJAC*.INP");
            fileMonitor.OnFileUpdated += RefreshConstrainedWaveInfoLoadCases;
        }

        /// <summary>
        /// Watches the JSON files in the response-reconstruction precompute folder of floating
        /// structures. A relative PrecomputeSubFolderPath is resolved against the project folder.
        /// No monitor is created when the setting is null or the folder does not exist.
        /// </summary>
        private void InitializeFileMonitoringForResponseDatabaseJson()
        {
            if (Model.ProjectSettings.StructureType != SesamWindModel.StructureType.Floating)
            {
                return;
            }

            if (IsDosMode)
            {
                return;
            }

            if (string.IsNullOrEmpty(ProjectFolderPath))
            {
                return;
            }

            if (Model?.ProjectSettings?.ResponseReconstruction?.PrecomputeSubFolderPath == null)
            {
                return;
            }

            var subFolderName = Path.Combine(ProjectFolderPath, Model.ProjectSettings.ResponseReconstruction.PrecomputeSubFolderPath);

            if (!Directory.Exists(subFolderName))
            {
                return;
            }
            
            responseDatabaseJsonFileMonitor = new FileMonitor(subFolderName, "*.json");
            responseDatabaseJsonFileMonitor.OnFileUpdated += RefreshLoadingConditions;
        }
        
        /// <summary>
        /// Runs on the monitor's event and moves the refresh onto the UI dispatcher, because the
        /// load case data it updates is bound to the GUI.
        /// </summary>
        private async void RefreshConstrainedWaveInfoLoadCases(object sender, EventArgs e)
        {

            await Application.Current.Dispatcher.InvokeAsync(async () =>
              {
                  await Task.Delay(TimeSpan.FromSeconds(1));//monitor file is fired when file is created, and file may still be empty. Delay a bit so it has time to be properly populated
                  await UpdateCellVisibilityInfoInLoadCasesAsync();
              });
        }
        
        /// <summary>
        /// Dispatcher.Invoke runs this synchronously on the UI thread, so the one-second wait also
        /// blocks the GUI and the thread that raised the event. The structure type is checked again
        /// here because it is read at event time, not when the monitor was created.
        /// </summary>
        private void RefreshLoadingConditions(object sender, EventArgs e)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                Thread.Sleep(TimeSpan.FromSeconds(1));//monitor file is fired when file is created, and file may still be empty. Delay a bit so it has time to be properly populated
                
                if (Model.ProjectSettings.StructureType == SesamWindModel.StructureType.Floating)
                {
                    ReadResponseDatabaseJsonAndUpdateLoadConditionFields();
                    ReadWadam1FemAndUpdateDepthField();
                }
            });
            
        }

        /// <summary>
        /// Returns whether opening may go on. Development builds and batch mode always open, and so
        /// does a workspace with no stored version. new Version throws FormatException on malformed
        /// version text, and that error ends up in OpenProjectAsync's catch. When the workspace
        /// version is newer than the running one, the user must confirm with OK.
        /// </summary>
        private bool CheckIfProjectShallBeOpened(string workspaceFilePath)
        {
            if (BackwardCompatibility.IsDevelopmentBuild || IsDosMode)
            {
                return true;
            }

            var version = XmlUtil.FileGetPropertyValue(workspaceFilePath, nameof(Workspace.Version));

            if (String.IsNullOrEmpty(version))
            {
                return true;
            }

            var versionOfWorkspace = new Version(version);

            if (BackwardCompatibility.CurrentVersion >= versionOfWorkspace)
            {
                return true;
            }

            var messageWindow =
                new MessageWindow($"The workspace was created in a newer version ({versionOfWorkspace}) and the {NewLine}" +
                                  $" new parts will be lost if the workspace is opened.{NewLine}" +
                                  $"{NewLine}Do you want to continue?",
                    "Open workspace confirmation", MessageBoxButton.OKCancel,
                    Properties.Settings.Default.WindowScaleFactor, 60);
            
            messageWindow.ShowDialog();

            return messageWindow.Result == MessageBoxResult.OK;
        }

        /// <summary>
        /// Sets the three project path properties from one full path. For "dir\\Model.xml",
        /// SetupFileName becomes "Model.xml", ProjectFolderPath becomes "dir" and ProjectFile keeps
        /// the full path. Null or empty clears all three.
        /// </summary>
        internal void SetProjectValues(string fullName)
        {
            if (string.IsNullOrEmpty(fullName))
            {
                ProjectFile = ProjectFolderPath = SetupFileName = string.Empty;
            }
            else
            {
                SetupFileName = GetFileName(fullName);
                ProjectFolderPath = GetDirectoryName(fullName);
                ProjectFile = fullName;
            }
        }

        /// <summary>
        /// Returns true and replaces Model only when the setup file, or its restored backup,
        /// deserializes. On false, Model and the GUI are left untouched, and the caller decides
        /// whether to fall back.
        /// </summary>
        internal async Task<bool> ReadModelAndUpdateGuiPropertiesAsync(string projectFile,
            bool showProgressWindow = false)
        {
            if (Log.IsDebugEnabled)
            {
                Log.Debug(nameof(ReadModelAndUpdateGuiPropertiesAsync));
            }

            var (isValid, deserializedSetUp, errorMessage) = CheckAndDeserializeSetupFile(projectFile);

            var hasSetUpFileBeenDeserializedSuccessfully = isValid;

            if (hasSetUpFileBeenDeserializedSuccessfully)
            {
                // The model is assigned before the steps below, because each of them reads or
                // fixes Model in place.
                Model = deserializedSetUp!;

                InitializeNewProperties(projectFile);
                EnsureResponseReconstructionInputFoldersForProject(projectFile);

                // This step may show dialogs outside batch mode, asking for a workflow or analysis
                // type that the file lacks.
                ValidateAndAdjustStructureTypeRelatedConfigurations();

                // A missing workspace id is filled with a new GUID, so the model carries an id
                // from here on.
                if (string.IsNullOrEmpty(Model.WorkspaceId))
                {
                    Model.WorkspaceId = Guid.NewGuid().ToString();
                }

                // A missing combination array is replaced by an empty one, so the length
                // calculation below and the workflow detection done earlier see no combinations
                // instead of null. Structure-type validation runs before this line and applies
                // the same replacement itself.
                Model.WaveWindCombination ??= Array.Empty<SesamWindExtensionSetUpWaveWindCombination>();

                // This count sizes the progress window. For example, 120 combinations in the model
                // and 20 already in the list gives 100.
                var numberOfWaveCasesNotInList = Model.WaveWindCombination.Length - WaveWindCombinations.Count;

                var progressViewModel =
                    showProgressWindow && !IsDosMode
                        ? CreateProgressWindow(numberOfWaveCasesNotInList, true)
                        : null;

                if (!IsDosMode)
                {
                    FilterAnalysisState.SetAllFilterValues(true);
                }

                await UpdateGuiPropertiesAsync(progressViewModel);
                
                UpdatePileSoilGuiTextAndColor();

                UpdateRampUpTimeGuiTextAndColor();

                // An empty property name tells WPF bindings that every property changed, so the
                // whole window rebinds to the new model.
                OnPropertyChanged(string.Empty);

                // Removing before inserting keeps a single entry per project, with the one just
                // opened first.
                Properties.Settings.Default.LastUsedProjects.Remove(ProjectFile);

                Properties.Settings.Default.LastUsedProjects.Insert(0, ProjectFile);

                AvailableProjects = RemoveFoldersForFirstItemInList(GetListOfLastUsedProjects());

                if (!IsDosMode)
                {
                    FilterAnalysisState.UpdateFilterDisplayInformation(false);
                }

                progressViewModel?.CloseProgressWindow();
                
                MainWindowFieldsEnabled = true;

                ResetCleanupConfiguration = true;

                HideTopWarningMessageBar();

                StructureType = Model.ProjectSettings.StructureType;

                RefreshNotificationWorkflowSettings();

                await UpdateStatusMessageOfAllWaveWindCombinationsAsync();

                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Makes sure the response-reconstruction settings objects exist, defaults the precompute
        /// sub-folder, and creates both precompute folders under the project directory. Any
        /// exception is logged and swallowed, so the settings keep whatever was assigned before the
        /// failure.
        /// </summary>
        private void EnsureResponseReconstructionInputFolders(string projectDirectory)
        {
            try
            {
                Model.ProjectSettings ??= new SesamWindExtensionSetUpProjectSettings();
                Model.ProjectSettings.ResponseReconstruction ??=
                    new SesamWindExtensionSetUpProjectSettingsResponseReconstruction();

                if (string.IsNullOrEmpty(Model.ProjectSettings.ResponseReconstruction.PrecomputeSubFolderPath))
                {
                    Model.ProjectSettings.ResponseReconstruction.PrecomputeSubFolderPath =
                        Path.Combine("_Input", "Precompute", "Unit_Response");
                }
                
                // The stored paths stay relative when they were given relative, because the helper
                // returns the path it was passed, not the combined one.
                Model.ProjectSettings.ResponseReconstruction.PrecomputeSubFolderPath = EnsureDirectoryExistsOrCreateInDefaultLocation(projectDirectory,
                    Model.ProjectSettings.ResponseReconstruction.PrecomputeSubFolderPath,
                    Path.Combine("_Input", "Precompute", "Unit_Response"));

                Model.ProjectSettings.ResponseReconstruction.PrecomputeInputFolderPath = EnsureDirectoryExistsOrCreateInDefaultLocation(projectDirectory,
                    Model.ProjectSettings.ResponseReconstruction.PrecomputeInputFolderPath,
                    Path.Combine("_Input", "Precompute", "PrecomputeInputFiles"));
            }
            catch (Exception e)
            {
                Log.Error("Exception in: EnsureResponseReconstructionInputFolders => ", e);
            }
        }

        /// <summary>
        /// Returns the path to store in the settings, relative to projectDirectory. An empty
        /// original creates and returns the default. Otherwise the original folder is created, and
        /// it is returned if it exists afterwards. If creation did not make it exist, the default
        /// folder is created and returned.
        /// </summary>
        private string EnsureDirectoryExistsOrCreateInDefaultLocation(string projectDirectory, string originalPath, string defaultPath)
        {
            if (string.IsNullOrEmpty(originalPath))
            {
                FileUtils.EnsureDirectoryExists(Path.Combine(projectDirectory, defaultPath));
                return defaultPath;
            }
            
            FileUtils.EnsureDirectoryExists(Path.Combine(projectDirectory, originalPath));

            // This existence check resolves a relative path against the project directory, in the
            // same way as the creation above.
            if (Directory.Exists(Path.Combine(projectDirectory, originalPath)))
            {
                return originalPath;
            }
            
            FileUtils.EnsureDirectoryExists(Path.Combine(projectDirectory, defaultPath));
            return defaultPath;
        }

        /// <summary>
        /// Deserializes the setup file. Outside batch mode, a failed read may be recovered from the
        /// backup file, but only when a backup exists and the user agrees. isValid is simply
        /// whether a model came back, and errorMessage is the one from the last read attempted.
        /// </summary>
        private (bool isValid, SesamWindExtensionSetUp? deserializedSetup, string? errorMessage) CheckAndDeserializeSetupFile(string projectFile)
        {
            var (deserializedSetup, errorMessage) = ModelFile.DeserializeSetupFile(projectFile);
            
            if (!IsDosMode && deserializedSetup == null)
            {
                var backupFile = projectFile + ProjectFileBackupExtension;
                HandleOldBackupExtension(projectFile, backupFile);

                if (File.Exists(backupFile) && AskIfRestoreShallBeDone(projectFile, backupFile))
                {
                    (deserializedSetup, errorMessage) = RestoreAndDeserializeSetupFile(projectFile);
                }
            }

            return (deserializedSetup != null, deserializedSetup, errorMessage);
        }
        
        /// <summary>
        /// Renames a backup that has the old extension to the current extension. This happens only
        /// when no current-extension backup exists, so an existing current backup takes precedence
        /// and the old one is left alone.
        /// </summary>
        private static void HandleOldBackupExtension(string projectFile, string backupFile)
        {
            if (File.Exists(backupFile))
            {
                return;
            }

            var oldBackupFile = projectFile + ProjectFileBackupExtensionOld;
            
            if (!File.Exists(oldBackupFile))
            {
                return;
            }

            if (backupFile != null)
            {
                File.Move(oldBackupFile, backupFile);
            }
        }

        /// <summary>
        /// Overwrites the project file with its backup and then reads it again. The backup file
        /// must exist, because the copy in RestoreSetupFile throws otherwise.
        /// </summary>
        internal static (SesamWindExtensionSetUp? deserializedSetup, string errorMessage) RestoreAndDeserializeSetupFile(string projectFile)
        {
            RestoreSetupFile(projectFile);
            return ModelFile.DeserializeSetupFile(projectFile);
        }

        /// <summary>
        /// The unreadable project file is copied to the error-extension file first, so it is kept
        /// before the backup overwrites it. Both copies overwrite existing targets.
        /// </summary>
        private static void RestoreSetupFile(string projectFile)
        {
            File.Copy(projectFile, projectFile + ProjectFileErrorExtension, true);
            File.Copy(projectFile + ProjectFileBackupExtension, projectFile, true);
        }

        /// <summary>
        /// Fills in a missing workflow type (fixed structures) or coupled analysis type (floating
        /// structures). For fixed structures the type is detected from the combinations, or else
        /// the user is asked. Floating structures always get WorkspaceType FLS. Other structure
        /// types are left unchanged.
        /// </summary>
        internal void ValidateAndAdjustStructureTypeRelatedConfigurations()
        {
            var structureType = Model.ProjectSettings.StructureType;
            switch (structureType)
            {
                case SesamWindModel.StructureType.Fixed:
                    {
                        var hasExpectedWorkflow = Model.ProjectSettings.WorkflowType != WorkflowType.Undefined;
                        if (hasExpectedWorkflow)
                        {
                            break;
                        }

                        var workflowTypeDetected = false;
                        Model.WaveWindCombination ??= Array.Empty<SesamWindExtensionSetUpWaveWindCombination>();

                        // Every combination has a direct result input file, so the integrated
                        // workflow is chosen.
                        if (Model.WaveWindCombination.All(x => SesamWindModelExtensions.HasDirectResultInputFile(x)))
                        {
                            Model.ProjectSettings.WorkflowType = WorkflowType.IntegratedDirectResults;
                            workflowTypeDetected = true;
                        }

                        // This check runs after the first, so an empty combination list, where All
                        // is true for both checks, ends up as SuperelementSequential.
                        if (Model.WaveWindCombination.All(x => SesamWindModelExtensions.HasNoDirectResultInputFile(x)))
                        {
                            Model.ProjectSettings.WorkflowType = WorkflowType.SuperelementSequential;
                            workflowTypeDetected = true;
                        }

                        // A detected workflow is kept. Outside batch mode the user is told which
                        // workflow was detected.
                        if (workflowTypeDetected)
                        {
                            if (!IsDosMode)
                            {
                                new WorkflowTypeDetectedWindow(new WorkflowTypeDetectedWindowViewModel(
                                    Model.ProjectSettings.WorkflowType)).ShowDialog();
                            }
                            break;
                        }

                        // Mixed combinations cannot be detected. In batch mode no dialog is shown,
                        // so the view model's selection is taken without user input.
                        var workflowTypeWindowViewModel = new WorkflowTypeWindowViewModel();
                        if (!IsDosMode)
                        {
                            var wfTypeWindow = new WorkflowTypeWindow(workflowTypeWindowViewModel);
                            wfTypeWindow.ShowDialog();
                        }
                        Model.ProjectSettings.WorkflowType = workflowTypeWindowViewModel.SelectedWorkflowType;
                        break;
                    }

                case SesamWindModel.StructureType.Floating:
                    {
                        // An analysis type that is already set is kept, and only the workspace
                        // type is forced to FLS.
                        if (Model.ProjectSettings.CoupledAnalysisType != CoupledAnalysisType.Undefined)
                        {
                            Model.ProjectSettings.WorkspaceType = WorkspaceType.FLS;
                            break;
                        }

                        var coupledAnalysisTypeWindowViewModel = new CoupledAnalysisTypeWindowViewModel();
                        if (!IsDosMode)
                        {
                            var coupledAnalysisTypeWindow = new CoupledAnalysisTypeWindow(coupledAnalysisTypeWindowViewModel);
                            coupledAnalysisTypeWindow.ShowDialog();
                        }
                        Model.ProjectSettings.CoupledAnalysisType = coupledAnalysisTypeWindowViewModel.CoupledAnalysisType;
                        Model.ProjectSettings.WorkspaceType = WorkspaceType.FLS;
                        break;
                    }
            }
        }

        /// <summary>
        /// Logs the constructor arguments and mode flags at info level. StackFrame(1) records which
        /// constructor called it.
        /// </summary>
        private void LogBasicSetupData(string projectFolder, string projectFile, bool createNew)
        {
            if (Log.IsInfoEnabled)
            {
                Log.Info($"{nameof(MainWindowViewModel)}{NewLine}" +
                         $">> coming from {new StackFrame(1).GetMethod()?.Name}{NewLine}" +
                         $" - {nameof(projectFolder)}                           : {projectFolder}{NewLine}" +
                         $" - {nameof(projectFile)}                             : {projectFile}{NewLine}" +
                         $" - {nameof(IsDosMode)}                               : {IsDosMode}{NewLine}" +
                         $" - {nameof(ShallRunInCloudIsSetFromCommandLine)}     : {ShallRunInCloudIsSetFromCommandLine}{NewLine}" +
                         $" - {nameof(createNew)}                               : {createNew}");
            }
        }
        
        #endregion

        #region Fields and properties

        /// <summary>
        /// MethodBase.GetCurrentMethod() inside a static initializer returns the type initializer,
        /// so DeclaringType is this view model's type.
        /// </summary>
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        private static readonly string[] PropertiesToCheckForWhitespace = { "Name" };

        private static readonly string[] PropertiesToCheckForIllegalCharacters =
        {
            "Name", "ResultInputFile", "BladedInputFile", "WindInputFile", "InterfaceDisplacementFile",
            "SeismicAccelerationInputFile", "SeismicDisplacementInputFile", "SeaStateDescription"
        };

        private static readonly string[] PropertiesToCheckForStrictRemovalOfIllegalCharacters = { "Name" };

        private static readonly string[] PropertiesToReplaceForwardSlashes = { "BladedOutputFilesFolder", "SimaOutputFilesFolder" };

        private static readonly HashSet<string> strictListOfIllegalCharacters = new HashSet<string>();

        private readonly List<string> IllegalCharactersForOneCompute = new List<string>();

        public readonly JobDescriptionProvider JobDescriptionProvider = new JobDescriptionProvider();

        private ConcurrentBag<string> failedCloudUploadFileList = new ConcurrentBag<string>();

        public bool UserShallConfirmShutdown = true;

        private readonly object modelUpdateLock = new object();

        internal readonly List<SesamWindExtensionSetUpWaveWindCombination> DeletedWaveWindCombinations = new List<SesamWindExtensionSetUpWaveWindCombination>();

        private readonly ModelFileValidator modelFileValidator = new ModelFileValidator();

        private Visibility developerModeEnabled = Visibility.Collapsed;

        private Visibility showTopWarningBarText = Visibility.Collapsed;

        private string topWarningBarText = string.Empty;

        private ObservableCollection<string> actualStatusList = new ObservableCollection<string>();

        private DataGridSelectionUnit windDataGridSelectionUnit = DataGridSelectionUnit.FullRow;

        private int internalNodeNr = 1;

        private int externalNodeNr = 1;

        internal List<FatigueDamageResultModel> FloatingFlsResultsInternal { get; } = new List<FatigueDamageResultModel>();

        public TranquilObservableCollection<FatigueDamageResultModel> FloatingFlsResults { get; internal set; } =
            new TranquilObservableCollection<FatigueDamageResultModel>();

        /// <summary>
        /// Maps enum member names to display text. Keys from different enums must not share a
        /// member name, because the collection initializer calls Add, which throws on a duplicate
        /// key when the view model is constructed.
        /// </summary>
        private readonly Dictionary<string, string> workspaceEnumsToDescriptions = new Dictionary<string, string>
        {
            { SesamWindModel.StructureType.Fixed.ToString(), "Fixed OWT" },
            { SesamWindModel.StructureType.Floating.ToString(), "Floating OWT" },
            { WorkflowType.Undefined.ToString(), "Undefined" },
            { WorkflowType.SuperelementSequential.ToString(), "Superelement / Sequential" },
            { WorkflowType.IntegratedDirectResults.ToString(), "Integrated with Direct Results" },
            { CoupledAnalysisType.Bladed.ToString(), "Bladed" },
            { CoupledAnalysisType.Sima.ToString(), "Sima" },
            { WorkspaceType.Default.ToString(), "All" },
            { WorkspaceType.ULS.ToString(), "ULS" },
            { WorkspaceType.FLS.ToString(), "FLS" }
        };

        private Visibility structureFileErrorBoxVisible = Visibility.Collapsed;

        private string yawHeaderText = "Yaw";

        private string windDirHeaderText = "Yaw";

        private bool simulationLengthChangeIsEnabled = true;

        internal TasksInExecutionHolder TasksInExecution { get; } = new TasksInExecutionHolder();

        /// <summary>
        /// The deserialized setup that the GUI works on. ReadModelAndUpdateGuiPropertiesAsync
        /// replaces it only after a successful read.
        /// </summary>
        internal SesamWindExtensionSetUp Model { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Registers the download task factory once per application domain, before the first view
        /// model instance or static member is used.
        /// </summary>
        static MainWindowViewModel()
        {
            TaskRepository.AddTaskDefinition("DownloadFilesTask", "Task to download files for a selected load case",
                () => new DownloadFilesTask());
        }

        /// <summary>
        /// The parameterless constructor creates an interactive (non-batch) view model with the
        /// default app style.
        /// </summary>
        public MainWindowViewModel() : this(false)
        {
        }

        /// <summary>
        /// The model structure is ensured before IsDosMode is set, and FilterAnalysisState gets
        /// this instance so it can reach the model. Cloud environments and notification settings
        /// are set up only outside batch mode. This is the only constructor shown here that creates
        /// the TelemetryProxy.
        /// </summary>
        public MainWindowViewModel(bool isDosMode, AppStyle appStyle = default)
        {
            Log.Info($"{nameof(MainWindowViewModel)} - {nameof(isDosMode)}: {isDosMode}");
            ActualAppStyle = appStyle;
            EnsureThatModelStructureExists();
            IsDosMode = isDosMode;
            FilterAnalysisState = new FilterAnalysisState(this);
            MainWindowFieldsEnabled = false;
            InitializeDelegateCommands();
            InitializeStartupValues();
            if (!IsDosMode)
            {
                InitializeCloudComputeEnvironments();
                RefreshNotificationWorkflowSettings();
            }
            ConfigureTasksInExecutionChangeHandling();
            TelemetryProxy = new TelemetryProxy(this);
        }

        /// <summary>
        /// Uses "SesamWindModel.xml" as the project file name inside the given folder.
        /// </summary>
        public MainWindowViewModel(string projectFolder, AppStyle appStyle)
            : this(projectFolder, "SesamWindModel.xml", appStyle)
        {
        }

        /// <summary>
        /// When IsDosMode is already set, this loads the project at once and returns without
        /// creating commands or startup values. Otherwise it prepares an empty, disabled window,
        /// and the project is opened later.
        /// </summary>
        public MainWindowViewModel(string projectFolder, string projectFile, AppStyle appStyle, bool createNew = false)
        {
            EnsureThatModelStructureExists();
            SetAppStyle(appStyle);
            LogBasicSetupData(projectFolder, projectFile, createNew);
            FilterAnalysisState = new FilterAnalysisState(this);

            if (IsDosMode)
            {
                if (Log.IsInfoEnabled)
                {
                    Log.Info("Batch mode constructor.");
                }
                LoadProject(projectFolder, projectFile, true, createNew);
                return;
            }

            MainWindowFieldsEnabled = false;
            InitializeDelegateCommands();
            InitializeStartupValues();
            if (!IsDosMode)
            {
                InitializeCloudComputeEnvironments();
                RefreshNotificationWorkflowSettings();
            }
            ConfigureTasksInExecutionChangeHandling();
        }

        #endregion
    }
}
