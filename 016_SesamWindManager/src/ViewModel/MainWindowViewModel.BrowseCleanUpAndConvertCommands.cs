/*
 * Backs the main window's file-related commands: it autofills wind or interface displacement files
 * per load case, browses and copies input files into the project, cleans up load case folders,
 * opens converter windows and text editors, and reads precompute outputs back into the settings.
 * The commands pair an ICommand property with a Can... method that decides enablement and a
 * private handler. User-supplied names are resolved against ProjectFolderPath through
 * FileUtils.GetValidatedPathUnderRoot. The two bulk operations, autofill and folder clean-up,
 * process combinations with Parallel.ForEach, so each iteration writes to its own combination and
 * shares only a progress count. Most handlers catch failures and report them in the log and in
 * ActualStatus instead of rethrowing.
 */
using SesamWindManager.ViewModel;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Eventing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.AccessControl;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using MELVENIX.Sesam.Results.Floating.Core;
using Newtonsoft.Json;
using SesamWindManager.Helpers;
using MELVENIX.Sesam.Wind.DamageResults.Floating;
using MELVENIX.Sesam.Wind.Common;
using SesamWindManager.Validation.Workspace;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;
using MELVENIX.Sesam.Wind.Helpers.Windows;
using static System.Collections.Specialized.BitVector32;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.StructureCompute;
using SesamWindManager.Validation;
using SesamWindManager.View;
using System.Text.Json;
using GALDALOR.Sesam.Wind.ExecutionModel;
using PS = SesamWindManager.Properties.Settings;
using Microsoft.Win32;
using MELVENIX.Sesam.Wind.Converters.BHawCToWind;
using MELVENIX.Sesam.Wind.Helpers;
using System.IO.Compression;
using MELVENIX.Sesam.Wind.Helpers.File;

using FileInformation = MELVENIX.Sesam.Wind.Common.FileInformation;
using MELVENIX.Sesam.Wind.Cloud.Shared;
using static MELVENIX.Sesam.Wind.Converters.BHawCToWind.ConverterHelper;
using static MELVENIX.Sesam.Wind.Helpers.File.FileUtils;
using MELVENIX.Sesam.Wind.Helpers.Windows.File;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;
using MELVENIX.Sesam.Wind.Helpers.AppStarter;
using MELVENIX.Sesam.Wind.Helpers.FEMFile;
using Environment = System.Environment;
using SesamWindModel;

namespace SesamWindManager.ViewModel
{
    public partial class MainWindowViewModel
    {


