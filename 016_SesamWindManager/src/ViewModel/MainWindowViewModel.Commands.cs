/*
 * Partial view-model command logic with three jobs: checks that can block superelement and
 * convergence runs, saving of result reports and the project setup file, and choosing input files.
 * Most pickers open a file or folder dialog, copy or point to the chosen file relative to
 * ProjectFolderPath, and record the name on SelectedWaveWindCombination, so that combination and
 * the project folder are the shared state. Last-used folders are kept in Settings.Default between
 * sessions. Zip conversion first collects candidate files on a background task, then confirms with
 * the user, packs each file sequentially, and finally rewrites the file names on the selected
 * combinations.
 */
using System;
using SesamWindModel;
using MELVENIX.Sesam.Wind.Common;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.Model;
using MELVENIX.Sesam.Wind.Helpers.Windows;
using MELVENIX.Sesam.Wind.Helpers.Windows.File;
using SesamWindManager.Properties;
using MELVENIX.Sesam.Wind.Helpers.Windows.MessageWindow;
using Environment = System.Environment;
using File = System.IO.File;
using Path = System.IO.Path;

namespace SesamWindManager.ViewModel
{
    public partial class MainWindowViewModel
    {
        /// <summary>
        /// Returns true, meaning the run must not start, only when all hold: Spatial Convergence is
        /// requested, seismic is on, boundary conditions are turned into supernodes, and neither
        /// DOS mode is active. Only then is the error dialog shown. In either DOS mode the check
        /// returns false and the run is not blocked by it.
        /// </summary>
        private bool DoNotStartSpatialConversionIfConvertPrescribedSupports(SuperelementFormatType superelementFormatType)
        {
            if (superelementFormatType != SuperelementFormatType.SpatialConvergence)
            {
                return false;
            }

            if (!UseSeismic)
            {
                return false;
            }

            if (!Model.General.ChangeBoundaryConditionsIntoSupernodes)
            {
                return false;
            }

            if (IsDosMode)
            {
                return false;
            }

            if (IsDosAndCloudMode)
            {
                return false;
            }

            var messageWindow = new MessageWindow(
                "Spatial Convergence run cannot be used in combination with the Superelement Seismic option Convert Prescribed Supports to Interface Nodes.",
                "Spatial Convergence Error", MessageBoxButton.OK, Settings.Default.WindowScaleFactor, 60);
            messageWindow.ShowDialog();
            return true;
        }

        /// <summary>
        /// Returns true, blocking the run, for every format except Superelement and None when
        /// multiple loading points are set. The dialog is suppressed in DOS modes, but the method
        /// still returns true there.
        /// </summary>
        private bool DoNotStartSuperelementConversionWhenMultipleLoadingPoints(SuperelementFormatType formatType)
        {
            if (formatType == SuperelementFormatType.Superelement || formatType == SuperelementFormatType.None)
            {
                return false;
            }

            if (!IsWindNodeMultipleLoadPoints)
            {
                return false;
            }

            // Picks the wording of the error text. For example, SpectralConvergence gives "Unable
            // to run Spectral Convergence when ...", and any other blocked format falls back to
            // "Superelement conversion".
            string startType;
            if (formatType == SuperelementFormatType.SpatialConvergence)
            {
                startType = "Spatial Convergence";
            }
            else if (formatType == SuperelementFormatType.SpectralConvergence)
            {
                startType = "Spectral Convergence";
            }
            else
            {
                startType = "Superelement conversion";
            }

            var messageWindow = new MessageWindow(
                $"Unable to run {startType} when Interface Point is set to Multiple Loading Points.", "Superelement Error", MessageBoxButton.OK, Settings.Default.WindowScaleFactor, 60);
            // The block is reported as true even when no dialog can be shown.
            if (!(IsDosMode || IsDosAndCloudMode))
            {
                messageWindow.ShowDialog();
            }

            return true;
        }

        /// <summary>
        /// Returns true when the run may continue. DOS mode skips the check. A count above zero
        /// passes silently. Zero or a negative count asks the user, and continues only if OK is
        /// chosen.
        /// </summary>
        private bool CheckRunSuperelementInternalModes()
        {
            if (IsDosMode)
            {
                return true;
            }

            if (NumberOfInternalModesForSuperelement > 0)
            {
                return true;
            }

            var messageWindow = new MessageWindow(
                "Invalid number of Internal Modes specified. The value must be greater than 0." + Environment.NewLine + Environment.NewLine + "Do you want to continue?",
                "Invalid number of Internal Modes",
                MessageBoxButton.OKCancel,
                Settings.Default.WindowScaleFactor, 60);
            messageWindow.ShowDialog();
            return messageWindow.Result == MessageBoxResult.OK;
        }

