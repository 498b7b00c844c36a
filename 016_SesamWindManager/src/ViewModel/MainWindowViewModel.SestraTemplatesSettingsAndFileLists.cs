/*
 * Adds Sestra template handling, user settings, status logging and the file lists for a wave-wind
 * combination's context menu to the main window view model. Template creation checks the workflow
 * and analysis flags, and writes a default input file into the project folder only when the
 * expected file is missing. Many properties read or write Settings.Default or Model directly and
 * raise change notifications so bindings refresh. Several getters also have side effects, such as
 * rewriting splice.inp or setting TaskProcessor.Count. The file-list getters rescan the current
 * combination folder on every read and map display names to full paths.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.Date;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.Math;
using MELVENIX.Sesam.Wind.Helpers.String;
using MELVENIX.Sesam.Wind.Helpers.Windows.MessageWindow;
using MELVENIX.Sesam.Wind.InputCreator;
using OBBEBEX.One.TaskExecution;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.InputFile;
using SesamWindManager.Properties;
using SesamWindModel;
using MELVENIX.Sesam.Wind.Helpers.Extensions;

namespace SesamWindManager.ViewModel
{
    public partial class MainWindowViewModel : ScalableBaseViewModel
    {
        /// <summary>
        /// Chooses the template path from the superelement format. The default None sends the call
        /// to the normal fixed-analysis check; any other value goes to the superelement check,
        /// which applies its own structure and workflow guard.
        /// </summary>
        internal void CreateSestraTemplateInputFileIfNotExist(SuperelementFormatType superelementType = SuperelementFormatType.None)
        {
            // The IntegratedDirectResults workflow leaves the project folder untouched, whatever
            // format is passed.
            if (Model.ProjectSettings.WorkflowType == WorkflowType.IntegratedDirectResults)
            {
                //Nothing is generated for Offshore Wind workflow
                return;
            }

            if (superelementType == SuperelementFormatType.None)
            {
                CreateSestraTemplateInputFileForNormalFixedAnalysis();
            }
            else
            {
                CreateSestraTemplateInputFileForSuperelementAnalysis(superelementType);
            }
        }

        /// <summary>
        /// Each branch returns right after it writes a default file, so one call writes at most one
        /// template. For example, if SESTRA_STATIC.INP is missing and dynamic analysis is also on,
        /// only the static default is written here. A missing dynamic file is handled on a later
        /// call.
        /// </summary>
        private void CreateSestraTemplateInputFileForNormalFixedAnalysis()
        {
            // The static template is needed both for quasi-static analysis without pile-soil and
            // for splice runs.
            if (DoQuasiStaticAnalysisWithoutPileSoil || ShallRunSplice)
            {
                string sestraStaticInputFile = Path.Combine(ProjectFolderPath, "SESTRA_STATIC.INP");
                if (!File.Exists(sestraStaticInputFile))
                {
                    UseDefaultSestraStaticFile();
                    return;
                }
            }

            if (DoDynamicAnalysis)
            {
                string sestraDynamicTimeIntegrationInputFile = Path.Combine(ProjectFolderPath, "SESTRA_DYNAMICTIMEINTEGRATION.INP");
                if (!File.Exists(sestraDynamicTimeIntegrationInputFile))
                {
                    UseDefaultSestraDynamicFile();
                    return;
                }
            }

            // This is the last check, so it needs no return after writing the modal superposition
            // default.
            if (DoDynamicAnalysisModalSuperposition)
            {
                string sestraDynamicModalSuperpositionInputFile = Path.Combine(ProjectFolderPath, "SESTRA_DYNAMICMODALSUPERPOSITION.INP");
                if (!File.Exists(sestraDynamicModalSuperpositionInputFile))
                {
                    UseDefaultSestraDynamicModalFile();
                }
            }
        }

        /// <summary>
        /// Superelement templates apply only to a fixed structure in the SuperelementSequential
        /// workflow. Any other combination returns without writing anything.
        /// </summary>
        private void CreateSestraTemplateInputFileForSuperelementAnalysis(SuperelementFormatType superelementType)
        {
            if (Model.ProjectSettings.StructureType != StructureType.Fixed
                || Model.ProjectSettings.WorkflowType != WorkflowType.SuperelementSequential)
            {
                return;
            }

            // The switch has no default branch, so a format value not listed below does nothing.
            switch (superelementType)
            {
                // The three superelement variants share the SESTRA_SUPERELEMENT.INP name and the
                // same default writer. The convergence formats each have their own file.
                case SuperelementFormatType.Superelement:
                    if (!File.Exists(Path.Combine(ProjectFolderPath, "SESTRA_SUPERELEMENT.INP")))
                    {
                        UseDefaultSestraSuperElementFile();
                    }

                    break;

                case SuperelementFormatType.newSuperelement:
                    if (!File.Exists(Path.Combine(ProjectFolderPath, "SESTRA_SUPERELEMENT.INP")))
                    {
                        UseDefaultSestraSuperElementFile();
                    }

                    break;

                case SuperelementFormatType.newWNewSuperelement:
                    if (!File.Exists(Path.Combine(ProjectFolderPath, "SESTRA_SUPERELEMENT.INP")))
                    {
                        UseDefaultSestraSuperElementFile();
                    }

                    break;

                case SuperelementFormatType.SpectralConvergence:
                    if (!File.Exists(Path.Combine(ProjectFolderPath, "SESTRA_SPECTRALCONVERGENCE.INP")))
                    {
                        UseDefaultSestraSpectralConvergenceFile();
                    }

                    break;

                case SuperelementFormatType.SpatialConvergence:
                    if (!File.Exists(Path.Combine(ProjectFolderPath, "SESTRA_SPATIALCONVERGENCE.INP")))
                    {
                        UseDefaultSestraSpatialConvergenceFile();
                    }

                    break;
            }
        }

        /// <summary>
        /// The setter does not compare old and new values, so every assignment raises the change
        /// and pushes the mode to the compute client again.
        /// </summary>
        public Visibility DeveloperModeEnabled
        {
            get => developerModeEnabled;
            set
            {
                developerModeEnabled = value;
                OnPropertyChanged(() => DeveloperModeEnabled);
                SynchronizeDeveloperModeToWindComputeClient();
            }
        }

        /// <summary>
        /// The client may not exist yet. In that case nothing is pushed, and a later assignment of
        /// DeveloperModeEnabled is what carries the mode across.
        /// </summary>
        private void SynchronizeDeveloperModeToWindComputeClient()
        {
            if (windComputeClient != null)
            {
                // The client takes a bool, so only Visible counts as enabled. Hidden and Collapsed
                // both count as off.
                windComputeClient.DeveloperModeEnabled = DeveloperModeEnabled == Visibility.Visible;
            }
        }

        /// <summary>
        /// This setting and the two below are stored in Settings.Default. They re-run
        /// FilterResultsTable only when the value really changes. Unlike PlaySounds and
        /// AutoLaunchLastProject, these setters do not call Save themselves.
        /// </summary>
        public bool ShallShowWorstResultsForEachNode
        {
            get => Settings.Default.LastUsedShallShowWorstResultsForEachNode;
            set
            {
                if (Settings.Default.LastUsedShallShowWorstResultsForEachNode == value) return;
                Settings.Default.LastUsedShallShowWorstResultsForEachNode = value;
                FilterResultsTable();
                OnPropertyChanged(() => ShallShowWorstResultsForEachNode);
            }
        }

        public double LowestResultBoundaryValue
        {
            get => Settings.Default.LastUsedLowestResultBoundaryValue;
            set
            {
                // NearlyEqual is used instead of == so that tiny floating-point differences in the
                // boundary do not re-filter the results table.
                if (Settings.Default.LastUsedLowestResultBoundaryValue.NearlyEqual(value)) return;
                Settings.Default.LastUsedLowestResultBoundaryValue = value;
                FilterResultsTable();
                OnPropertyChanged(() => LowestResultBoundaryValue);
            }
        }


        public bool UseBoundaryValue
        {
            get => Settings.Default.LastUsedUseBoundaryValue;
            set
            {
                if (Settings.Default.LastUsedUseBoundaryValue == value) return;
                Settings.Default.LastUsedUseBoundaryValue = value;
                FilterResultsTable();
                OnPropertyChanged(() => UseBoundaryValue);
            }
        }
        /// <summary>
        /// The path is checked to lie under the project folder before the user is asked. The copy
        /// itself is then given the original file name, not the validated path.
        /// </summary>
        internal void AskAndReplaceSestraFileWithLocalTemplate(string inputFile)
        {
            string existingFileName = FileUtils.GetValidatedPathUnderRoot(ProjectFolderPath, inputFile);
            if (ShallExistingFileBeReplaced(existingFileName))
            {
                CopySestraFileFromTemplate(inputFile);
            }
        }

        internal void CopySestraFileFromTemplate(string sestraInputFile)
        {
            // Without a project folder there is nowhere to write, so the call ends without setting
            // any status.
            if (string.IsNullOrWhiteSpace(ProjectFolderPath))
            {
                return;
            }

            // The status line reports whether SetInputFileToDefault succeeded. The message shows
            // the file name that was passed in.
            if (SestraInputFile.SetInputFileToDefault(ProjectFolderPath, sestraInputFile))
            {
                ActualStatus = "Sestra input file " + sestraInputFile + " set to default.";
            }
            else
            {
                ActualStatus = "Could not set Sestra file " + sestraInputFile + " to default.";
            }
        }

        /// <summary>
        /// The getter recomputes the pile file name on every read and keeps a match in the backing
        /// field. It does not raise a change notification when doing so; only the private setter
        /// notifies.
        /// </summary>
        internal string PileInputFile
        {
            get
            {
                // A missing or blank project folder yields an empty name before any file-system
                // call is made.
                if (string.IsNullOrWhiteSpace(ProjectFolderPath) || !Directory.Exists(ProjectFolderPath))
                    return string.Empty;

                string pileInputFilePath = GetFileName(PileInputFileSuffix);

                try
                {
                    // The name is validated against the project folder before the existence check.
                    // Any exception from validation or from the check is logged and turns into an
                    // empty string.
                    if (File.Exists(FileUtils.GetValidatedPathUnderRoot(ProjectFolderPath, pileInputFilePath)))
                    {
                        pileInputFile = pileInputFilePath;
                        return pileInputFile;
                    }
                }
                catch (Exception ex)
                {
                    Log.Error($"Exception in: {nameof(PileInputFile)} => ", ex);
                    return string.Empty;
                }
                return string.Empty;
            }

            private set
            {
                pileInputFile = value;
                OnPropertyChanged(() => PileInputFile);
            }
        }

        /// <summary>
        /// The soil file name is fixed. It is reported relative to the project folder, and only
        /// when the file exists there.
        /// </summary>
        public string SoilInputFile
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ProjectFolderPath) || !Directory.Exists(ProjectFolderPath))
                    return string.Empty;

                try
                {
                    if (File.Exists(Path.Combine(ProjectFolderPath, "gensod.inp")))
                        return "gensod.inp";
                }
                catch (Exception ex)
                {
                    Log.Error($"Exception in: {nameof(SoilInputFile)} => ", ex);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// This returns the stored relative Bladed project name, but only while that file exists
        /// under the project folder. A null setting, a missing file or a validation exception all
        /// give an empty string.
        /// </summary>
        public string BladedPjFile
        {
            get
            {
                try
                {
                    if (Model.ProjectSettings.BladedPjFile != null && File.Exists(
                            FileUtils.GetValidatedPathUnderRoot(ProjectFolderPath, Model.ProjectSettings.BladedPjFile)))
                    {
                        return Model.ProjectSettings.BladedPjFile;
                    }
                }
                catch (Exception ex)
                {
                    Log.Error($"Exception in: {nameof(BladedPjFile)} => ", ex);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Reading this property can rewrite splice.inp on disk. If its prefix differs from the
        /// current structure file's prefix, or its load-vector count differs from
        /// NumberOfLoadCases, the file is updated before "splice.inp" is returned. Any exception
        /// during these steps is logged and yields an empty string.
        /// </summary>
        public string SpliceInputFile
        {
            get
            {
                try
                {
                    string spliceInputFilePath = Path.Combine(ProjectFolderPath, "splice.inp");
                    if (File.Exists(spliceInputFilePath))
                    {
                        string prefixInSpliceInputFile = MELVENIX.Sesam.Wind.InputCreator.SpliceInputFile.FindPrefixFromSpliceInputFile(spliceInputFilePath);
                        if (prefixInSpliceInputFile != FileNames.GetStructureFilePrefix(StructureFile))
                        {
                            MELVENIX.Sesam.Wind.InputCreator.SpliceInputFile.ReplacePrefixInSpliceInputFile(spliceInputFilePath, FileNames.GetStructureFilePrefix(StructureFile));
                        }

                        int numberOfLoadVectors = MELVENIX.Sesam.Wind.InputCreator.SpliceInputFile.GetNumberOfLoadVectors(spliceInputFilePath);
                        if (numberOfLoadVectors != NumberOfLoadCases)
                        {
                            MELVENIX.Sesam.Wind.InputCreator.SpliceInputFile.UpdateNumberOfLoadVectorsSpliceInp(spliceInputFilePath, NumberOfLoadCases);
                        }
                        return "splice.inp";
                    }
                }
                catch (Exception ex)
                {
                    Log.Error($"Exception in: {nameof(SpliceInputFile)} => ", ex);
                    return string.Empty;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// The count is the simulation length divided by the time increment, converted with ToInt,
        /// plus one extra case for a fixed structure. For example, 600 divided by 0.5 gives 1200,
        /// so a fixed structure gets 1201 and any other structure type gets 1200.
        /// </summary>
        public int NumberOfLoadCases
        {
            get
            {
                try
                {
                    // A zero increment returns 0 before the division is attempted.
                    if (TimeIncrement.IsZero()) return 0;
                    return (SeastateSimlength / TimeIncrement).ToInt()
                        + (Model.ProjectSettings.StructureType == StructureType.Fixed ? 1 : 0);
                }
                catch (Exception ex)
                {
                    Log.Error($"Exception in: {nameof(NumberOfLoadCases)} => ", ex);
                    return 0;
                }
            }
        }

        /// <summary>
        /// This uses the same formula as NumberOfLoadCases, but with the post-processing output
        /// increment. For example, 600 divided by 2 gives 300, plus one for a fixed structure, so
        /// 301.
        /// </summary>
        public int NumberOfLoadCasesOutputTimeSteps
        {
            get
            {
                try
                {
                    if (OutputPostProcessingTimeIncrement.IsZero()) return 0;
                    return (SeastateSimlength / OutputPostProcessingTimeIncrement).ToInt()
                        + (Model.ProjectSettings.StructureType == StructureType.Fixed ? 1 : 0);
                }
                catch (Exception ex)
                {
                    Log.Error($"Exception in: {nameof(NumberOfLoadCasesOutputTimeSteps)} => ", ex);
                    return 0;
                }
            }
        }

        /// <summary>
        /// Folders whose names start with "_deleted_" are removed permanently, and then the list of
        /// deleted combinations is cleared. This means those deletions can no longer be restored
        /// from that list.
        /// </summary>
        private void PurgeDeletedWaveWindCombinationsAndEmptyUndoStack()
        {
            try
            {
                // Delete deleted folders forever.
                string[] folderPaths = Directory.GetDirectories(ProjectFolderPath, "_deleted_*");
                foreach (var folderPath in folderPaths)
                {
                    // Each folder has its own try block, so one failed deletion is logged and the
                    // loop moves on to the remaining folders. The list is still cleared
                    // afterwards.
                    try
                    {
                        FileUtils.TryToDeleteFolder(folderPath);
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex);
                    }
                }

                // We're done, now we can clear the undo stack.
                DeletedWaveWindCombinations.Clear();
            }
            catch (Exception ex)
            {
                // This outer catch covers failures such as an invalid or missing project folder in
                // GetDirectories. When it is reached, the clear above is skipped, so the list
                // keeps its entries.
                Log.Error($"Exception in: {nameof(PurgeDeletedWaveWindCombinationsAndEmptyUndoStack)} => ", ex);
            }
        }


        /// <summary>
        /// Every read asks FileUtils for the free space again. The value is logged as gigabytes
        /// only when info logging is enabled.
        /// </summary>
        internal long AvailableSpaceOnDisk
        {
            get
            {
                long spaceOnDisk = FileUtils.GetAvailableSpaceOnDisk(ProjectFolderPath);
                if (Log.IsInfoEnabled)
                {
                    Log.Info($"Available space on disk: {spaceOnDisk} GB");
                }

                return spaceOnDisk;
            }
        }

        /// <summary>
        /// The bar collapses once the current value reaches the target value. For example, 5 of 5
        /// is collapsed and 4 of 5 is visible.
        /// </summary>
        public Visibility WaveWindTabProgressBarVisibility =>
            WaveWindTabProgressBarIsValue >= WaveWindTabProgressBarShallValue ? Visibility.Collapsed : Visibility.Visible;

        /// <summary>
        /// Hiding the bar also empties its text. That assignment goes through TopWarningBarText,
        /// which raises its own notifications.
        /// </summary>
        public Visibility ShowTopWarningBarText
        {
            get => showTopWarningBarText;
            set
            {
                if (showTopWarningBarText == value) return;
                showTopWarningBarText = value;
                if (value != Visibility.Visible)
                {
                    TopWarningBarText = string.Empty;
                }

                OnPropertyChanged(() => ShowTopWarningBarText);
            }
        }

        public string TopWarningBarText
        {
            get => topWarningBarText;
            set
            {
                if (topWarningBarText == value) return;
                topWarningBarText = value;
                OnPropertyChanged(() => TopWarningBarText);

                // ShowTopWarningBarText is raised along with the text so that bindings depending
                // on both re-evaluate, even though the visibility field itself is not changed
                // here.
                OnPropertyChanged(() => ShowTopWarningBarText);

            }
        }
        /// <summary>
        /// The value passed to the setter is stored directly only in DOS mode. In the interactive
        /// case the user's answer in the dialog replaces it. When MainWindow is null nothing is
        /// stored, but the change is still raised.
        /// </summary>
        public bool SendProductImprovementTelemetryData
        {
            get => Settings.Default.OptedInOnTelemetry;
            set
            {

                // A stored date counts as a previous answer only when this local check accepts its
                // year. Parsed dates that fail the check do not get the previous-choice line.
                bool DateHasBeenSetBeforeForThisInstallation(DateTime date) => date.Year >= 2023;
                if (MainWindow != null)
                {
                    if (IsDosMode)
                    {
                        Settings.Default.OptedInOnTelemetry = value;
                        Settings.Default.Save();
                    }
                    else
                    {
                        try
                        {
                            var optInUiText = "Help Us Improve Your Experience\n\n" +
                                              "This application collects usage analytics data, which is then anonymized, to help enhance your experience with Sesam Wind Manager.\n" +
                                              "By clicking “Yes”, you agree to the collection of this data for the purpose of application improvements\n" +
                                              "You can adjust your settings at any time by going to the Options menu. \n" +
                                              "For detailed information, please review our Terms and Conditions for Collecting Analytics and Usage Data in the User Documentation.\n\n";

                            // The earlier choice and when it was made are appended only if the
                            // stored text parses as a date that passes the year check above.
                            if (DateTime.TryParse(Settings.Default.OptInTelemetryQuestionAskedOnThisDate, out DateTime date)
                                && DateHasBeenSetBeforeForThisInstallation(date))
                            {
                                optInUiText += "\n";
                                optInUiText += "\n";
                                optInUiText += $"Previous choice was '{(Settings.Default.OptedInOnTelemetry ? "Yes" : "No")}' on: " +
                                               date.GetFormattedInvariantDayAndTime();
                            }
                            MessageWindow optInTelemetry = new(optInUiText,
                                "Application Improvements",
                                MessageBoxButton.YesNo,
                                Settings.Default.WindowScaleFactor);

                            optInTelemetry.ShowDialog();

                            Settings.Default.OptedInOnTelemetry = optInTelemetry.Result == MessageBoxResult.OK;
                            // The time of the answer is stored in UTC in round-trip ("o") format,
                            // which can be parsed back by the TryParse above the next time the
                            // question is shown.
                            Settings.Default.OptInTelemetryQuestionAskedOnThisDate = DateTime.Now.ToUniversalTime().ToString("o");
                            Settings.Default.Save();
                            // Once the setting is saved, telemetry initialization is logged, if a
                            // proxy exists.
                            TelemetryProxy?.LogTelemetryInitialization();
                        }
                        catch (Exception ex)
                        {
                            Log.Error("Exception in SendProductImprovementTelemetryData Exception: ", ex);
                        }
                    }
                }

                OnPropertyChanged(() => SendProductImprovementTelemetryData);
            }
        }

        /// <summary>
        /// This setter and the one below save Settings.Default immediately. They do not compare old
        /// and new values first.
        /// </summary>
        public bool PlaySounds
        {
            get => Settings.Default.MainWindowPlaySounds;
            set
            {
                Settings.Default.MainWindowPlaySounds = value;
                Settings.Default.Save();
                OnPropertyChanged(() => PlaySounds);
            }
        }

        //AUTO LAUNCH PROJECTS
        public bool AutoLaunchLastProject
        {
            get => Settings.Default.AutoLaunchLastProject;
            set
            {
                Settings.Default.AutoLaunchLastProject = value;
                Settings.Default.Save();
                OnPropertyChanged(() => AutoLaunchLastProject);
            }
        }

        /// <summary>
        /// The getter returns false when no cleanup view model exists. The setter dereferences that
        /// view model directly, so it must already be set before anything is assigned.
        /// </summary>
        internal bool CleanupLocalFoldersAutomatically
        {
            get => CleanUpConfigurationViewModel?.CleanUpFoldersAutomatically ?? false;
            set
            {
                CleanUpConfigurationViewModel.CleanUpFoldersAutomatically = value;
                OnPropertyChanged(() => CleanupLocalFoldersAutomatically);
            }
        }

        /// <summary>
        /// The header text reads NumberOfParallelTasks, whose getter also updates
        /// TaskProcessor.Count as a side effect.
        /// </summary>
        public string LocalMachineHeader => $"On _Local Machine ({NumberOfParallelTasks} in parallel)";


        /// <summary>
        /// The getter treats a stored count of zero or less as 1. It writes the result into
        /// TaskProcessor.Count on every read, keeping the processor in line with the model.
        /// </summary>
        public int NumberOfParallelTasks
        {
            get
            {
                int numberOfParallelTasksToTheUser = Model.General.NumberOfParallelTasks > 0 ? Model.General.NumberOfParallelTasks : 1;
                TaskProcessor.Count = numberOfParallelTasksToTheUser;
                return numberOfParallelTasksToTheUser;
            }
            set
            {
                // Values above the CPU count plus two trigger a warning, except in DOS mode. For
                // example, on 8 CPUs the recommendation is 10, so 12 asks first, and Cancel leaves
                // the current setting unchanged.
                if (value > NumberOfParallelTasksMaxRecommendation && !IsDosMode)
                {
                    MessageWindow messageWindow =
                        new(
                            $"Recommended maximum number of parallel tasks: '{NumberOfParallelTasksMaxRecommendation}'.{Environment.NewLine}Used when running local analyses as well as when re-downloading results.{Environment.NewLine}Continue using '{value}'?",
                            "Warning",
                            MessageBoxButton.OKCancel,
                            Settings.Default.WindowScaleFactor);

                    messageWindow.ShowDialog();

                    if (messageWindow.Result == MessageBoxResult.Cancel)
                    {
                        return;
                    }
                }

                // Zero or negative input is raised to 1 before it is stored in the model and the
                // task processor.
                value = Math.Max(1, value);
                Model.General.NumberOfParallelTasks = value;
                TaskProcessor.Count = value;
                Log.Info($"Setting {nameof(NumberOfParallelTasks)} to {value}");

                OnPropertyChanged(() => NumberOfParallelTasks);
                // LocalMachineHeader shows the count, so it is refreshed together with it.
                OnPropertyChanged(() => LocalMachineHeader);
            }
        }

        public int NumberOfParallelTasksMaxRecommendation => NumberOfCpus + 2;

        internal int NumberOfCpus => Environment.ProcessorCount;

        /// <summary>
        /// The status collection is replaced with a new instance, so ActualStatusList is raised to
        /// make bound views pick up the empty list.
        /// </summary>
        internal void ClearLogWindow()
        {
            actualStatusList = [];
            OnPropertyChanged(() => ActualStatus);
            OnPropertyChanged(() => ActualStatusList);
        }

        internal string ActualStatus
        {
            get => actualStatus;
            set
            {
                // Null or empty text is ignored, so it neither replaces the last status nor adds a
                // log entry.
                if (string.IsNullOrEmpty(value)) return;

                // The text shown is whatever Log.Debug returns for the value. That same text is
                // then also logged at info level.
                string statusToShow = Log.Debug(value);
                Log.Info(statusToShow);
                var now = DateTime.Now;
                // Each entry gets a clock prefix of hours, minutes, seconds and milliseconds, for
                // example "09:05:03:007 | Saved". Line breaks are stripped so that each entry
                // stays on one line.
                string messageToShow = $"{now.Hour:00}:{now.Minute:00}:{now.Second:00}:{now.Millisecond:000} | {statusToShow}".Replace("\n", "").Replace("\r", "");
                actualStatus = messageToShow;

                // The newest entry is inserted at index 0, so the list reads newest first.
                actualStatusList.Insert(0, messageToShow);
                OnPropertyChanged(() => ActualStatus);
                OnPropertyChanged(() => ActualStatusList);
            }
        }

        /// <summary>
        /// The setter keeps the existing collection and inserts each incoming item at the front.
        /// The incoming items therefore end up reversed and ahead of the older entries: assigning
        /// [a, b] to [x] gives [b, a, x].
        /// </summary>
        public ObservableCollection<string> ActualStatusList
        {
            get => actualStatusList;
            set
            {
                ObservableCollection<string> actualStatusListObservableCollection = actualStatusList;

                foreach (string copyString in value)
                {
                    actualStatusListObservableCollection.Insert(0, copyString);
                }
                actualStatusList = actualStatusListObservableCollection;

                OnPropertyChanged(() => ActualStatusList);
            }
        }

        /// <summary>
        /// The getter falls back to false when Model or General is null. The setter needs both to
        /// be present.
        /// </summary>
        public bool ShallShowGuidInReports
        {
            get => Model?.General?.ShallShowGuidInReports ?? false;
            set
            {
                Model.General.ShallShowGuidInReports = value;

                OnPropertyChanged(() => ShallShowGuidInReports);
            }
        }

        /// <summary>
        /// Incoming folders are filtered before they are stored. Any folder for which
        /// PathHasSpacesAndIsNotFloatingWorkspace returns true is dropped. The folder is passed as
        /// both arguments.
        /// </summary>
        public List<string> AvailableProjects
        {
            get => availableProjects;
            set
            {
                List<string> filtered = value.
                                        Where(folder => !XmlFile.PathHasSpacesAndIsNotFloatingWorkspace(folder, folder))
                                                    .ToList();

                availableProjects = filtered;
                OnPropertyChanged(() => AvailableProjects);
            }
        }




        /// <summary>
        /// The four menu lists are computed on every read. Raising them when the context menu opens
        /// makes the menu re-scan the current combination folder at that moment.
        /// </summary>
        public void WaveWindContextMenuWasCalled()
        {
            OnPropertyChanged(() => AvailableXtractFilesList);
            OnPropertyChanged(() => AvailableFrameworkModFilesWpfList);
            OnPropertyChanged(() => AvailableMlgAndLisFilesWpfList);
            OnPropertyChanged(() => AvailableInpAndJnlAndJsonFilesWpfList);
        }

        /// <summary>
        /// The list holds the dictionary keys, that is the display names, in the dictionary's
        /// enumeration order.
        /// </summary>
        public List<string> AvailableXtractFilesList
        {
            get
            {
                Dictionary<string, string> avDictionary = AvailableXtractFiles;
                return avDictionary?.Select(file => file.Key).ToList();
            }
        }

        public Dictionary<string, string> AvailableXtractFiles
        {
            get
            {
                var result = new Dictionary<string, string>();
                try
                {
                    // Without a current combination folder that exists on disk, the result is an
                    // empty dictionary rather than null.
                    if (string.IsNullOrEmpty(ActualWaveWindCombinationFolder) || !Directory.Exists(ActualWaveWindCombinationFolder)) return result;

                    // Only top-level files matching "*R?.SIN" are listed, meaning names ending in
                    // R plus one character before .SIN. Each is keyed by its plain file name, with
                    // the full path as the value.
                    Directory
                       .GetFiles(ActualWaveWindCombinationFolder, "*R?.SIN")
                        .ToList()
                        .ForEach(@file => result.Add(Path.GetFileName(@file), @file));
                }

                catch (Exception ex)
                {
                    // On an exception, the files added up to that point are still returned.
                    Log.Error("Exception in AvailableXtractFiles Exception: ", ex);
                }

                return result;
            }
        }

        public List<string> AvailableFrameworkModFilesWpfList
        {
            get
            {
                Dictionary<string, string> avDictionary = AvailableFrameworkModFiles;
                return avDictionary?.Select(file => file.Key).ToList();
            }
        }

        public Dictionary<string, string> AvailableFrameworkModFiles
        {
            get
            {
                var result = new Dictionary<string, string>();
                try
                {
                    if (string.IsNullOrEmpty(ActualWaveWindCombinationFolder) || !Directory.Exists(ActualWaveWindCombinationFolder)) return result;

                    // FRAMEWORK.MOD is looked up through the run-folder helper only. That helper
                    // also adds a top-level copy when no entry with the same name exists yet.
                    AddFilesFromRunFolders("FRAMEWORK.MOD", result);
                }

                catch (Exception ex)
                {
                    Log.Error("Exception in AvailableFrameworkModFiles Exception: ", ex);
                }

                return result;
            }
        }

        public List<string> AvailableMlgAndLisFilesWpfList
        {
            get
            {
                Dictionary<string, string> avDictionary = AvailableMlgAndLisFiles;
                return avDictionary?.Select(file => file.Key).ToList();
            }
        }

        public Dictionary<string, string> AvailableMlgAndLisFiles
        {
            get
            {
                var result = new Dictionary<string, string>();
                try
                {
                    if (string.IsNullOrEmpty(ActualWaveWindCombinationFolder) || !Directory.Exists(ActualWaveWindCombinationFolder)) return result;

                    // The combination folder's top-level .MLG, .LIS and ApplicationsUsed.xml files
                    // are gathered first. Their entries take precedence over same-named files from
                    // the run folders, because those are added afterwards with TryAdd.
                    var allFiles =
                        Directory
                            .GetFiles(ActualWaveWindCombinationFolder, "*.MLG", SearchOption.TopDirectoryOnly)
                                .ToList();

                    allFiles.AddRange(Directory
                        .GetFiles(ActualWaveWindCombinationFolder, "*.LIS", SearchOption.TopDirectoryOnly)
                            .ToList());

                    //ApplicationsUsed.xml
                    allFiles.AddRange(Directory
                        .GetFiles(ActualWaveWindCombinationFolder, "ApplicationsUsed.xml", SearchOption.TopDirectoryOnly)
                            .ToList());

                    foreach (var @file in allFiles)
                    {
                        if (File.Exists(@file))
                        {
                            var firstUnderscoreEscaped = Path.GetFileName(@file).EscapeFirstUnderscoreForMenuItem();
                            // Add is used here, not TryAdd. An exception from it ends the scan in
                            // the catch below, which returns the entries gathered so far.
                            result.Add(firstUnderscoreEscaped, @file);
                        }
                    }

                    // The run folders are searched for the framework and core logs and listings
                    // after the top-level files have been added.
                    AddFilesFromRunFolders("FRAMEWORK.MLG", result);
                    AddFilesFromRunFolders("FRAMEWORK.LIS", result);
                    AddFilesFromRunFolders("SCORE.MLG", result);
                }

                catch (Exception ex)
                {
                    Log.Error("Exception in AvailableFrameworkModFiles Exception: ", ex);
                }
                return result;
            }
        }

        public List<string> AvailableInpAndJnlAndJsonFilesWpfList
        {
            get
            {
                Dictionary<string, string> avDictionary = AvailableInpAndJnlAndJsonFiles;
                return avDictionary?.Select(file => file.Key).ToList();
            }
        }

        public Dictionary<string, string> AvailableInpAndJnlAndJsonFiles
        {
            get
            {
                var result = new Dictionary<string, string>();
                try
                {
                    if (string.IsNullOrEmpty(ActualWaveWindCombinationFolder) || !Directory.Exists(ActualWaveWindCombinationFolder)) return result;

                    // This follows the same scheme as the log list: top-level .INP, .JNL and .json
                    // files are added first and keyed by escaped name, then the run-folder files
                    // are added.
                    var allFiles =
                        Directory
                            .GetFiles(ActualWaveWindCombinationFolder, "*.INP", SearchOption.TopDirectoryOnly)
                                .ToList();

                    allFiles.AddRange(Directory
                        .GetFiles(ActualWaveWindCombinationFolder, "*.JNL", SearchOption.TopDirectoryOnly)
                            .ToList());

                    allFiles.AddRange(Directory
                        .GetFiles(ActualWaveWindCombinationFolder, "*.json", SearchOption.TopDirectoryOnly)
                            .ToList());

                    foreach (var @file in allFiles)
                    {
                        if (File.Exists(@file))
                        {
                            var firstUnderscoreEscaped = Path.GetFileName(@file).EscapeFirstUnderscoreForMenuItem();
                            result.Add(firstUnderscoreEscaped, @file);
                        }
                    }

                    AddFilesFromRunFolders("FRAMEWORK.JNL", result);
                    AddFilesFromRunFolders("SesamCore_input.json", result);
                    // The pattern becomes "SesamCore_const*.JNL", which picks up that journal and
                    // any numbered variants whose names begin the same way.
                    AddFilesFromRunFolders(Path.GetFileNameWithoutExtension("SesamCore_const.jnl") + "*.JNL", result);
                }

                catch (Exception ex)
                {
                    Log.Error("Exception in AvailableFrameworkModFiles Exception: ", ex);
                }
                return result;
            }
        }
        /// <summary>
        /// Files are collected from the additional framework run folders first, then from the
        /// SesamCore run folders, with counts taken from the project settings. A count of 0 is used
        /// when the settings are null. Matches in the combination folder itself are added last.
        /// </summary>
        private void AddFilesFromRunFolders(string filePattern, Dictionary<string, string> result)
        {
            AddFilesFromRunFolders(filePattern, result, Model.ProjectSettings?.NumberOfAdditionalFrameworkFiles ?? 0, false);
            AddFilesFromRunFolders(filePattern, result, Model.ProjectSettings?.NumberOfAdditionalSesamCoreFiles ?? 0, true);
            foreach (var @file in Directory
                        .GetFiles(ActualWaveWindCombinationFolder, filePattern, SearchOption.TopDirectoryOnly))
            {
                var firstUnderscoreEscaped = Path.GetFileName(@file).EscapeFirstUnderscoreForMenuItem();
                // TryAdd keeps an earlier entry with the same display name, so a top-level file
                // never replaces one that is already in the result.
                result.TryAdd(firstUnderscoreEscaped, @file);
            }
        }
    }
}