        /// <summary>
        /// For every selected combination, fills WindInputFile (for InterfaceLoadsFile) or
        /// InterfaceDisplacementFile (for any other file type) with the project file whose name
        /// matches the combination's load case parameters. File names are listed once, off the
        /// calling thread, and the combinations are then matched in parallel. A combination with no
        /// match gets an empty string, so an earlier value is cleared rather than kept.
        /// </summary>
        private async Task AutofillFilesAsync(FileType fileType)
        {
            try
            {
                // Set for the whole run and cleared in the finally block, so it is reset even when
                // matching throws.
                autofillInterfaceFilesIsOngoing = true;

                // The progress bar counts combinations: it starts at 0, its target is the number
                // of selected combinations, and each processed combination adds one.
                WaveWindTabProgressBarText = "Autofill";
                WaveWindTabProgressBarIsValue = 0;
                WaveWindTabProgressBarShallValue = SelectedWaveWindCombinations.Count();

                ActualStatus = $"Autofill started for {SelectedWaveWindCombinations.Count()} combinations.";
                if (Log.IsDebugEnabled)
                {
                    Log.Debug(MethodBase.GetCurrentMethod()?.Name ?? "");
                }

                // List all files in the project folder and its subfolders.
                Dictionary<string, string> filenameOriginallyCased;
                HashSet<string> filenameUpperCased;
                // Both listings return the same pair: the matchers search the upper-cased set, and
                // the dictionary maps a matched upper-cased name back to the name as it appears on
                // disk. Interface loads use the wind file listing; every other type uses the
                // interface displacement listing.
                if (fileType == FileType.InterfaceLoadsFile)
                {
                    (filenameOriginallyCased, filenameUpperCased) = await Task.Run(() =>
                        InterfaceFile.GetWindFileNames(ProjectFolderPath));
                }
                else
                {
                    (filenameOriginallyCased, filenameUpperCased) = await Task.Run(() =>
                        InterfaceFile.GetInterfaceDisplacementFileNames(ProjectFolderPath));
                }

                // Parallel.ForEach is wrapped in Task.Run so the blocking loop does not run on the
                // calling thread. Each iteration writes only its own combination, and the progress
                // counter is the one value all iterations share.
                await Task.Run(() => Parallel.ForEach(SelectedWaveWindCombinations, combination =>
                {
                    // Only these six combination parameters take part in matching; copying them
                    // into the converter's load case type is all the matchers need.
                    BHawCSimplifiedLoadCase parsedLoadCase = new BHawCSimplifiedLoadCase()
                    {
                        Name = combination.Name,
                        MainWaveDirection = combination.MainWaveDirection,
                        WaveSeed = combination.WaveSeed,
                        WindDirection = combination.WindDirection,
                        WindSpeed = combination.WindSpeed,
                        YawError = combination.YawError

                    };

                    // A new ConverterHelper per iteration means parallel iterations never share a
                    // converter instance.
                    ConverterHelper converter = new ConverterHelper();
                    // Three matchers are tried in a fixed order and the first non-null result
                    // wins: the BHawC-named wind matcher, then the .dat-based matcher, then the
                    // non-BHawC matcher. Changing the order changes which file is chosen when
                    // several names fit.
                    string windFileThatMatchesLoadCase = converter.GetBHawCWindThatMatchesLoadCase(parsedLoadCase, filenameUpperCased);
                    if (windFileThatMatchesLoadCase == null)
                    {
                        windFileThatMatchesLoadCase = converter.GetWindFromDatFileThatMatchesLoadCase(parsedLoadCase, filenameUpperCased);
                    }

                    if (windFileThatMatchesLoadCase == null)
                    {
                        windFileThatMatchesLoadCase = converter.GetNonBHawCWindThatMatchesLoadCase(parsedLoadCase, filenameUpperCased);
                    }

                    if (windFileThatMatchesLoadCase == null)
                    {
                        if (fileType == FileType.InterfaceLoadsFile)
                        {
                            combination.WindInputFile = string.Empty;

                        }
                        else
                        {
                            combination.InterfaceDisplacementFile = string.Empty;
                        }
                    }
                    else
                    {
                        if (fileType == FileType.InterfaceLoadsFile)
                        {
                            // The matcher returns the upper-cased name; this lookup restores the
                            // on-disk casing, and a name missing from the dictionary yields an
                            // empty string.
                            combination.WindInputFile = filenameOriginallyCased.GetValueOrDefault(windFileThatMatchesLoadCase, string.Empty);
                        }
                        else
                        {
                            combination.InterfaceDisplacementFile = filenameOriginallyCased.GetValueOrDefault(windFileThatMatchesLoadCase, string.Empty);
                        }


                    }

                    // Interlocked.Increment on the backing field gives each thread a distinct
                    // count. For example, with 40 combinations each value from 1 to 40 is produced
                    // exactly once, and the result is then assigned through the property.
                    WaveWindTabProgressBarIsValue = Interlocked.Increment(ref waveWindTabProgressBarIsValue);
                }));
            }
            catch (Exception e)
            {
                // Log.Debug(e) is used here for the text it returns, which goes into both the
                // error log and the status line.
                var logMessage = "Exception in AutofillFilesAsync Exception: " + Log.Debug(e);
                Log.Error(logMessage);
                ActualStatus = logMessage;
            }
            finally
            {
                try
                {
                    // This also runs after the catch block, so a failure message in ActualStatus
                    // is replaced by this text and the error remains only in the log.
                    ActualStatus = "Autofill finished.";
                    autofillInterfaceFilesIsOngoing = false;
                }
                catch (Exception e)
                {
                    string logMessage2 = "Might have caught a crash here, Exception: " + Log.Debug(e);
                    ActualStatus = logMessage2;
                    Log.Error(logMessage2);
                }
            }
        }

        public ICommand BrowseFileCommand { get; private set; }

        /// <summary>
        /// Always enabled; the mask argument is not read.
        /// </summary>
        internal bool CanBrowseFile(string fileMask)
        {
            return true;
        }