        public ICommand SaveFloatingFlsResultsReportCommand { get; private set; }

        /// <summary>
        /// Drives the enabled state of SaveFloatingFlsResultsReportCommand.
        /// </summary>
        internal bool CanSaveFloatingFlsResultsReport()
        {
            return FloatingFlsResultsAvailable;
        }


        public ICommand SaveReportCommand { get; private set; }

        /// <summary>
        /// Each report family maps to its own result flag. FLS needs any FLS results and ULS member
        /// needs member check results. Anything else is enabled only if it is a punch report and
        /// punch results exist, so an unknown type is disabled.
        /// </summary>
        internal bool CanShowSaveReportDialog(string reportType)
        {
            if (ReportTypeIsFls(reportType))
            {
                return HasAnyFlsResults;
            }

            if (ReportTypeIsUlsMember(reportType))
            {
                return HasUlsMemberCheckResults;
            }

            return ReportTypeIsUlsPunch(reportType) && HasUlsPunchCheckResults;
        }

        /// <summary>
        /// Floating structures can only save an FLS report, and only when floating FLS results
        /// exist. Fixed structures save any report type. Every other combination does nothing.
        /// </summary>
        private void ShowSaveReportDialog(string reportType)
        {
            // Compares the literal "FLS", whereas CanShowSaveReportDialog uses ReportTypeIsFls.
            if (reportType == "FLS" && Model.ProjectSettings.StructureType.Equals(StructureType.Floating) &&
                FloatingFlsResultsAvailable)
            {
                AskUserAndSaveFloatingFlsResultsReport();
                return;
            }

            if (Model.ProjectSettings.StructureType.Equals(StructureType.Fixed))
            {
                SaveFixedResultsReport(reportType);
            }
        }

        /// <summary>
        /// The file name is suggested from the report type, for example "ULS check report".
        /// Cancelling the dialog writes nothing.
        /// </summary>
        private void SaveFixedResultsReport(string reportType)
        {
            var saveFileDialog = new SaveFileDialog
            {
                Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*",
                InitialDirectory = projectFolderPath,
                FileName = reportType + " check report",
                RestoreDirectory = true
            };
            if (saveFileDialog.ShowDialog() != DialogResult.OK) return;
            SaveFixedWorkspaceReportToFile(saveFileDialog.FileName, reportType);
        }

        public ICommand SaveSetUpFileCommand { get; private set; }

        /// <summary>
        /// Enabled only when the project folder exists on disk and the main window fields are
        /// enabled.
        /// </summary>
        internal bool CanSaveSetUpFile(bool isClosing = false)
        {
            return Directory.Exists(ProjectFolderPath) && MainWindowFieldsEnabled;
        }

        /// <summary>
        /// Order matters here. The project is claimed first, then the existing setup file is backed
        /// up before it is overwritten. After that the model is written, folders are renamed for
        /// changed load case names, and deleted combinations and undo history are purged. User
        /// settings are persisted last.
        /// </summary>
        internal void SaveSetUpFile(bool isClosing = false)
        {
            if (Log.IsDebugEnabled) Log.Debug(MethodBase.GetCurrentMethod()?.Name ?? "");
            // Returns silently, without saving, while the fields are disabled or when the project
            // cannot be claimed.
            if (!MainWindowFieldsEnabled) return;
            if (!WindowsFileUtils.ClaimProject(ProjectFolderPath, IsDosMode, Settings.Default.WindowScaleFactor)) return;

            CreateBackUpOfSetupFile(ProjectFile);

            // The setup file is rewritten only when a project file name is set. The folder
            // renaming and purge steps below still run when it is not.
            if (ProjectFile != "") UpdateModelAndSetupFile(ProjectFile, isClosing);
            UpdateFolderNamesWhenLoadCaseNameHasChanged();
            PurgeDeletedWaveWindCombinationsAndEmptyUndoStack();

            if (Log.IsDebugEnabled) Log.Debug(MethodBase.GetCurrentMethod()?.Name + " - Splice.inp = " + SpliceInputFile);

            Settings.Default.Save();
        }

