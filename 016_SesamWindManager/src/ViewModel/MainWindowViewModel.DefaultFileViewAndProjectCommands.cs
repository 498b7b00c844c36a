/*
 * Command handlers for the main window. They reset workspace input files to bundled defaults, show
 * information and the log, and launch an external viewer, a web page or Explorer. They also
 * autofill the coupled-analysis output file and folder columns, and open, create or reopen
 * workspaces. The file-reset handlers share one flow: they need ProjectFolderPath, get consent
 * from ShallExistingFileBeReplaced, delete the old file, copy the template and report in
 * ActualStatus. Exceptions are logged and shown there too. The Can* methods are command
 * predicates, and the ICommand properties have private setters, so they are assigned within this
 * class. Opening a workspace validates the chosen XML file, may restore a backup, claims the
 * folder, saves the current setup, and then hands off to OpenProject.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.AppStarter;
using MELVENIX.Sesam.Wind.Helpers.AVM;
using MELVENIX.Sesam.Wind.Helpers.Extensions;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.Resource;
using MELVENIX.Sesam.Wind.Helpers.Web;
using MELVENIX.Sesam.Wind.Helpers.Windows.File;
using MELVENIX.Sesam.Wind.Helpers.Windows.MessageWindow;
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.Logger;
using SesamWindManager.Properties;
using SesamWindManager.View;
using SesamWindModel;
using File = System.IO.File;
using Path = System.IO.Path;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using DialogResult = System.Windows.Forms.DialogResult;


namespace SesamWindManager.ViewModel
{
    public partial class MainWindowViewModel : ScalableBaseViewModel
    {
        /// <summary>
        /// Passes the template name to AskAndReplaceSestraFileWithLocalTemplate. The other Sestra
        /// handlers below differ only in the name they pass.
        /// </summary>
        private void UseDefaultSestraDynamicModalFile()
        {
            AskAndReplaceSestraFileWithLocalTemplate("SESTRA_DYNAMICMODALSUPERPOSITION.INP");
        }

        public ICommand UseDefaultSestraSpatialConvergenceFileCommand { get; private set;  }

        /// <summary>
        /// Always true, so the command is never disabled; it takes no state, which is why it can be
        /// static.
        /// </summary>
        internal static bool CanUseDefaultSestraSpatialConvergenceFile()
        {
            return true;
        }

        private void UseDefaultSestraSpatialConvergenceFile()
        {
            AskAndReplaceSestraFileWithLocalTemplate("SESTRA_SPATIALCONVERGENCE.INP");
        }

        public ICommand UseDefaultSestraSpectralConvergenceFileCommand { get; private set; }

        internal static bool CanUseDefaultSestraSpectralConvergenceFile()
        {
            return true;
        }

        private void UseDefaultSestraSpectralConvergenceFile()
        {
            AskAndReplaceSestraFileWithLocalTemplate("SESTRA_SPECTRALCONVERGENCE.INP");
        }

        public ICommand UseDefaultSestraStaticFileCommand { get; private set; }

        /// <summary>
        /// Returns true like its siblings, but it is an instance method rather than static.
        /// </summary>
        internal bool CanUseDefaultSestraStaticFile()
        {
            return true;
        }

        private void UseDefaultSestraStaticFile()
        {
            AskAndReplaceSestraFileWithLocalTemplate("SESTRA_STATIC.INP");
        }

        public ICommand UseDefaultSestraSuperElementFileCommand { get; private set; }

        internal static bool CanUseDefaultSestraSuperElementFile()
        {
            return true;
        }

        private void UseDefaultSestraSuperElementFile()
        {
            AskAndReplaceSestraFileWithLocalTemplate("SESTRA_SUPERELEMENT.INP");
        }

        public ICommand UseDefaultWajacInpFileCommand { get; private set; }

        /// <summary>
        /// templateType defaults to the enum's zero value. That value decides both which file is
        /// written and how the status message ends.
        /// </summary>
        internal void UseDefaultWajacInpFile(WajacWaveSpecification templateType = default)
        {
            // Picks the status ending by ordering against CalmSea. CalmSea itself gives ".", any
            // value below it gives " wave.", and any value above it gives " bi-directional
            // waves.".
            string GetTemplateChangeEnding(WajacWaveSpecification waveType)
            {
                return waveType switch
                {
                    WajacWaveSpecification.CalmSea => ".",
                    < WajacWaveSpecification.CalmSea => " wave.",
                    _ => " bi-directional waves.",
                };
            }

            // Without a project folder there is nothing to combine the file name with, so the call
            // returns silently and the status is unchanged.
            if (ProjectFolderPath == null)
            {
                return;
            }

            // CalmSea always writes the fixed name WAJAC_CalmSea.INP, whatever file is selected.
            // Any other type overwrites the selected file, falling back to WAJAC.INP when none is
            // selected.
            string wajacInpFile = templateType == WajacWaveSpecification.CalmSea
                ? "WAJAC_CalmSea.INP"
                : SelectedWajacInpFile ?? "WAJAC.INP";
            string path = System.IO.Path.Combine(ProjectFolderPath, wajacInpFile);
            // If the helper returns false, nothing is deleted or copied.
            bool shallExistingFileBeReplaced = ShallExistingFileBeReplaced(path);

            if (!shallExistingFileBeReplaced)
            {
                return;
            }

            try
            {
                // The old file is removed before the template copy writes the new one. If either
                // step throws, the catch puts the debug text into ActualStatus.
                FileUtils.DeleteFileIfExists(path);
                WajacInputFile.CopyTemplateWajacInpToFolder(ProjectFolderPath, wajacInpFile, templateType);

                ActualStatus =
                    $"Wajac input file {wajacInpFile} set to default for {templateType.GetDescription().ToLowerInvariant()}{GetTemplateChangeEnding(templateType)}";


                // Raised because the copy may have created a file that was not listed before, such
                // as WAJAC_CalmSea.INP, so bindings must re-read the list.
                OnPropertyChanged(() => WajacInpFilesList);
            }
            catch (Exception ex)
            {
                // Log.Debug returns formatted exception text, which is reused for both the error
                // log and the status bar.
                string debug = Log.Debug(ex);

                Log.Error($"Exception in: {nameof(UseDefaultWajacInpFile)}: {debug}");

                ActualStatus = debug;
            }
        }


        public ICommand UseDefaultWasimInpFileCommand { get; private set; }

        /// <summary>
        /// The file name comes straight from the command parameter and is used as given. Unlike the
        /// Wajac handler, no file list is refreshed afterwards.
        /// </summary>
        private void UseDefaultWasimInpFile(string wasimInpFile)
        {
            if (ProjectFolderPath == null)
            {
                return;
            }
            string fileName = wasimInpFile;
            string path = System.IO.Path.Combine(ProjectFolderPath, wasimInpFile);
            bool shallExistingFileBeReplaced = ShallExistingFileBeReplaced(path);

            if (!shallExistingFileBeReplaced)
            {
                return;
            }

            try
            {
                FileUtils.DeleteFileIfExists(path);
                WasimInputFile.CopyTemplateWasimInpToFolder(ProjectFolderPath, fileName);
                ActualStatus = $"Wasim input file {fileName} set to default";
            }
            catch (Exception ex)
            {
                string debug = Log.Debug(ex);

                Log.Error($"Exception in {nameof(UseDefaultWasimInpFile)}: {debug}");
                ActualStatus = debug;
            }
        }

        public ICommand UseDefaultInputFileCommand { get; private set; }

        /// <summary>
        /// A generic reset for any input file whose template is an embedded resource, with the file
        /// name taken from the command parameter.
        /// </summary>
        private void UseDefaultInputFile(string inputFile)
        {
            if (ProjectFolderPath == null)
            {
                return;
            }

            string path = System.IO.Path.Combine(ProjectFolderPath, inputFile);
            bool shallExistingFileBeReplaced = ShallExistingFileBeReplaced(path);

            if (!shallExistingFileBeReplaced)
            {
                return;
            }

            try
            {
                // Templates are embedded resources of the InputCreator assembly. If that assembly
                // is not loaded, nothing is deleted and a failure status is shown. Reaching one of
                // its types loads it.
                _ = typeof(WasimInputFile).Assembly;
                // Looks up the loaded assembly by exact simple name, so a renamed assembly leads
                // to the failure status branch.
                Assembly ass = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(la => la.GetName().Name == "MELVENIX.Sesam.Wind.InputCreator");

                if (ass != null)
                {
                    // The existing file is deleted only once the resource assembly is found. If
                    // CloneTemplateInputFile then returns false, ActualStatus keeps its previous
                    // text.
                    FileUtils.DeleteFileIfExists(path);
                    if (ReadResource.CloneTemplateInputFile(ProjectFolderPath, inputFile, ass))
                    {
                        ActualStatus = $"Input file {inputFile} set to default";
                    }
                }
                else
                {
                    ActualStatus = $"Failed to reset the Input file {inputFile}";
                }
            }
            catch (Exception ex)
            {
                string debug = Log.Debug(ex);

                Log.Error($"Exception in: {nameof(UseDefaultInputFile)}: {debug}");
                ActualStatus = debug;
            }
        }

        public ICommand ViewInformationCommand { get; private set; }

        internal static bool CanViewInformation(string type)
        {
            return true;
        }

        /// <summary>
        /// The type string is the command parameter. An unrecognised non-empty value still opens
        /// the window, with an empty header and empty text.
        /// </summary>
        private void ViewInformation(string type)
        {
            if (string.IsNullOrEmpty(type))
            {
                return;
            }

            string informationHeader = string.Empty;
            string informationText = string.Empty;

            if (type == "TimingInformation")
            {
                informationHeader = TimingStatusInformationText;
                // In per-load-case mode the text is a fixed rule plus the time-step text;
                // otherwise it is the prepared long timing text alone.
                if (UseSimulationLengthPerLoadCase)
                {
                    informationText = "The simulation length (specified per load case) should be greater than zero and a multiple of the time steps.";
                    informationText += System.Environment.NewLine;
                    informationText += TimingStatusTimeStepsText;
                }
                else
                {
                    informationText = TimingStatusLongText;
                }
                // The simulation-length text is appended, after a blank line, only in
                // per-load-case mode and only when it is not empty.
                if (UseSimulationLengthPerLoadCase && !string.IsNullOrEmpty(TimingStatusSimulationLengthText))
                {
                    informationText += System.Environment.NewLine;
                    informationText += System.Environment.NewLine;
                    informationText += TimingStatusSimulationLengthText;
                }

                // Validation details are added only while TimingError is set, so a valid setup
                // shows no validation section.
                if (TimingError)
                {
                    informationText += System.Environment.NewLine;
                    informationText += System.Environment.NewLine;
                    informationText += "Validation information:";
                    informationText += System.Environment.NewLine;
                    informationText += TimingStatusText;
                }
            }
            else if (type == "PileSoilInformation")
            {
                informationHeader = "Pile/Soil Information";
                informationText = PileSoilStatusLongText;
            }

            // ShowDialog blocks until the user closes the window.
            MessageWindow messageWindow = new MessageWindow(informationText, informationHeader,
                MessageBoxButton.OK, Settings.Default.WindowScaleFactor, 60);
            messageWindow.ShowDialog();
        }

        public ICommand ViewLogCommand { get; set; }

        /// <summary>
        /// Enables the command only while the log file exists, so the viewer is never opened on a
        /// missing file.
        /// </summary>
        internal static bool CanViewLog()
        {
            return LoggerFactory.LogFileExists;
        }

        private static void ViewLog()
        {
            try
            {
                Log.Info($"Opening log file: {LoggerFactory.LogOutputPath}");
                // Opens the file "SesamWindManager.log" from the log directory in the editor
                // configured in settings. The path written to the log is
                // LoggerFactory.LogOutputPath.
                StartApplication.OpenTextFileViewer(LoggerFactory.LogOutputDirectory, "SesamWindManager.log", Settings.Default.TextEditor);
            }
            catch (Exception ex)
            {
                Log.Error($"Exception in {nameof(ViewLog)} ", ex);
            }
        }

        public ICommand CheckForUpdatesCommand { get; set; }

        /// <summary>
        /// Enabled only when Cloud.HasInternetConnection reports a connection. This is re-checked
        /// each time the command system queries CanExecute.
        /// </summary>
        internal static bool CanCheckForUpdates()
        {
            return Cloud.HasInternetConnection();
        }

        /// <summary>
        /// Opens a fixed web page in the browser. Failures are only logged; ActualStatus is not
        /// touched.
        /// </summary>
        private static void CheckForUpdates()
        {
            try
            {
                const string webAdr = "https://vendor.example/knowledge-centre/sesam/";

                Log.Info($"Opening web-page: {webAdr}");
                StartApplication.OpenWebPage(webAdr, true);
            }
            catch (Exception ex)
            {
                Log.Error($"Exception in {nameof(CheckForUpdates)} ", ex);
            }
        }

        public ICommand ViewStructuralModelInXtractCommand { get; private set; }

        /// <summary>
        /// Enabled only when InstalledVersions resolves an executable for "Xtract" and
        /// StructureFile exists inside ProjectFolderPath. Any exception during these checks
        /// disables the command rather than propagating.
        /// </summary>
        internal bool CanRunViewStructuralModelInXtractCommand()
        {
            try
            {
                if (string.IsNullOrEmpty(InstalledVersions.GetExe("Xtract")))   // Xtract not installed
                {
                    return false;
                }

                if (!string.IsNullOrEmpty(ProjectFolderPath) && !string.IsNullOrEmpty(StructureFile) && File.Exists(Path.Combine(ProjectFolderPath, StructureFile)))
                {
                    return true;
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        private void ViewStructuralModelInXtract()
        {
            try
            {
                // Null folder or file values are logged as the text "null" so the message always
                // forms.
                Log.Info($"Opening Xtract with: {(ProjectFolderPath ?? "null")}, {(StructureFile ?? "null")}");
                StartApplication.StartXtract(ProjectFolderPath, StructureFile);
            }
            catch (Exception ex)
            {
                string debug = Log.Debug(ex);

                ActualStatus = $"Problems opening: '{(StructureFile ?? "null")}'. {debug}";

                Log.Error($"Exception in {nameof(ViewStructuralModelInXtract)} {debug}");
            }
        }

        public ICommand XtractCommand { get; private set; }

        /// <summary>
        /// Needs the executable plus at least one entry in AvailableXtractFiles; RunXtract relies
        /// on that entry.
        /// </summary>
        internal bool CanRunXtract()
        {
            try
            {
                return !string.IsNullOrEmpty(InstalledVersions.GetExe("Xtract")) && AvailableXtractFiles.Count > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }
        private void RunXtract()
        {
            try
            {
                // Only the key of the first available entry is opened, inside
                // ActualWaveWindCombinationFolder. If the collection is empty, First throws and
                // the catch reports it in ActualStatus.
                StartApplication.StartXtract(ActualWaveWindCombinationFolder, AvailableXtractFiles.First().Key);
            }
            catch (Exception ex)
            {
                string debug = Log.Debug(ex);

                ActualStatus = $"Problems opening: '{(ActualWaveWindCombinationFolder ?? "null")}'. {debug}";

                Log.Error($"Exception in {nameof(RunXtract)} {debug}");
            }
        }
        /// <summary>
        /// Starts in the remembered folder when it still exists, otherwise in ProjectFolderPath.
        /// The chosen start folder is written back to settings before the dialog is even shown.
        /// </summary>
        private OpenFileDialog OpenFileDialogWithThisFilter(string filter)
        {

            string path = Directory.Exists(Settings.Default.LastUsedWindFileFolder) ? Settings.Default.LastUsedWindFileFolder : ProjectFolderPath;
            Settings.Default.LastUsedWindFileFolder = path;

            OpenFileDialog dialog = new OpenFileDialog { Filter = filter, InitialDirectory = path, CheckFileExists = true };
            return dialog;
        }

        public ICommand AutofillFileNameAndFolderBasedOnFolderNameCommand { get; private set; }

        /// <summary>
        /// The three autofill handlers differ only in the option they pass to
        /// AutofillFileFolderColumnsForCoupledAnalysisAsync.
        /// </summary>
        private async Task AutofillFileNameAndFolderBasedOnFolderNameAsync(CoupledAnalysisType coupledAnalysisType)
        {
            await AutofillFileFolderColumnsForCoupledAnalysisAsync(coupledAnalysisType, AutofillCoupledAnalysisOption.FileAndFolderColumnsBasedOnMatchingLoadCaseFolderName);
        }

        public ICommand AutofillFileNameAndFolderBasedOnFileNameCommand { get; private set; }

        private async Task AutofillFileNameAndFolderBasedOnFileNameAsync(CoupledAnalysisType coupledAnalysisType)

        {
            await AutofillFileFolderColumnsForCoupledAnalysisAsync(coupledAnalysisType, AutofillCoupledAnalysisOption.FileAndFolderColumnsBasedOnMatchingLoadCaseFileName);
        }

        public ICommand AutofillFileNameCommand { get; private set; }

        private async Task AutofillFileNameAsync(CoupledAnalysisType coupledAnalysisType)

        {
            await AutofillFileFolderColumnsForCoupledAnalysisAsync(coupledAnalysisType, AutofillCoupledAnalysisOption.FileColumnBasedOnMatchingLoadCaseFileName);
        }

        public ICommand OpenCoupledAnalysisOutputFolderCommand { get; private set; }

        /// <summary>
        /// Requires a folder for the current coupled analysis type, and that folder must pass
        /// ValidCoupledAnalysisInputFilesFolder.
        /// </summary>
        internal bool CanOpenCoupledAnalysisOutputFolder()
        {
            var folder = GetCoupledAnalysisOutputFilesFolder();
            return !string.IsNullOrEmpty(folder) && ValidCoupledAnalysisInputFilesFolder(folder);
        }

        private void OpenCoupledAnalysisOutputFolder()
        {
            var coupledAnalysisOutputFilesFolder = GetCoupledAnalysisOutputFilesFolder();
            if (string.IsNullOrEmpty(coupledAnalysisOutputFilesFolder))
            {
                return;
            }
            // The folder is treated as relative to ProjectFolderPath. If the stored folder is
            // rooted, Path.Combine returns it unchanged.
            var outputFolder = Path.Combine(ProjectFolderPath, coupledAnalysisOutputFilesFolder);
            try
            {
                StartApplication.StartExplorer(outputFolder);
            }
            catch (Exception ex)
            {
                string debug = Log.Debug(ex);
                ActualStatus = $"Problems opening: '{outputFolder}'. {debug}";

                Log.Error($"Exception in:{nameof(OpenCoupledAnalysisOutputFolder)} => {debug}");
            }
        }

        /// <summary>
        /// Maps Bladed and Sima to the selected combination's matching folder property. A missing
        /// model or settings, or any other type, yields null, which callers treat as nothing to
        /// open.
        /// </summary>
        private string GetCoupledAnalysisOutputFilesFolder()
        {
            return Model?.ProjectSettings?.CoupledAnalysisType switch
            {
                CoupledAnalysisType.Bladed => SelectedWaveWindCombination?.BladedOutputFilesFolder,
                CoupledAnalysisType.Sima => SelectedWaveWindCombination?.SimaOutputFilesFolder,
                _ => null
            };
        }

        /// <summary>
        /// Lists candidate files for the analysis type on a worker thread, picks a match test from
        /// the option, then updates every selected combination in parallel. The finished status is
        /// set only after all updates end.
        /// </summary>
        private async Task AutofillFileFolderColumnsForCoupledAnalysisAsync(CoupledAnalysisType coupledAnalysisType, AutofillCoupledAnalysisOption autofillOption)
        {
            // With nothing selected, the method returns before listing files and leaves the status
            // unchanged.
            if (!SelectedWaveWindCombinations.Any())
            {
                return;
            }

            ImmutableList<(string fileName, string folderName)> files = coupledAnalysisType switch
            {
                // Those lists hold (folder, file name) pairs; they are turned to (file name, folder).
                CoupledAnalysisType.Bladed => await Task.Run(() => GetCoupledAnalysisBladedFiles().Select(f => (f.Item2, f.Item1)).ToImmutableList()),
                CoupledAnalysisType.Sima => await Task.Run(() => GetCoupledAnalysisSimaFiles().Select(f => (f.Item2, f.Item1)).ToImmutableList()),
                _ => throw new ArgumentOutOfRangeException(nameof(coupledAnalysisType), coupledAnalysisType, null)
            };
            if (files == null)
            {
                return;
            }

            // Note the pairing: the "based on file name" option tests the file part, and the
            // "based on folder name" option tests the folder part. All three tests ignore case, and
            // only the file-column option needs an exact name match. For example, with load case
            // "DLC12", the file "dlc12" matches exactly, and the folder "run_DLC12_a" matches by
            // containment.
            Func<(string fileName, string folderName), SesamWindExtensionSetUpWaveWindCombination, bool> filesFilter = autofillOption switch
            {
                AutofillCoupledAnalysisOption.FileColumnBasedOnMatchingLoadCaseFileName => (file, loadCase) => file.fileName.Equals(loadCase.Name, StringComparison.OrdinalIgnoreCase),
                AutofillCoupledAnalysisOption.FileAndFolderColumnsBasedOnMatchingLoadCaseFileName => (file, loadCase) => file.fileName.Contains(loadCase.Name, StringComparison.OrdinalIgnoreCase),
                AutofillCoupledAnalysisOption.FileAndFolderColumnsBasedOnMatchingLoadCaseFolderName => (file, loadCase) => file.folderName.Contains(loadCase.Name, StringComparison.OrdinalIgnoreCase),
                _ => throw new ArgumentOutOfRangeException(nameof(autofillOption), autofillOption, null)
            };

            // Count() re-enumerates the selection; the count shown is the number of combinations
            // that will be processed.
            ActualStatus = $"Autofill started for {SelectedWaveWindCombinations.Count()} combinations.";


            // Each parallel iteration writes only its own combination. The shared files list is
            // immutable and only read, so iterations do not interfere. For each combination the
            // first matching file in list order wins. For example, with load case "DLC1" and a
            // Contains test, files "DLC1_a" then "DLC12" both match, and "DLC1_a" is used.
            await Task.Run(() => Parallel.ForEach(SelectedWaveWindCombinations, loadCase =>
            {
                foreach (var file in files)
                {
                    if (filesFilter(file, loadCase))
                    {
                        switch (autofillOption)
                        {
                            // The file-only option fills the name and disables the folder column,
                            // leaving the stored folder value as it was.
                            case AutofillCoupledAnalysisOption.FileColumnBasedOnMatchingLoadCaseFileName:
                                {
                                    // Marks this change as coming from the autofill rather than
                                    // from a manual edit.
                                    loadCase.LastEditByUser = CoUserOrigin.CoupledAnalysisAutofill;
                                    switch (coupledAnalysisType)
                                    {
                                        case CoupledAnalysisType.Bladed:
                                            loadCase.BladedOutputFilesName = file.fileName;
                                            loadCase.BladedOutputFilesFolderEnabled = false;
                                            break;
                                        case CoupledAnalysisType.Sima:
                                            loadCase.SimaOutputFilesName = file.fileName;
                                            loadCase.SimaOutputFilesFolderEnabled = false;
                                            break;
                                    }
                                    break;
                                }
                            // Both file-and-folder options behave the same once matched: they
                            // enable the folder column and fill both name and folder.
                            case AutofillCoupledAnalysisOption.FileAndFolderColumnsBasedOnMatchingLoadCaseFileName:
                            case AutofillCoupledAnalysisOption.FileAndFolderColumnsBasedOnMatchingLoadCaseFolderName:
                                {
                                    loadCase.LastEditByUser = CoUserOrigin.CoupledAnalysisAutofill;
                                    switch (coupledAnalysisType)
                                    {
                                        case CoupledAnalysisType.Bladed:
                                            loadCase.BladedOutputFilesFolderEnabled = true;
                                            loadCase.BladedOutputFilesName = file.fileName;
                                            loadCase.BladedOutputFilesFolder = file.folderName;
                                            break;
                                        case CoupledAnalysisType.Sima:
                                            loadCase.SimaOutputFilesFolderEnabled = true;
                                            loadCase.SimaOutputFilesName = file.fileName;
                                            loadCase.SimaOutputFilesFolder = file.folderName;
                                            break;
                                    };
                                    break;
                                }
                        }
                        // Leaves the file loop after the first match, so later matches never
                        // overwrite it.
                        break;
                    }
                }
            }));
            // Reached only after the awaited Parallel.ForEach has finished every combination.
            ActualStatus = $"Autofill finished.";
        }

        public ICommand OpenProjectFolderCommand { get; private set; }

        /// <summary>
        /// Opening is blocked while any task runs or when the user has no license. The create and
        /// recent-open commands use the same guard.
        /// </summary>
        internal bool CanOpenProjectFile()
        {
            return !TasksInExecution.Any() && UserHasLicense;
        }

        /// <summary>
        /// Checks the chosen workspace in order: path length, spaces in the file name, workspace
        /// validity with optional backup restore, spaces in fixed-workspace folders, and folder
        /// claim. Only then is the current setup saved and the new one opened. Any failed check
        /// returns before the current workspace is saved.
        /// </summary>
        public void OpenProjectFile()
        {
            if (Log.IsDebugEnabled)
            {
                Log.Debug(System.Reflection.MethodInfo.GetCurrentMethod());
            }

            OpenFileDialog dialog = new OpenFileDialog
            {
                Filter = "Xml-Files|*.xml",
                InitialDirectory = ProjectFolderPath
            };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // GetFullPath normalises the chosen path so the comparison with the long-path form
                // is made on equal terms.
                string workspacePath = Path.GetFullPath(dialog.FileName);
                // If GetLongPathIfNeeded would rewrite the path, it is treated as too long.
                // Defaults are reset and the window is disabled.
                if (workspacePath != FileUtils.GetLongPathIfNeeded(workspacePath, false))
                {
                    ShowWarningAndDisableWindow(
                        "The path of the workspace is too long. Please shorten the length of the path to under 200 characters.");
                    ActualStatus =
                        "The path of the workspace is too long. Please shorten the length of the path to under 200 characters.";
                    return;
                }

                string workspaceName = Path.GetFileName(workspacePath);
                // Only the file name is checked here; spaces in folders are handled by the
                // fixed-workspace check further down.
                if (workspaceName is not null && workspaceName.Contains(' '))
                {
                    ShowWarningAndDisableWindow("File cannot contain space(s)!");
                    return;
                }

                
                // A file that is not a valid workspace may be recovered from its backup, which is
                // the path plus ProjectFileBackupExtension. Older backup extensions are handled
                // first so that backup is found.
                if (!XmlFile.IsWorkspaceFile(workspacePath))
                {
                    string bakFile = workspacePath + ProjectFileBackupExtension;
                    HandleOldBackupExtension(workspacePath, bakFile);

                    bool wasRestored = false;
                    if (File.Exists(bakFile))
                    {
                        // Restores only with the user's consent. Success is judged by
                        // re-validating the file, not by the restore call.
                        if (AskIfRestoreShallBeDone(workspacePath, bakFile))
                        {
                            RestoreSetupFile(workspacePath);
                            wasRestored = XmlFile.IsWorkspaceFile(workspacePath);
                        }
                    }

                    // Without a valid file the user sees an error window and nothing else changes;
                    // the current workspace stays open.
                    if (!wasRestored)
                    {
                        MessageWindow messageWindow = new(
                            $"The workspace cannot be opened: {workspacePath}{Environment.NewLine}See log for error details.{Environment.NewLine}",
                            "Workspace error",
                            MessageBoxButton.OK, Settings.Default.WindowScaleFactor, 60);
                        messageWindow.ShowDialog();
                        return;
                    }
                }

                if (XmlFile.PathHasSpacesAndIsNotFloatingWorkspace(workspacePath, workspacePath))
                {
                    ShowWarningAndDisableWindow("Folder cannot contain space(s) for fixed workspaces!");
                    return;
                }

                // If the folder cannot be claimed, the method returns before the current setup is
                // saved or anything is switched.
                if (!WindowsFileUtils.ClaimProject(Path.GetDirectoryName(workspacePath), IsDosMode, Settings.Default.WindowScaleFactor))
                {
                    return;
                }

                // The current workspace is saved before switching so its edits are not lost.
                SaveSetUpFile(false);
                OpenProject(workspacePath);

                // Raises the grid refresh on the UI dispatcher once the open has been started.
                RefreshViewRequired();
            }
        }

        /// <summary>
        /// Order matters: defaults are reset first, then the warning is shown, then the window is
        /// disabled and emptied.
        /// </summary>
        private void ShowWarningAndDisableWindow(string warning)
        {
            ResetToDefaultWorkspaceValues();

            ShowWarningBarAtTop(warning);

            DisableAndEmptyMainWindow();
        }

        /// <summary>
        /// Sets the workflow and workspace types back to defaults and refreshes their
        /// notifications. It does nothing when no project settings are loaded.
        /// </summary>
        private void ResetToDefaultWorkspaceValues()
        {
            if (Model?.ProjectSettings != null)
            {
                Model.ProjectSettings.WorkflowType = WorkflowType.SuperelementSequential;
                Model.ProjectSettings.WorkspaceType = WorkspaceType.Default;
                RefreshNotificationWorkflowSettings();
            }
        }


        /// <summary>
        /// Invoke runs the handlers synchronously on the UI thread, so callers on other threads
        /// wait until the grid has refreshed. It returns early when there is no subscriber.
        /// </summary>
        private void RefreshViewRequired()
        {
            if (OnRefreshGridRequired is null)
            {
                return;
            }

            Application.Current.Dispatcher.Invoke(() => { OnRefreshGridRequired?.Invoke(this, EventArgs.Empty); });
        }

        public ICommand CreateNewProjectCommand { get; private set; }

        internal bool CanCreateNewProject()
        {
            return !TasksInExecution.Any() && UserHasLicense;
        }

        /// <summary>
        /// The dialog is prefilled with the configured project root. Cancelling returns before the
        /// current setup is saved.
        /// </summary>
        public void CreateNewProject()
        {
            if (Log.IsDebugEnabled)
            {
                Log.Debug(System.Reflection.MethodInfo.GetCurrentMethod());
            }

            NewWorkspaceViewModel newWorkspaceViewModel = new(Model.ProjectSettings);
            NewWorkspace newWorkspace = new(newWorkspaceViewModel)
            {
                WorkspaceName = Settings.Default.ProjectRoot
            };
            bool? result = newWorkspace.ShowDialog();
            if (!result.GetValueOrDefault())
            {
                return;
            }

            SaveSetUpFile(false);
            try
            {
                // Forces an .xml extension, so "Wind" becomes "Wind.xml" and "Wind.txt" becomes
                // "Wind.xml".
                SetupFileName = Path.ChangeExtension(newWorkspace.FileName, ".xml");
                // A trailing separator is trimmed before combining, so a folder ending with a
                // separator and the same folder without one give the same workspace path.
                var directoryOfWorkspace = newWorkspace.WorkspaceName.TrimEnd(Path.DirectorySeparatorChar);
                var newWorkspacePath = Path.Combine(directoryOfWorkspace, SetupFileName);
                if (File.Exists(newWorkspacePath))
                {
                    MessageWindow messageWindow = new(
                        $"This workspace already exists.{Environment.NewLine}{Environment.NewLine}Do you want to overwrite?{Environment.NewLine}{Environment.NewLine}" +
                        $"Press Yes to overwrite. Press No to open existing project. Press Cancel to exit.",
                        "Workspace exists",
                        MessageBoxButton.YesNoCancel, Settings.Default.WindowScaleFactor, 60);
                    messageWindow.ShowDialog();

                    // Cancel stops, No opens the existing workspace instead, and Yes or OK delete
                    // the existing file so creation continues.
                    switch (messageWindow.Result)
                    {
                        case MessageBoxResult.Cancel:
                            return;
                        case MessageBoxResult.No:
                            OpenProjectAsync(directoryOfWorkspace, SetupFileName, ProjectFile, false, true);
                            return;
                        case MessageBoxResult.OK:
                        case MessageBoxResult.Yes:
                            File.Delete(newWorkspacePath);
                            break;
                    }
                }

                // The previous ProjectFile is captured before the new folder replaces
                // ProjectFolderPath, so it can be released afterwards.
                var oldWorkspaceFolder = ProjectFile;
                WaveWindCombinations.Clear();

                // Sets ProjectFolderPath, with a trailing separator, to the new folder before the
                // setup file is written there.
                CreateNewProjectFolder(directoryOfWorkspace);

                CreateEmptySetupFile(newWorkspacePath, newWorkspaceViewModel.SelectedWorkspaceType, newWorkspaceViewModel.SelectedStructureType, newWorkspaceViewModel.SelectedWorkflowType, newWorkspaceViewModel.SelectedCoupledAnalysisType);

                OpenProjectAsync(directoryOfWorkspace, SetupFileName, oldWorkspaceFolder, false, true);

                // The previous workspace is released only when it differs from the new project
                // folder path.
                if (oldWorkspaceFolder != ProjectFolderPath)
                {
                    FileUtils.ReleaseProject(oldWorkspaceFolder);
                }
            }
            catch (Exception ex)
            {
                Log.Error("Exception in: CreateNewProject => ", ex);
            }
        }

        /// <summary>
        /// Creates the folder if needed and stores it with a trailing separator, so "D:\Wind"
        /// becomes "D:\Wind\". On failure the error is logged and ProjectFolderPath keeps its old
        /// value.
        /// </summary>
        internal void CreateNewProjectFolder(string folder)
        {
            if (Log.IsDebugEnabled)
            {
                Log.Debug(System.Reflection.MethodInfo.GetCurrentMethod());
            }

            try
            {
                FileUtils.EnsureDirectoryExists(folder);
                ProjectFolderPath = $"{folder}{Path.DirectorySeparatorChar}";
            }
            catch (Exception ex)
            {
                Log.Error("Exception in: CreateNewProjectFolder => ", ex);
            }
        }

        public ICommand OpenRecentProjectCommand { get; private set; }

        internal bool CanOpenRecentProject()
        {
            return !TasksInExecution.Any() && UserHasLicense;
        }


        private void OpenRecentProject()
        {
            // Opens the most recently used workspace other than the open one, as a click on a
            // recent workspace does.
            var recentProject = Properties.Settings.Default.LastUsedProjects?.Cast<string>().FirstOrDefault(p => p != ProjectFile && File.Exists(p));
            if (recentProject != null)
            {
                // Saves the current workspace before switching, as opening a chosen file does.
                SaveSetUpFile();
                OpenProject(recentProject);
            }
        }

        public ICommand CopyWorkspaceToClipboardCommand { get; private set; }

        /// <summary>
        /// Needs an existing project folder, an enabled main window and no running tasks.
        /// </summary>
        internal bool CanCopyWorkspaceToClipboard()
        {
            return Directory.Exists(ProjectFolderPath) && MainWindowFieldsEnabled && !TasksInExecution.Any();
        }

        /// <summary>
        /// Splits the path into folder and file name and starts OpenProjectAsync. The previous
        /// workspace is released inside it only when a project folder was already set. isOpened is
        /// set by the continuation once the task ends in any state.
        /// </summary>
        internal void OpenProject(string projectFile)
        {
            try
            {
                bool releasePrevious = !string.IsNullOrEmpty(ProjectFolderPath);
                string oldProject = ProjectFile;
                bool isOpened = false;
                OpenProjectAsync(Path.GetDirectoryName(projectFile), Path.GetFileName(projectFile), oldProject, releasePrevious, true)
                           .ContinueWith(_ => isOpened = true);
                // Compares the previous workspace with ProjectFolderPath as it stands right after
                // the open was started.
                if (!string.IsNullOrEmpty(oldProject) && oldProject != ProjectFolderPath)
                {
                    FileUtils.ReleaseProject(oldProject);
                }

                // Outside DOS mode the method returns at once and the open continues
                // asynchronously.
                if (!IsDosMode)
                {
                    return;
                }

                // In DOS mode the thread polls once a second for up to 60 seconds for the open to
                // finish, then continues even if it has not.
                DateTime endTime = DateTime.Now.AddSeconds(60);
                while (!isOpened && DateTime.Now < endTime)
                {
                    Log.Error($"Opening Project delayed. Waiting for {endTime - DateTime.Now} sec. in increments");
                    Thread.Sleep(TimeSpan.FromSeconds(1));
                }

                if (!isOpened)
                {
                    Log.Error($"Still not opened, but we continue on time-out");
                }
            }
            catch (Exception ex)
            {
                // If starting the open throws, the workflow and workspace types fall back to their
                // defaults before the error is logged.
                ResetToDefaultWorkspaceValues();
                Log.Error("Exception in: OpenProject => ", ex);
            }
        }
    }
}