        /// <summary>
        /// The parameter is a dialog filter whose first segment is the description. For example,
        /// "Mass file|*.txt" gives the filter "Mass file|*.txt|All files|*.*" and the description
        /// "Mass file", which routes the file to WasimMassInputFile. The chosen file is copied into
        /// the project folder under its own name, replacing any file of that name, and the property
        /// receives only the bare file name.
        /// </summary>
        private void BrowseFile(string descriptionAndFileMask)
        {
            if (Log.IsDebugEnabled)
            {
                Log.Debug(MethodBase.GetCurrentMethod());
            }

            var actualFileDialog = new System.Windows.Forms.OpenFileDialog { Filter = descriptionAndFileMask + "|All files|*.*", InitialDirectory = ProjectFolderPath };
            // Cancelling or closing the dialog leaves everything unchanged.
            if (actualFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            var selectedFile = actualFileDialog.FileName;
            var selectedFileName = Path.GetFileName(selectedFile);
            // The destination is built under ProjectFolderPath from the file name alone, so the
            // folder structure the user browsed in is not kept.
            var destFileName = FileUtils.GetValidatedPathUnderRoot(ProjectFolderPath, selectedFileName);
            // The description is the text before the first '|'; a mask without '|' makes the whole
            // string the description.
            var description = descriptionAndFileMask.Split('|')[0];

            // The copy runs before the property is set, so the property names a file that already
            // sits in the project folder.
            CopyAndReplaceFile(destFileName, selectedFile);

            SetFileBasedOnDescription(description, destFileName, selectedFileName);
        }

        /// <summary>
        /// Matching is a case-sensitive substring test, checked from top to bottom, and the first
        /// hit wins. For instance, a description containing both "Mass" and "StructureFile" sets
        /// WasimMassInputFile. A description that matches no key only logs an error with the full
        /// destination path, which is the only use of destFileName.
        /// </summary>
        internal void SetFileBasedOnDescription(string description, string destFileName, string fileName)
        {
            if (description.Contains("Ssg"))
            {
                WasimSsgFile = fileName;
            }
            else if (description.Contains("Mass"))
            {
                WasimMassInputFile = fileName;
            }
            else if (description.Contains("MorisonModel"))
            {
                MorisonModelFile = fileName;
            }
            else if (description.Contains("SesamCoreScreeningModelFile"))
            {
                SesamCoreScreeningModelFile = fileName;
            }
            else if (description.Contains("SesamCoreHotSpotModelFile"))
            {
                SesamCoreHotSpotModelFile = fileName;

            }
            else if (description.Contains("StructureFile"))
            {
                StructureFile = fileName;
            }
            else
            {
                Log.Error("Could not find a matching property to set this file to '" + destFileName + "'.");
            }
        }

        public ICommand CheckChangeOfInterfaceControlTypeCommand { get; set; }

        /// <summary>
        /// Always enabled. The flag is not read, and the handler below ignores it as well.
        /// </summary>
        internal static bool CanCheckChangeOfInterfaceControlType(bool displacementControlled)
        {
            return true;
        }

        private void CheckChangeOfInterfaceControlType(bool displacementControlled)
        {
            CheckChangeOfInterfaceControlType();
        }

        /// <summary>
        /// Warns that files already generated in load case folders may conflict once the interface
        /// control type has changed. No warning is shown when there are no combinations, in either
        /// DOS mode, or when no load case folder contains files. The cheap checks run before the
        /// folder scan.
        /// </summary>
        private void CheckChangeOfInterfaceControlType()
        {
            if (!Model.WaveWindCombination.Any()) return;
            if (IsDosMode || IsDosAndCloudMode) return;
            if (!Model.WaveWindCombination.Any(LoadCaseHasDirectoryWithFiles)) return;
            MELVENIX.Sesam.Wind.Helpers.Windows.MessageWindow.MessageWindow messageWindow =
                new MELVENIX.Sesam.Wind.Helpers.Windows.MessageWindow.MessageWindow($"Files generated for one Interface Control Type should not be re-used in an analysis with another Interface Control Type due to conflicting data." + Environment.NewLine +
                $"Running a partial analysis may produce incorrect results." + Environment.NewLine +
                Environment.NewLine +
                $"It is recommended to delete all files in all load case folders before starting any analysis.",
                "Change of Interface Control Type", MessageBoxButton.OK, PS.Default.WindowScaleFactor, 60);
            // The dialog only informs the user; nothing is deleted here and its result is not
            // read.
            messageWindow.ShowDialog();
        }
        
        public ICommand SendFeedBackCommand { get; private set; }

        internal bool CanSendFeedback()
        {
            return true;
        }

        /// <summary>
        /// The feedback text is sent as an analysis start event named "Feedback". With no telemetry
        /// proxy nothing is sent, but the text box is cleared in either case.
        /// </summary>
        private void SendFeedBack()
        {
            TelemetryProxy?.LogAnalysisStart("Feedback", new Dictionary<string, string> { { "Feedback", FeedbackText } });
            FeedbackText = string.Empty;
        }

        public ICommand CleanUpFoldersCommand { get; private set; }

        /// <summary>
        /// Disabled while any task is in execution, so files are not deleted beneath a running job.
        /// </summary>
        internal bool CanCleanUpFolders()
        {
            return !TasksInExecution.Any();
        }

        /// <summary>
        /// Deletes files in the folders of the selected load cases. ClaimProject must succeed
        /// first. The project's directory listing and the local clean-up patterns are read once and
        /// shared read-only by the parallel iterations, and nothing is deleted unless the user
        /// confirms.
        /// </summary>
        private void CleanUpFolders()
        {
            if (!WindowsFileUtils.ClaimProject(ProjectFolderPath, IsDosMode, PS.Default.WindowScaleFactor)) return;
            if (Model.WaveWindCombination == null) return;
            if (CleanUpConfigurationViewModel == null) return;

            // The folders are listed once here rather than per combination; each iteration finds
            // its own load case folder in this set.
            HashSet<string> directoriesInProjectFolder = FindFolder.GetDirectoriesInFolder(this.ProjectFolderPath);

            (var cleanUpPatterns, var excludedPatterns) = CleanUpConfigurationViewModel.GetFilePatterns(CleanUpLocation.Local);
            if (CheckIfCleanupShallBeDone())
            {
                // Only combinations with Selected set are cleaned. Each iteration works on one
                // combination's folder and updates only that combination's Progress and JobStatus.
                Parallel.ForEach(Model.WaveWindCombination.Where(x => x.Selected), combination =>
                {
                    CleanFolderOfThisCombination(combination, directoriesInProjectFolder, cleanUpPatterns, excludedPatterns);
                });
            }
        }

        /// <summary>
        /// For each pattern group key, deletes the files matching that group's patterns, except
        /// those matching its exclusions, then recomputes Progress and JobStatus through
        /// GetProgressAndTextToDisplay so the load case row follows the deletions. excludedPatterns
        /// is indexed with the keys of cleanUpPatterns, so both dictionaries must hold the same
        /// groups.
        /// </summary>
        private void CleanFolderOfThisCombination(SesamWindExtensionSetUpWaveWindCombination combination, HashSet<string> directoriesInProjectFolder, Dictionary<string, List<string>> cleanUpPatterns, Dictionary<string, List<string>> excludedPatterns)
        {
            string locationOfLoadCaseFiles = GetWaveWindCombinationDirectory(combination, ProjectFolderPath, directoriesInProjectFolder);
            foreach (var patternsKey in cleanUpPatterns.Keys)
            {
                if (Log.IsDebugEnabled)
                {
                    Log.Debug("CleanUpFolders: deleting " + patternsKey + " files group");
                }

                ExecutionFileHelper.DeleteFilesAccordingToPatterns(locationOfLoadCaseFiles, cleanUpPatterns[patternsKey], excludedPatterns[patternsKey],
                    "Folder:");
                // jobStatus starts empty and is filled through the ref parameter; the out value is
                // discarded.
                string jobStatus = string.Empty;
                combination.Progress = GetProgressAndTextToDisplay(combination, directoriesInProjectFolder, null, null, ref jobStatus,
                    out var _);
                combination.JobStatus = jobStatus;
            }
        }

        /// <summary>
        /// Lists every file option marked for local clean-up and asks the user to confirm. For
        /// example, options A and B produce "  - A" and "  - B" on separate lines. Returns true
        /// only when the dialog result equals MessageBoxResult.OK.
        /// </summary>
        private bool CheckIfCleanupShallBeDone()
        {
            var localOptions = string.Empty;
            foreach (var fileOption in CleanUpConfigurationViewModel.FileOptions.Where(f => f.LocalOption))
            {
                // A newline is inserted before every entry except the first, so the list ends
                // without a line break.
                if (!string.IsNullOrEmpty(localOptions)) localOptions += Environment.NewLine;
                localOptions += "  - " + fileOption.FileType;
            }

            StringBuilder cleanUpTextBuilder = new StringBuilder();
            cleanUpTextBuilder.AppendLine("Files of the following file types will be deleted in the load case folders in");
            cleanUpTextBuilder.AppendLine($"'{ProjectFolderPath}'");
            cleanUpTextBuilder.AppendLine("for the selected load cases:");
            cleanUpTextBuilder.AppendLine();
            cleanUpTextBuilder.AppendLine(localOptions);
            cleanUpTextBuilder.AppendLine();
            cleanUpTextBuilder.Append("Do you want to delete these files?");

            var messageWindow = new MELVENIX.Sesam.Wind.Helpers.Windows.MessageWindow.MessageWindow(cleanUpTextBuilder.ToString(),
                "Delete files", MessageBoxButton.YesNo, PS.Default.WindowScaleFactor, 60);
            messageWindow.ShowDialog();
            // Any result other than OK, including closing the window, cancels the clean-up.
            var doCleanup = messageWindow.Result == MessageBoxResult.OK;
            return doCleanup;
        }

        public ICommand ConfigureCleanUpFoldersCommand { get; private set; }

        /// <summary>
        /// The project claim must succeed before the dialog opens. Without a clean-up configuration
        /// view model, nothing is shown.
        /// </summary>
        private void ConfigureCleanUpFolders()
        {
            if (!WindowsFileUtils.ClaimProject(ProjectFolderPath, IsDosMode, PS.Default.WindowScaleFactor)) return;
            if (CleanUpConfigurationViewModel != null)
            {
                CleanUpConfigurationWindow cleanUpConfigurationWindow = new CleanUpConfigurationWindow(CleanUpConfigurationViewModel);
                cleanUpConfigurationWindow.ShowDialog();

            }
        }

        internal static bool CanConfigureCleanUpFolders()
        {
            return true;
        }

        public ICommand ConfigureCloudDownloadFilesCommand { get; private set; }

        /// <summary>
        /// Follows the same pattern as ConfigureCleanUpFolders: claim the project, then open the
        /// modal window only when its view model exists.
        /// </summary>
        private void ConfigureCloudDownloadFiles()
        {
            if (!WindowsFileUtils.ClaimProject(ProjectFolderPath, IsDosMode, PS.Default.WindowScaleFactor)) return;
            if (CloudDownloadConfigurationViewModel != null)
            {
                CloudDownloadFilesConfigurationWindow cloudFileConfigurationWindow = new CloudDownloadFilesConfigurationWindow(CloudDownloadConfigurationViewModel);
                cloudFileConfigurationWindow.ShowDialog();

            }
        }

        internal static bool CanConfigureCloudDownloadFiles()
        {
            return true;
        }

        public ICommand ConfigureDeleteFilesCommand { get; private set; }

        internal static bool CanConfigureDeleteFiles()
        {
            return true;
        }

        /// <summary>
        /// Opens the same clean-up configuration window as ConfigureCleanUpFolders, including its
        /// project claim.
        /// </summary>
        private void ConfigureDeleteFiles()
        {
            ConfigureCleanUpFolders();
        }

        public ICommand ConvertBHawCToWindCommand { get; private set; }

        /// <summary>
        /// Enabled only when a project folder is set and exists; the other converter windows below
        /// use the same check.
        /// </summary>
        internal bool CanConvertBHawCToWind()
        {
            return ProjectFolderPath != null && Directory.Exists(ProjectFolderPath);
        }

        private void ConvertBHawCToWind()
        {
            if (Log.IsDebugEnabled)
            {
                Log.Debug(MethodBase.GetCurrentMethod());
            }

            // The converter window receives the project folder and the telemetry proxy and runs
            // modally until it is closed.
            var convertBHawCToWindWindow = new ConvertBHawCToWindWindow(ProjectFolderPath, TelemetryProxy) { ShowActivated = true };
            convertBHawCToWindWindow.ShowDialog();
        }

        public ICommand ConvertBladedDataFilesCommand { get; private set; }

        internal bool CanConvertBladedDataFiles()
        {
            return ProjectFolderPath != null && Directory.Exists(ProjectFolderPath);
        }

        private void ConvertBladedDataFiles()
        {
            if (Log.IsDebugEnabled)
            {
                Log.Debug(MethodBase.GetCurrentMethod());
            }

            var convertBladedDataToBHawCWindow = new ConvertBladedFilesWindow(ProjectFolderPath, TelemetryProxy) { ShowActivated = true };
            convertBladedDataToBHawCWindow.ShowDialog();
        }

        public ICommand ConvertInterfaceDisplacementFilesToZipCommand { get; private set; }

        /// <summary>
        /// Zipping displacement files is offered only in displacement-controlled analyses with a
        /// load case selected. The load file variant below requires a force-controlled analysis
        /// instead.
        /// </summary>
        internal bool CanConvertInterfaceDisplacementFilesToZip()
        {
            return Directory.Exists(ProjectFolderPath) && SelectedWaveWindCombination != null && Model.ProjectSettings.DisplacementControlledAnalysis;
        }

        /// <summary>
        /// Each Convert...ToZipAsync handler only forwards its file type to ConvertFilesToZipAsync.
        /// </summary>
        private async Task ConvertInterfaceDisplacementFilesToZipAsync()
        {
            await ConvertFilesToZipAsync(FileType.InterfaceDisplacementFile);
        }

        public ICommand ConvertInterfaceLoadFilesToZipCommand { get; private set; }

        internal bool CanConvertInterfaceLoadFilesToZip()
        {
            return Directory.Exists(ProjectFolderPath) && SelectedWaveWindCombination != null && Model.ProjectSettings.ForceControlledAnalysis;
        }

        private async Task ConvertInterfaceLoadFilesToZipAsync()
        {
            await ConvertFilesToZipAsync(FileType.InterfaceLoadsFile);
        }

        public ICommand ConvertSeismicAccelerationFilesToZipCommand { get; private set; }

        /// <summary>
        /// The acceleration and displacement variants differ only in the flag passed to
        /// CanSelectSeismicFile: false for acceleration and true for displacement.
        /// </summary>
        internal bool CanConvertSeismicAccelerationFilesToZip()
        {
            return CanSelectSeismicFile(false);
        }

        private async Task ConvertSeismicAccelerationFilesToZipAsync()
        {
            await ConvertFilesToZipAsync(FileType.SeismicAccelerationFile);
        }

        public ICommand ConvertSeismicDisplacementFilesToZipCommand { get; private set; }

        internal bool CanConvertSeismicDisplacementFilesToZip()
        {
            return CanSelectSeismicFile(true);
        }

        private async Task ConvertSeismicDisplacementFilesToZipAsync()
        {
            await ConvertFilesToZipAsync(FileType.SeismicDisplacementFile);
        }

        public ICommand ConvertVTSToWindCommand { get; private set; }

        public bool CanConvertVTSToWind()
        {
            return ProjectFolderPath != null && Directory.Exists(ProjectFolderPath);
        }

        private void ConvertVTSToWind()
        {
            if (Log.IsDebugEnabled)
            {
                Log.Debug(MethodBase.GetCurrentMethod());
            }

            var convertVTSToWindWindow = new ConvertVTSToWindWindow(ProjectFolderPath, this.TelemetryProxy) { ShowActivated = true };
            convertVTSToWindWindow.ShowDialog();
        }

        public ICommand ConvertHawCToInterfaceFileCommand { get; private set; }

        internal bool CanConvertHawCToInterfaceFile()
        {
            return ProjectFolderPath != null && Directory.Exists(ProjectFolderPath);
        }

        private void ConvertHawCToInterfaceFile()
        {
            if (Log.IsDebugEnabled)
            {
                Log.Debug(MethodBase.GetCurrentMethod());
            }

            var convertHawCToInterfaceFileWindow = new ConvertHawCToInterfaceFileWindow(ProjectFolderPath, this.TelemetryProxy) { ShowActivated = true };
            convertHawCToInterfaceFileWindow.ShowDialog();
        }

        public ICommand ConvertSwimToAccumulationInputCommand { get; private set; }
        
        /// <summary>
        /// Requires a floating structure, a chosen floating FLS damage report type, and response
        /// reconstruction switched on.
        /// </summary>
        public bool CanConvertToAccumulationJson()
        {
            return Model.ProjectSettings.StructureType == StructureType.Floating
                   && this.FloatingFlsDamageReportType != null
                   && Model?.ProjectSettings?.AnalysisMethod?.ResponseReconstruction == true;
        }

        /// <summary>
        /// Exports the SWiM model to an accumulation input file and reports the output path. The
        /// callback maps each wave wind combination to its floating result file, using the report
        /// type read once at the start. An empty or whitespace path is turned into an exception, so
        /// every failure ends in the single error message in the catch block.
        /// </summary>
        private void ConvertSwimModelToAccumulationJson()
        {
            try
            {
                // If the report type has been cleared since CanExecute ran, .Value throws, and the
                // catch block turns that into the conversion error message.
                var reportType = FloatingFlsDamageReportType.Value;
                var outputFileNameAndPath = AccumulationInputExporter.ExportSwimModelToAccumulationInput(
                    ProjectFolderPath,
                    Model,
                    reportType,
                    wwc => FloatingResultFilesHelper.GetFloatingResultFileNameAndPath(ProjectFolderPath, wwc, Model.ProjectSettings, reportType));
                if (string.IsNullOrWhiteSpace(outputFileNameAndPath))
                {
                    throw new ApplicationException("Export to accumulation input failed and file was not saved!");
                }

                // The success message is built from this view model and the output path.
                MessagePresenter.ShowMessage(MessageBuilder.BuildSwimModelToAccumulationInputMessage(this, outputFileNameAndPath), "Export Completed");
            }
            catch (Exception e)
            {
                MessagePresenter.ShowMessage("Failed to convert SWiM model to accumulation input JSON: " + Environment.NewLine + e.Message, "Conversion error.");
            }
        }

        public ICommand EditSpliceTextFileCommand { get; private set; }

        /// <summary>
        /// Besides checking that the file exists under the project folder, this refreshes the pile
        /// soil GUI text and colour every time the command state is queried. Any exception, from
        /// path validation or from the refresh, disables the command.
        /// </summary>
        internal bool CanEditSpliceTextFile(string fileName)
        {
            try
            {
                if (string.IsNullOrEmpty(fileName) || string.IsNullOrWhiteSpace(ProjectFolderPath) || !Directory.Exists(ProjectFolderPath))
                {
                    return false;
                }

                UpdatePileSoilGuiTextAndColor();

                return File.Exists(FileUtils.GetValidatedPathUnderRoot(ProjectFolderPath, fileName));
            }
            catch (Exception)
            {
                return false;
            }
        }

        public ICommand EditTextFileCommand { get; private set; }

        /// <summary>
        /// Enabled only for a non-empty name that resolves under the project folder to an existing
        /// file. Exceptions from path validation disable the command.
        /// </summary>
        internal bool CanEditTextFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || string.IsNullOrWhiteSpace(ProjectFolderPath) ||
                !Directory.Exists(ProjectFolderPath))
            {
                return false;
            }
            try
            {
                return File.Exists(
                    FileUtils.GetValidatedPathUnderRoot(ProjectFolderPath, fileName));

            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Despite the parameter name, the value is passed on as a file name relative to the
        /// project folder and opened with the editor from the TextEditor setting. Failures are
        /// reported in the status line and the error log.
        /// </summary>
        private void EditTextFile(string folderName)
        {
            try
            {
                StartApplication.OpenTextFileViewer(ProjectFolderPath, folderName, PS.Default.TextEditor);
            }
            catch (Exception e)
            {
                var logMessage = Log.Debug(e);
                ActualStatus = "Problems opening: '" + (folderName ?? "null") + "'. " + logMessage;
                Log.Error($"Exception in {nameof(EditTextFile)}: '{folderName ?? "null"}' Exception: {logMessage}");
            }
        }

        public ICommand OpenFolderCommand { get; private set; }

        /// <summary>
        /// Enabled only when the name resolves under the project folder to an existing directory;
        /// any exception counts as disabled.
        /// </summary>
        internal bool CanOpenFolderCommand(string folderName)
        {
            if (string.IsNullOrEmpty(folderName))
            {
                return false;
            }
            try
            {
                return Directory.Exists(
                    FileUtils.GetValidatedPathUnderRoot(ProjectFolderPath, folderName));
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The validated path is passed to StartApplication.OpenWebPage with false as the second
        /// argument; failures are reported like those in EditTextFile.
        /// </summary>
        private void OpenFolder(string folderName)
        {
            try
            {
                StartApplication.OpenWebPage(FileUtils.GetValidatedPathUnderRoot(ProjectFolderPath, folderName), false);
            }
            catch (Exception e)
            {
                var logMessage = Log.Debug(e);
                ActualStatus = "Problems opening: '" + (folderName ?? "null") + "'. " + logMessage;
                Log.Error($"Exception in {nameof(OpenFolder)}: '{folderName ?? "null"}' Exception: {logMessage}");
            }
        }

        public ICommand BrowseFolderCommand { get; private set; }

        internal bool CanBrowseFolderCommand(Tuple<string,string> input)
        {
            return true;
        }

        /// <summary>
        /// Item1 is the current folder relative to the project, and Item2 names the setting that
        /// receives the choice. An empty Item1 opens the dialog at the project folder itself. The
        /// chosen folder is stored relative to ProjectFolderPath: an Item2 starting with
        /// "PrecomputeInputFolderPath" sets that property, and any other value sets
        /// PrecomputeSubFolderPath.
        /// </summary>
        private void BrowseFolder(Tuple<string,string> input)
        {
            try
            {
                string path = string.IsNullOrWhiteSpace(input.Item1)
                    ? Path.GetFullPath(ProjectFolderPath)
                    : FileUtils.GetValidatedPathUnderRoot(ProjectFolderPath, input.Item1);
                var dialog = new System.Windows.Forms.FolderBrowserDialog();
                dialog.SelectedPath = path;
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    var selectedPath = FileUtils.MakeRelativePath(ProjectFolderPath, dialog.SelectedPath);
                    if (input.Item2.StartsWith("PrecomputeInputFolderPath"))
                    {
                        PrecomputeInputFolderPath = selectedPath;
                    }
                    else
                    {
                        PrecomputeSubFolderPath = selectedPath;
                    }
                }
            }
            catch (Exception e)
            {
                var logMessage = Log.Debug(e);
                ActualStatus = "Problems browsing: '" + (input.Item1 ?? "null") + "'. " + logMessage;
                Log.Error($"Exception in {nameof(BrowseFolder)}: '{input.Item1 ?? "null"}' Exception: {logMessage}");
            }
        }

        public ICommand ReadResponseDatabaseJsonAndUpdateLoadConditionFieldsCommand { get; private set; }

        /// <summary>
        /// Enabled only when ResponseDatabaseJsonExists finds the file.
        /// </summary>
        internal bool CanRunReadResponseDatabaseJsonAndUpdateLoadConditionFieldsCommand()
        {
            return ResponseDatabaseJsonExists(out _);
        }

        /// <summary>
        /// Reads the coordinate transformation from ResponseDatabase.json into the six explicit
        /// WASIM-Morison offsets. xm, ym and zm go to Dx, Dy and Dz, and phi, theta and psi go to
        /// Heel, Trim and RotZ. A file without a transformation resets all six to zero.
        /// </summary>
        private void ReadResponseDatabaseJsonAndUpdateLoadConditionFields()
        {
            if (!ResponseDatabaseJsonExists(out string file))
            {
                return;
            }

            string jsonContents;
            try
            {
                jsonContents = File.ReadAllText(file);
            }
            catch (Exception)
            {
                // A read failure is rethrown as ApplicationException and leaves this method. Parse
                // failures, by contrast, are only logged and shown in the status line.
                throw new ApplicationException("Cannot read contents of 'ResponseDatabase.json'");
            }

            try
            {
                ResponseDatabase responseDatabase = JsonConvert.DeserializeObject<ResponseDatabase>(jsonContents);
                // The transformation is nullable; HasValue decides between copying its values and
                // zeroing the fields.
                if (responseDatabase.CoordinateSystemTransformation.HasValue)
                {
                    Transformation3D coordinateSystemTransformation = responseDatabase.CoordinateSystemTransformation.Value;
                    this.ExplicitWasimMorisonDx = coordinateSystemTransformation.xm;
                    this.ExplicitWasimMorisonDy = coordinateSystemTransformation.ym;
                    this.ExplicitWasimMorisonDz = coordinateSystemTransformation.zm;
                    this.ExplicitWasimMorisonHeel = coordinateSystemTransformation.phi;
                    this.ExplicitWasimMorisonTrim = coordinateSystemTransformation.theta;
                    this.ExplicitWasimMorisonRotZ = coordinateSystemTransformation.psi;
                }
                else
                {
                    ExplicitWasimMorisonDx = 0;
                    ExplicitWasimMorisonDy = 0;
                    ExplicitWasimMorisonDz = 0;
                    ExplicitWasimMorisonHeel = 0;
                    ExplicitWasimMorisonTrim = 0;
                    ExplicitWasimMorisonRotZ = 0;
                }
            }
            catch (Exception e)
            {
                // This covers both deserialization and assignment errors. Fields assigned before
                // the error keep their new values.
                var message = "Problem while parsing '" + file + "'";
                Log.Error(message, e);
                this.ActualStatus = message;
            }
        }
        
        /// <summary>
        /// Returns false, with file left null, for a non-floating structure, an empty project
        /// folder, or no precompute sub-folder setting. Once those checks pass, file holds the
        /// combined path even when the method returns false because the file is missing.
        /// </summary>
        private bool ResponseDatabaseJsonExists(out string file)
        {
            file = null;
            if (Model.ProjectSettings.StructureType != StructureType.Floating)
            {
                return false;
            }
            if (string.IsNullOrEmpty(ProjectFolderPath))
            {
                return false;
            }
            if (Model?.ProjectSettings?.ResponseReconstruction?.PrecomputeSubFolderPath == null)
            {
                return false;
            }
            
            var precomputeFolder = Model.ProjectSettings.ResponseReconstruction.PrecomputeSubFolderPath;
            // Path.Combine drops the project folder when the setting is an absolute path, so an
            // absolute PrecomputeSubFolderPath is used as it stands.
            file = Path.Combine(ProjectFolderPath, precomputeFolder, "ResponseDatabase.json");
            return File.Exists(file);
        }

        public ICommand ReadWadam1FemAndUpdateDepthFieldCommand { get; private set; }

        internal bool CanReadWadam1FemAndUpdateDepthFieldCommand()
        {
            return Wadam1FemExists(out _);
        }

        /// <summary>
        /// Sets Depth from WADAM1.FEM in the precompute input folder. A read error is logged and
        /// shown in the status line. The property changed notification for Depth is raised whether
        /// or not the read succeeded.
        /// </summary>
        private void ReadWadam1FemAndUpdateDepthField()
        {
            if (!Wadam1FemExists(out string file))
            {
                return;
            }

            try
            {
                // If reading throws, Depth keeps its previous value.
                this.Depth = Wadam.ReadDepthFromWadam1FemFile(file);
            }
            catch (Exception e)
            {
                var message = "Problem while reading '" + file + "'";
                Log.Error(message, e);
                this.ActualStatus = message;
            }

            OnPropertyChanged(() => this.Depth);
        }

        /// <summary>
        /// Runs the same checks as ResponseDatabaseJsonExists, but against
        /// PrecomputeInputFolderPath and the file WADAM1.FEM.
        /// </summary>
        private bool Wadam1FemExists(out string file)
        {
            file = null;
            if (Model.ProjectSettings.StructureType != StructureType.Floating)
            {
                return false;
            }
            if (string.IsNullOrEmpty(ProjectFolderPath))
            {
                return false;
            }
            if (Model?.ProjectSettings?.ResponseReconstruction?.PrecomputeInputFolderPath == null)
            {
                return false;
            }

            var precomputeFolder = Model.ProjectSettings.ResponseReconstruction.PrecomputeInputFolderPath;
            file = Path.Combine(ProjectFolderPath, precomputeFolder, "WADAM1.FEM");
            return File.Exists(file);
        }

        
        public ICommand ExitProgramCommand { get; private set; }

        /// <summary>
        /// Exit is offered only while CanCancelExecutions returns false.
        /// </summary>
        internal bool CanExitProgram()
        {
            return !CanCancelExecutions();
        }

        /// <summary>
        /// On confirmation, clears UserShallConfirmShutdown, releases all held licences through the
        /// entitlement check, logs the text it returns as Item2, and then calls
        /// Application.Current.Shutdown. An exception anywhere in this sequence is logged, and
        /// Shutdown is then not reached.
        /// </summary>
        private void ExitProgram()
        {
            if (Log.IsDebugEnabled)
            {
                Log.Debug("ExitProgram");
            }

            try
            {
                var closeApplication = CheckIfApplicationShallClose();

                if (closeApplication)
                {
                    UserShallConfirmShutdown = false;
                    var licRelLog = MELVENIX.Sesam.Wind.Entitlement.EntitlementCheck.ReleaseAllThalesLicenses();
                    Log.Info(licRelLog.Item2);
                    Application.Current.Shutdown();
                }
            }
            catch (Exception e)
            {
                Log.Error("ExitProgram Exception: ", e);
            }
        }
    }
}