        /// <summary>
        /// The backup is made only if the current file deserializes, so a file that cannot be read
        /// does not overwrite the previous backup. The copy overwrites any older backup. Its name
        /// is the project file name with ProjectFileBackupExtension appended.
        /// </summary>
        internal void CreateBackUpOfSetupFile(string projectFile)
        {
            try
            {
                (SesamWindExtensionSetUp? original, string msg) deserialized = ModelFile.DeserializeSetupFile(projectFile);
                // The tuple gives the parsed setup, or null, plus a message. A null setup is
                // turned into an exception so it ends in the same catch as I/O errors.
                SesamWindExtensionSetUp original = deserialized.original;
                string msg = deserialized.msg;
                if (original != null)
                {
                    File.Copy(projectFile, projectFile + ProjectFileBackupExtension, true);
                }
                else
                {
                    throw new Exception("Unable to open " + projectFile + ", deserialize failure: " + msg);
                }
            }
            catch (Exception)
            {
                // Every failure, whether parsing or copying, is reduced to this status text; the
                // exception message is not shown.
                ActualStatus = "Could not create backup of the setup file.";
            }
        }

        public ICommand SelectBladedInputFileCommand { get; private set; }

        /// <summary>
        /// Needs an existing project folder and a selected combination to attach the file to.
        /// </summary>
        internal bool CanSelectBladedInputFile()
        {
            return Directory.Exists(ProjectFolderPath) && SelectedWaveWindCombination != null;
        }

        private void SelectBladedInputFile()
        {
            var openFileDialog = OpenFileDialogWithThisFilter("Bladed files (.in)|*.in");
            if (openFileDialog.ShowDialog() == DialogResult.OK)
                SetThisFileAsBladedInputFileAndImportTheFileToProjectFolder(openFileDialog.FileName);
        }

        /// <summary>
        /// Copies the chosen Bladed file into the project folder under its own file name and stores
        /// only that bare name on the selected combination. Errors are logged and leave the
        /// combination unchanged.
        /// </summary>
        private void SetThisFileAsBladedInputFileAndImportTheFileToProjectFolder(string fullPath)
        {
            try
            {
                string destFileName = Path.GetFileName(fullPath);
                if (destFileName == null) return;

                // The destination is built from the project root and the bare file name through
                // FileUtils.GetValidatedPathUnderRoot.
                string dest = FileUtils.GetValidatedPathUnderRoot(ProjectFolderPath, destFileName);
                // Remembers the source folder so later wind-type pickers start there.
                Settings.Default.LastUsedWindFileFolder = Path.GetDirectoryName(fullPath);

                string source = fullPath;

                // When the file already sits at the destination path (ordinal string comparison),
                // no copy is made.
                if (!source.Equals(dest))
                {
                    WindowsFileUtils.ReplaceTargetFileWithSourceFile(source, dest, Settings.Default.WindowScaleFactor);
                }

                // The copy has already happened at this point, so a missing combination only skips
                // the name assignment.
                if (SelectedWaveWindCombination == null) return;
                SelectedWaveWindCombination.BladedInputFile = destFileName;
            }
            catch (Exception e)
            {
                Log.Error("Exception in " + MethodBase.GetCurrentMethod()?.Name + " Exception: ", e);
            }
        }

        public ICommand SelectFileCommand { get; private set; }
        public static bool CanSelectFile(string fileExtensions)
        {
            return true;
        }
        /// <summary>
        /// The first '|' segment of the filter string is also used as a key to decide which output
        /// fields receive the selection. For example, a filter that starts with "SimaOutputFiles|"
        /// sets the Sima folder and name. A key that is not recognised selects nothing.
        /// </summary>
        private void SelectFile(string fileExtensions)
        {
            try
            {
                var firstFileExtension = fileExtensions.Split('|').FirstOrDefault();
                if (string.IsNullOrEmpty(firstFileExtension)) return;
                // The coupled-analysis output folder is both the preferred start folder and the
                // reference for the InvalidInputPath check. If it is missing, the dialog starts in
                // the project folder.
                string initialDirectory = CoupledAnalysisOutputFolder;
                var openFileDialog = new OpenFileDialog
                {
                    Filter = fileExtensions,
                    InitialDirectory = Directory.Exists(initialDirectory) ? initialDirectory : ProjectFolderPath
                };
                if (openFileDialog.ShowDialog() != DialogResult.OK) return;

                string folderName = CreateRelativePathAndSetIfSelectedPathIsInsideTheProjectFolder(
                    initialDirectory, Path.GetDirectoryName(openFileDialog.FileName));

                // Only the base name without extension is stored. The folder is stored separately,
                // relative to the project.
                string fileName = Path.GetFileNameWithoutExtension(openFileDialog.FileName);

                switch (firstFileExtension)
                {
                    case "BladedOutputFiles":
                        SelectedWaveWindCombination.BladedOutputFilesFolder = folderName;
                        SelectedWaveWindCombination.BladedOutputFilesName = fileName;
                        // The file picker passes false to this call, while SelectFolder passes
                        // true for a folder selection.
                        ForResponseReconstructionSetSimulationLengthPerDlc(false);
                        break;
                    case "SimaOutputFiles":
                        SelectedWaveWindCombination.SimaOutputFilesFolder = folderName;
                        SelectedWaveWindCombination.SimaOutputFilesName = fileName;
                        ForResponseReconstructionSetSimulationLengthPerDlc(false);
                        break;
                }
            }
            catch (Exception e)
            {
                // Any exception, including one from a null filter string, ends here. It is shown
                // in the status bar with the filter text, or the word null, and logged.
                string msg = Log.Debug(e);
                ActualStatus = @"Problems selecting files for extensions: '" + (fileExtensions ?? @"null") + @"'. " + msg;
                Log.Error("Exception in SelectFile " + msg);
            }
        }

        /// <summary>
        /// Flags the selected combination as having an invalid input path when the reference folder
        /// is empty, nothing was selected, or the selection does not start with the reference
        /// folder (case-insensitive). For example, reference C:\P\Out with selection C:\P\Out\Run1
        /// is valid. The return value is the selection relative to ProjectFolderPath, without a
        /// trailing separator.
        /// </summary>
        private string CreateRelativePathAndSetIfSelectedPathIsInsideTheProjectFolder(string inputFilesFolderPath,
            string selectedPath)
        {
            SelectedWaveWindCombination.InvalidInputPath = string.IsNullOrEmpty(inputFilesFolderPath) ||
                                                            (selectedPath == null) ||
                                                            !selectedPath.StartsWith(inputFilesFolderPath,
                                                                StringComparison.InvariantCultureIgnoreCase);
            return FileUtils.MakeRelativePath(ProjectFolderPath, selectedPath, true).TrimEnd(Path.DirectorySeparatorChar);
        }

        public ICommand SelectFolderCommand { get; private set; }

        internal bool CanSelectFolder(CoupledAnalysisType context)
        {
            return true;
        }

        /// <summary>
        /// Without a selected combination nothing happens. If the project folder is missing,
        /// initialDirectory stays empty, so any selection is flagged as an invalid input path.
        /// </summary>
        private void SelectFolder(CoupledAnalysisType context)
        {
            if (SelectedWaveWindCombination == null) return;
            string initialDirectory = string.Empty;
            var folderDlg = new FolderBrowserDialog();
            if (!string.IsNullOrEmpty(ProjectFolderPath) && Directory.Exists(ProjectFolderPath))
            {
                initialDirectory = CoupledAnalysisOutputFolder;
                if (Directory.Exists(initialDirectory))
                    folderDlg.SelectedPath = initialDirectory;
            }

            if (folderDlg.ShowDialog() != DialogResult.OK) return;
            string folderName = CreateRelativePathAndSetIfSelectedPathIsInsideTheProjectFolder(initialDirectory, folderDlg.SelectedPath);
            // Only the folder is updated here; the stored output file name is kept. Other analysis
            // types leave the combination untouched, but the invalid-path flag has already been
            // set.
            switch (context)
            {
                case CoupledAnalysisType.Bladed:
                    SelectedWaveWindCombination.BladedOutputFilesFolder = folderName;
                    ForResponseReconstructionSetSimulationLengthPerDlc (true);
                    break;
                case CoupledAnalysisType.Sima:
                    SelectedWaveWindCombination.SimaOutputFilesFolder = folderName;
                    ForResponseReconstructionSetSimulationLengthPerDlc (true);
                    break;
            }
        }
        public ICommand SelectInterfaceDisplacementFileCommand { get; private set; }

        /// <summary>
        /// Enabled only for displacement-controlled projects with an existing folder and a selected
        /// combination.
        /// </summary>
        internal bool CanSelectInterfaceDisplacementFile()
        {
            return Directory.Exists(ProjectFolderPath) && SelectedWaveWindCombination != null && Model.ProjectSettings.DisplacementControlledAnalysis;
        }

        private void SelectInterfaceDisplacementFile()
        {
            if (Log.IsDebugEnabled) Log.Debug(MethodBase.GetCurrentMethod()?.Name ?? "");

            // Falls back to the project folder when the remembered folder no longer exists, and
            // writes the fallback back to settings.
            var initialDirectory = Directory.Exists(Settings.Default.LastUsedWindFileFolder)
                ? Settings.Default.LastUsedWindFileFolder
                : ProjectFolderPath;

            Settings.Default.LastUsedWindFileFolder = initialDirectory;

            if (Log.IsDebugEnabled) Log.Debug("Settings: " + Settings.Default.LastUsedWindFileFolder + ", Selected: " + initialDirectory);

            var openFileDialog = new OpenFileDialog
            {
                Filter = Resources.InterfaceDisplacementFileFilterPattern,
                InitialDirectory = initialDirectory,
                CheckFileExists = true
            };

            if (openFileDialog.ShowDialog() == DialogResult.OK)
                SetThisFileAsInterfaceDisplacementFileForTheSelectedWaveWindCombination(openFileDialog.FileName);
        }

        /// <summary>
        /// When SaveReplaceFile returns true the method stops without assigning a file. Otherwise
        /// the name it reports is stored on the selected combination. Errors are logged only.
        /// </summary>
        private void SetThisFileAsInterfaceDisplacementFileForTheSelectedWaveWindCombination(string fullPath)
        {
            try
            {
                if (SaveReplaceFile(fullPath, out var destFileName)) return;

                if (SelectedWaveWindCombination == null) return;
                SelectedWaveWindCombination.InterfaceDisplacementFile = destFileName;
            }
            catch (Exception e)
            {
                Log.Error("Exception in: SetThisFileAsInterfaceDisplacementFileForTheSelectedWaveWindCombination Exception: ", e);
            }
        }

        public ICommand SelectResultsInputFileCommand { get; private set; }

        internal bool CanSelectResultsInputFile()
        {
            return Directory.Exists(ProjectFolderPath) && SelectedWaveWindCombination != null;
        }

        private void SelectResultsInputFile()
        {
            var openFileDialog = OpenFileDialogWithThisFilter(Resources.ResultFileFilterPattern);
            if (openFileDialog.ShowDialog() == DialogResult.OK)
                SetThisFileAsResultFileAndImportTheFileToProjectFolder(openFileDialog.FileName);
        }

        /// <summary>
        /// Same flow as the Bladed import: copy into the project folder unless the file is already
        /// there, remember the source folder, then store the bare file name as the combination's
        /// result input file.
        /// </summary>
        internal void SetThisFileAsResultFileAndImportTheFileToProjectFolder(string sourceFullPath)
        {
            try
            {
                string destFileName = Path.GetFileName(sourceFullPath);
                if (destFileName == null) return;

                string dest = FileUtils.GetValidatedPathUnderRoot(ProjectFolderPath, destFileName);
                Settings.Default.LastUsedWindFileFolder = Path.GetDirectoryName(sourceFullPath);


                if (!sourceFullPath.Equals(dest))
                {
                    WindowsFileUtils.ReplaceTargetFileWithSourceFile(sourceFullPath, dest, Settings.Default.WindowScaleFactor);
                }

                if (SelectedWaveWindCombination == null) return;
                SelectedWaveWindCombination.ResultInputFile = destFileName;
            }
            catch (Exception e)
            {
                Log.Error("Exception in " + MethodBase.GetCurrentMethod()?.Name + ": ", e);
            }
        }


        public ICommand SelectSeismicFileCommand { get; private set; }

        /// <summary>
        /// Disabled when there are no project settings, no existing project folder, no selected
        /// combination, or seismic is not in use.
        /// </summary>
        private bool CanSelectSeismicFile(bool seismicDisplacementFile)
        {
            if (Model?.ProjectSettings == null) return false;
            if (!Directory.Exists(ProjectFolderPath) || SelectedWaveWindCombination == null) return false;
            if (DoNotUseSeismic) return false;

            return true;
        }

        /// <summary>
        /// One command serves both seismic file kinds. The flag picks the filter and, later, which
        /// field is set. Both kinds share one remembered folder.
        /// </summary>
        private void SelectSeismicFile(bool selectSeismicDisplacementFile)
        {
            if (Log.IsDebugEnabled) Log.Debug(MethodBase.GetCurrentMethod()?.Name ?? "");

            var initialDirectory = Directory.Exists(Settings.Default.LastUsedSeismicAccelerationFileFolder)
                                                  ? Settings.Default.LastUsedSeismicAccelerationFileFolder
                                                  : ProjectFolderPath;

            Settings.Default.LastUsedSeismicAccelerationFileFolder = initialDirectory;

            if (Log.IsDebugEnabled) Log.Debug("Settings: " + Settings.Default.LastUsedSeismicAccelerationFileFolder + ", Selected: " + initialDirectory);

            var filter = selectSeismicDisplacementFile
                    ? Resources.SeismicDisplacementFileFilterPattern
                    : Resources.SeismicAccelerationFileFilterPattern;

            var openFileDialog = new OpenFileDialog
            {
                Filter = filter,
                InitialDirectory = initialDirectory,
                CheckFileExists = true
            };

            if (openFileDialog.ShowDialog() == DialogResult.OK)
                SetThisFileAsSeismicFileForTheSelectedWaveWindCombination(openFileDialog.FileName, selectSeismicDisplacementFile);
        }

        /// <summary>
        /// Unlike the Bladed and result imports, this always calls the copy helper, even when the
        /// source already lies at the destination path. The bool decides whether the displacement
        /// field or the acceleration field gets the bare file name.
        /// </summary>
        private void SetThisFileAsSeismicFileForTheSelectedWaveWindCombination(string fullPath,
                                                                                        bool isSeismicDisplacementFile)
        {
            try
            {
                string destFileName = Path.GetFileName(fullPath);
                if (destFileName == null) return;

                string dest = FileUtils.GetValidatedPathUnderRoot(ProjectFolderPath, destFileName);
                Settings.Default.LastUsedSeismicAccelerationFileFolder = Path.GetDirectoryName(fullPath);

                WindowsFileUtils.ReplaceTargetFileWithSourceFile(fullPath, dest, Settings.Default.WindowScaleFactor);

                if (SelectedWaveWindCombination == null) return;
                if (isSeismicDisplacementFile)
                    SelectedWaveWindCombination.SeismicDisplacementInputFile = destFileName;
                else
                    SelectedWaveWindCombination.SeismicAccelerationInputFile = destFileName;
            }
            catch (Exception e)
            {
                Log.Error("Exception in: SetThisFileAsSeismicFileForTheSelectedWaveWindCombination Exception: ", e);
            }
        }

        public ICommand SelectWindFileCommand { get; private set; }
        internal bool CanSelectWindFile()
        {
            // Enabled only for force-controlled projects with an existing folder and a selected
            // combination.
            return Directory.Exists(ProjectFolderPath) && SelectedWaveWindCombination != null && Model.ProjectSettings.ForceControlledAnalysis;
        }

        private void SelectWindFile()
        {
            if (Log.IsDebugEnabled) Log.Debug(MethodBase.GetCurrentMethod()?.Name ?? "");

            // Same fallback as the other pickers: the remembered folder is used only if it still
            // exists.
            var initialDirectory = Directory.Exists(Settings.Default.LastUsedWindFileFolder) ? Settings.Default.LastUsedWindFileFolder : ProjectFolderPath;

            Settings.Default.LastUsedWindFileFolder = initialDirectory;

            if (Log.IsDebugEnabled) Log.Debug("Settings: " + Settings.Default.LastUsedWindFileFolder + ", Selected: " + initialDirectory);

            var openFileDialog = new OpenFileDialog
            {
                Filter = Resources.WindfileFileFilterPattern,
                InitialDirectory = initialDirectory,
                CheckFileExists = true
            };

            if (openFileDialog.ShowDialog() == DialogResult.OK) SetThisFileAsWindFileForTheSelectedWaveWindCombination(openFileDialog.FileName);
        }

        /// <summary>
        /// Collects candidates off the UI thread into three bags: files to convert, files with an
        /// unexpected extension, and files that do not exist. It then builds a report and, when
        /// needed, asks the user. The returned string is the report text in every path, whether the
        /// user cancels, nothing is found, or conversion completes.
        /// </summary>
        internal async Task<string> ConvertFilesToZipAsync(FileType fileType)
        {
            WaveWindTabProgressBarText = "Converted to ZIP";
            WaveWindTabProgressBarIsValue = 0;

            var listOfFilesToConvert = new ConcurrentBag<string>();
            var listOfFilesWithWrongExtensions = new ConcurrentBag<string>();
            var listOfFilesThatDoNotExist = new ConcurrentBag<string>();

            // Runs on a thread-pool task because gathering the file lists touches the disk. The
            // bags are passed by ref, so the helper may replace them.
            await Task.Run(() => { GetListOfFilesToConvertToZip(fileType, ref listOfFilesToConvert, ref listOfFilesWithWrongExtensions, ref listOfFilesThatDoNotExist); });

            string message = string.Empty;

            MessagesForFilesWithWrongExtensions(listOfFilesWithWrongExtensions, ref message);
            MessagesForFilesThatDoNotExist(listOfFilesThatDoNotExist, ref message);

            message += Environment.NewLine;
            MessageBoxButton messageBoxButton = MessageBoxButton.OKCancel;
            // The OK/Cancel wording is used only when something could be converted. If only
            // missing files, or none at all, were found, a single OK button is shown.
            if (listOfFilesToConvert.Any() || listOfFilesWithWrongExtensions.Any())
            {
                message = message + "Selecting 'OK' will convert all selected files to zip." + Environment.NewLine;
                message += "Selecting 'Cancel' will not convert any files.";
            }
            else
            {
                messageBoxButton = MessageBoxButton.OK;
                message += "Found no files that can be converted.";
            }

            // The dialog is skipped only in the clean case: at least one convertible file, no
            // wrong extensions and no missing files. Any other case goes to the dialog, including
            // finding nothing at all.
            if ((listOfFilesToConvert.Any() && !listOfFilesWithWrongExtensions.Any() && !listOfFilesThatDoNotExist.Any()) == false)
            {
                // Only the Sesam app style shows the dialog. In other styles, files with wrong
                // extensions are not added and conversion proceeds with the clean list only.
                if (ActualAppStyle == AppStyle.Sesam)
                {
                    var messageWindow = new MessageWindow(message, "File errors", messageBoxButton, Settings.Default.WindowScaleFactor, 60);
                    messageWindow.ShowDialog();
                    if (messageWindow.Result == MessageBoxResult.OK)
                    {
                        foreach (var file in listOfFilesWithWrongExtensions)
                        {
                            // On OK, wrong-extension files join the conversion list. The extension
                            // is corrected inside the zip, according to the report text. Contains
                            // avoids adding the same path twice.
                            if (listOfFilesToConvert.Contains(file) == false) listOfFilesToConvert.Add(file);
                        }
                    }
                    else
                    {
                        return message;
                    }
                }
            }

            // Reached after OK with nothing to convert, or in a non-Sesam style with an empty
            // list. The status is set and no zip is written.
            if (listOfFilesToConvert == null || !listOfFilesToConvert.Any())
            {
                ActualStatus = "Found no matching files for the conversion to .zip.";
                return message;
            }

            await ConvertFilesToZipAsync(fileType, listOfFilesToConvert);
            return message;
        }

        /// <summary>
        /// Packs the files one at a time, each on its own background task, and advances the
        /// progress bar once per file. For example, three files set the maximum to 3 and end with
        /// the value 3 whether each pack succeeded or failed. File names are updated once at the
        /// end.
        /// </summary>
        private async Task ConvertFilesToZipAsync(FileType fileType, ConcurrentBag<string> listOfFilesToConvert)
        {
            WaveWindTabProgressBarShallValue = listOfFilesToConvert.Count;

            ActualStatus = $@"Converting {listOfFilesToConvert.Count} input file(s) to .zip.";

            foreach (string file in listOfFilesToConvert)
            {
                // The false argument asks for the entry name used inside the archive.
                // UpdateWaveWindCombinationsZipFiles calls the same helper with true to get the
                // name the combination should reference.
                string fileNameInsideZipFile = GetFileNameInsideZipArchive(file, fileType, false);

                if (await Task.Run(() => ZipPack.PackThisFileWithThatNameInsideArchive(ProjectFolderPath, file, fileNameInsideZipFile)))
                {
                    // A successful pack is reported only in developer mode. A failure overwrites
                    // the status but does not stop the loop.
                    if (DeveloperModeEnabled == Visibility.Visible) ActualStatus = "DEBUG: Converted " + file + " to " + fileNameInsideZipFile;
                }
                else
                {
                    ActualStatus = "Error while converting " + file + " to .zip.";
                }

                WaveWindTabProgressBarIsValue++;
            }
            UpdateWaveWindCombinationsZipFiles(listOfFilesToConvert, fileType);
            ActualStatus = "Finished converting input file(s) to .zip.";
        }

        /// <summary>
        /// Only selected combinations are touched. A combination is updated when its current file
        /// for this type matches a converted file, ignoring case, and the expected zip name exists
        /// in the project folder. Otherwise it is skipped, or logged when the zip is missing. An
        /// exception affects only its own combination.
        /// </summary>
        private void UpdateWaveWindCombinationsZipFiles(ConcurrentBag<string> convertedFiles, FileType fileType)
        {
            foreach (SesamWindExtensionSetUpWaveWindCombination waveWindCombination in WaveWindCombinations.Where(x => x.Selected))
            {
                try
                {
                    string fileNameToChange = null;
                    string expectedNameForFileNameToChange = null;

                    switch (fileType)
                    {
                        case FileType.InterfaceLoadsFile:
                            fileNameToChange = waveWindCombination.WindInputFile;
                            expectedNameForFileNameToChange = GetFileNameInsideZipArchive(fileNameToChange, fileType, true);
                            break;
                        case FileType.InterfaceDisplacementFile:
                            fileNameToChange = waveWindCombination.InterfaceDisplacementFile;
                            expectedNameForFileNameToChange = GetFileNameInsideZipArchive(fileNameToChange, fileType, true);
                            break;
                        case FileType.SeismicAccelerationFile:
                            fileNameToChange = waveWindCombination.SeismicAccelerationInputFile;
                            expectedNameForFileNameToChange = GetFileNameInsideZipArchive(fileNameToChange, fileType, true);
                            break;
                        case FileType.SeismicDisplacementFile:
                            fileNameToChange = waveWindCombination.SeismicDisplacementInputFile;
                            expectedNameForFileNameToChange = GetFileNameInsideZipArchive(fileNameToChange, fileType, true);
                            break;
                    }

                    // The match is on the stored name as it is, so convertedFiles must hold names
                    // in the same form the combination stores.
                    if (fileNameToChange == null || !convertedFiles.Any(file =>
                        string.Equals(file, fileNameToChange, StringComparison.InvariantCultureIgnoreCase))) continue;

                    if (expectedNameForFileNameToChange != null && File.Exists(Path.Combine(ProjectFolderPath, expectedNameForFileNameToChange)))
                    {
                        switch (fileType)
                        {
                            case FileType.InterfaceLoadsFile:
                                waveWindCombination.WindInputFile = expectedNameForFileNameToChange;
                                break;
                            case FileType.InterfaceDisplacementFile:
                                waveWindCombination.InterfaceDisplacementFile = expectedNameForFileNameToChange;
                                break;
                            case FileType.SeismicAccelerationFile:
                                // Seismic fields keep just the file name part of the expected
                                // name. The interface-loads and displacement fields above store
                                // the expected name as returned.
                                waveWindCombination.SeismicAccelerationInputFile = Path.GetFileName(expectedNameForFileNameToChange);
                                break;
                            case FileType.SeismicDisplacementFile:
                                waveWindCombination.SeismicDisplacementInputFile = Path.GetFileName(expectedNameForFileNameToChange);
                                break;
                        }
                    }
                    else
                    {
                        Log.Error($"Did not find {expectedNameForFileNameToChange ?? "null"} for {waveWindCombination.UniqueId}.");
                    }
                }
                catch (Exception e)
                {
                    Log.Error($@"Could not update input file of combination {waveWindCombination.UniqueId} Type: {fileType}. Exception: ", e);
                }
            }
        }

        /// <summary>
        /// Appends a list of missing files to the message, one quoted path per line. A blank line
        /// is inserted first when the message already has text, which is the case when
        /// wrong-extension files were listed. An empty bag adds nothing.
        /// </summary>
        private static void MessagesForFilesThatDoNotExist(ConcurrentBag<string> listOfFilesThatDoNotExist,
                                                                                    ref string message)
        {
            if (listOfFilesThatDoNotExist is not { Count: > 0 })
                return;
            if (!string.IsNullOrEmpty(message)) message += Environment.NewLine;
            message += "The following file(s) cannot be found and will not be converted to zip:" + Environment.NewLine;
            foreach (string x in listOfFilesThatDoNotExist)
            {
                message += " - \"" + x + "\"" + Environment.NewLine;
            }
        }

        /// <summary>
        /// Called first, so it adds no leading separator. An empty bag leaves the message
        /// unchanged, and the closing line explains that extensions will be corrected.
        /// </summary>
        private static void MessagesForFilesWithWrongExtensions(ConcurrentBag<string> listOfFilesWithWrongExtensions, ref string message)
        {
            if (listOfFilesWithWrongExtensions is not { Count: > 0 })
                return;
            message += "Unexpected filename extension for the following file(s):" + Environment.NewLine;
            foreach (string x in listOfFilesWithWrongExtensions)
            {
                message += " - \"" + x + "\"" + Environment.NewLine;
            }
            message += "Invalid file extensions will be corrected in the zipped file." + Environment.NewLine;
        }
    }
}
