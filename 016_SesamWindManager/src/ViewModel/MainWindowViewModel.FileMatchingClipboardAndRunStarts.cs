/*
 * Connects selected wave/wind combinations to coupled-analysis output files, zips workspace files
 * onto the clipboard, and starts floating or cloud analyses. File matching writes file and folder
 * names onto each selected combination and validates the folder it keeps. The run-start methods
 * set the Model.General run flags and collect input paths before handing off to the run methods.
 * Cloud runs set JobInCloud before their checks. The floating guard changes the precompute and
 * reconstruction flags before its checks, so the flags stay changed even when the run is refused.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.String;
using MELVENIX.Sesam.Wind.Helpers.Windows.File;
using SesamWindManager.Properties;
using SesamWindManager.Validation.Workspace;
using SesamWindModel;

namespace SesamWindManager.ViewModel;

public partial class MainWindowViewModel : ScalableBaseViewModel
{
    /// <summary>
    /// The filter decides which files belong to a combination. The autofill option picks the
    /// tie-breaker when several files match, and it also decides whether the folder column is
    /// overwritten. The coupled analysis type picks the Bladed or the SIMA columns.
    /// </summary>
    private void ConnectWaveWindCombinationWithFilesBasedOnMatchingFileNames(ImmutableList<(string folder, string filename)> files, AutofillCoupledAnalysisOption autofillOption,
        CoupledAnalysisType coupledAnalysisType, Func<(string fileName, string folderName), SesamWindExtensionSetUpWaveWindCombination, bool> filesFilter)
    {
        foreach (var wwc in SelectedWaveWindCombinations)
        {
            // The filter runs once per file for every combination, so the cost grows with the
            // number of selected combinations times the number of files.
            var matchingFilesList = files.Where(file => filesFilter(file, wwc)).ToList();
            if (!matchingFilesList.Any())
            {
                // A combination with no match has its file name cleared. Its folder is cleared
                // too, unless the file-name option keeps the current folder.
                AssignFoundFileAndFolder(string.Empty, string.Empty);
                continue;
            }

            // With several matches the shortest folder or file name wins. Aggregate passes the
            // running result first, so on equal lengths the later entry replaces it. For example,
            // folders "A1" then "B2" give "B2".
            var foundFile = matchingFilesList.Count == 1
                ? matchingFilesList.Single()
                : autofillOption == AutofillCoupledAnalysisOption.FileAndFolderColumnsBasedOnMatchingLoadCaseFolderName
                    ? matchingFilesList.Aggregate((s, best) => s.folder.Length < best.folder.Length ? s : best)
                    : matchingFilesList.Aggregate((s, best) => s.filename.Length < best.filename.Length ? s : best);

            // A tuple with both parts null is treated like no match.
            if (foundFile is { filename: null, folder: null })
            {
                AssignFoundFileAndFolder(string.Empty, string.Empty);
                continue;
            }

            AssignFoundFileAndFolder(foundFile.filename, foundFile.folder);
            // The continue keeps control from running into the local function below. The function
            // is only entered by the calls above.
            continue;

            void AssignFoundFileAndFolder(string filename, string folder)
            {
                // Every other coupled analysis type goes to the SIMA columns.
                if (coupledAnalysisType == CoupledAnalysisType.Bladed)
                {
                    wwc.BladedOutputFilesName = filename;
                    // FileColumnBasedOnMatchingLoadCaseFileName updates only the file name and leaves the folder
                    // column as it was. Validation then runs against whichever folder is kept.
                    wwc.BladedOutputFilesFolder = autofillOption == AutofillCoupledAnalysisOption.FileColumnBasedOnMatchingLoadCaseFileName
                        ? wwc.BladedOutputFilesFolder
                        : folder;
                    ValidateInputFolder(wwc.BladedOutputFilesFolder, wwc);
                }
                else
                {
                    wwc.SimaOutputFilesName = filename;
                    wwc.SimaOutputFilesFolder = autofillOption == AutofillCoupledAnalysisOption.FileColumnBasedOnMatchingLoadCaseFileName
                        ? wwc.SimaOutputFilesFolder
                        : folder;
                    ValidateInputFolder(wwc.SimaOutputFilesFolder, wwc);
                }
            }
        }
    }

    private async Task CopyFilesToClipboardAsync()
    {
        // The method is logged only when debug logging is on.
        if (MainWindowViewModel.Log.IsDebugEnabled)
        {
            MainWindowViewModel.Log.Debug(MethodBase.GetCurrentMethod());
        }

        try
        {
            List<string> listOfNecessaryFiles = null;
            // Fixed structures use the first item of the helper's result. Floating structures
            // build the list from the current validation results and run switches. For any other
            // structure type, or when ProjectSettings is null, the list stays null and the method
            // does nothing.
            if (Model.ProjectSettings?.StructureType == StructureType.Fixed)
            {
                var response = await Helpers.CopyWorkspaceFilesToClipboard.ListOfNecessaryFilesForFixedOwtAsync(ProjectFolderPath, SetupFileName, Model, true, true, false);
                listOfNecessaryFiles = response.Item1;
            }
            else
            {
                if (Model.ProjectSettings?.StructureType == StructureType.Floating)
                {
                    listOfNecessaryFiles = await Helpers.CopyWorkspaceFilesToClipboard.ListOfNecessaryFilesForFloatingOwtAsync(ProjectFolderPath, SetupFileName, Model,
                        StructureModelFileValidationResult, MorisonModelFileValidationResult, WaveWindCombinations, ShallRunSestra, ShallRunPostProcessing,
                        DoQuasiStaticAnalysis, DoDynamicAnalysis, StructureFile);
                }
            }

            if (listOfNecessaryFiles != null)
            {
                // Files that are listed but missing from disk are skipped and returned separately,
                // so the zip can still be made.
                var (tempPath, filesNotFound) = Helpers.CopyWorkspaceFilesToClipboard.ZipWorkspace(listOfNecessaryFiles, ProjectFolderPath, SetupFileName);

                var files = new StringCollection { tempPath };
                // The clipboard gets the path of the zip file, not the files inside it.
                Clipboard.SetFileDropList(files);

                var status = "Copied compressed workspace to clipboard.";
                if (filesNotFound.Any())
                {
                    status += " Some files were missing (details in log file).";
                    var missingFiles = string.Join(", ", filesNotFound);
                    var warningText = $"During copy of workspace to clipboard, the following files could not be found on disk and were skipped: {missingFiles}";
                    MainWindowViewModel.Log.Warn(warningText);
                }

                ActualStatus = status;
            }
        }
        catch (Exception e)
        {
            MainWindowViewModel.Log.Error("Copying files to clipboard failed! Exception: ", e);
        }
    }

    private async Task RunAllFloatingGuardAsync()
    {
        var paths = new List<string>();
        // The reconstruction branch limits the run to response reconstruction and, when Morison
        // loads are included, the remaining Wasim steps. It turns off precompute, Wasim setup,
        // structural analysis and post-processing.
        if (Model.ProjectSettings.AnalysisMethod?.ResponseReconstruction ?? false)
        {
            ForResponseReconstructionSetSimulationLengthPerDlc(true);
            var (message, precomputedFile1, precomputedFile2, precomputedFile3, precomputedFile4, precomputedFile5, precomputedFile6,
                precomputedFile7, precomputedFile8, precomputedFile9, precomputedFile10, morisonLoadFile) =
                PrecomputeFiles.GetPrecomputedUnitResponseFilesAndMessages(Model, ProjectFolderPath, string.Empty);
            // A non-empty message means the precomputed files are not in order. The user decides
            // whether to go on, and a true answer abandons the run.
            if (!string.IsNullOrEmpty(message))
            {
                MainWindowViewModel.Log.Error(message);
                ActualStatus = message;
                if (ShowMessageAndAskUserIfAnalysisShallBeStarted(message))
                {
                    return;
                }
            }

            if (Model.General?.ShallRunResponseReconstruction ?? false)
            {
                // File 2 and file 3 are added before file 1, then 4 to 10. Empty entries are
                // skipped.
                AddIfNotEmpty(precomputedFile2, paths);
                AddIfNotEmpty(precomputedFile3, paths);
                AddIfNotEmpty(precomputedFile1, paths);
                AddIfNotEmpty(precomputedFile4, paths);
                AddIfNotEmpty(precomputedFile5, paths);
                AddIfNotEmpty(precomputedFile6, paths);
                AddIfNotEmpty(precomputedFile7, paths);
                AddIfNotEmpty(precomputedFile8, paths);
                AddIfNotEmpty(precomputedFile9, paths);
                AddIfNotEmpty(precomputedFile10, paths);
                AddAdditionalSesamCoreInputFilesFromDlcSpecificFolders(paths);
            }

            Model.General.ShallRunPrecomputeUnitResponse = false;
            // Without Morison loads the Wasim solve, snapshot and stru steps are switched off.
            // With them, the mass input file and the Morison load file join the path list.
            if (!(Model.ProjectSettings?.ResponseReconstruction?.IncludeMorisonLoads ?? false))
            {
                Model.General.ShallRunFloatingWasimSolve = false;
                Model.General.ShallRunFloatingWasimSnapshots = false;
                Model.General.ShallRunFloatingWasimStru = false;
            }
            else
            {
                string massInputFile = null;
                // massInputFile stays null unless the check sets it, and AddIfNotEmpty then skips
                // it.
                FilesInFolders.CheckIfFileExists(ProjectFolderPath, Model.ProjectSettings.WasimMassInputFile, "Mass input file", ref massInputFile);
                AddIfNotEmpty(massInputFile, paths);
                AddIfNotEmpty(morisonLoadFile, paths);
            }

            Model.General.ShallRunFloatingWasimSetup = false;
            Model.General.ShallRunStructuralAnalysis = false;
            Model.General.ShallRunPostProcessing = false;
        }
        else
        {
            // Without response reconstruction, both reconstruction stages are switched off and the
            // normal floating steps are left as they are.
            Model.General.ShallRunPrecomputeUnitResponse = false;
            Model.General.ShallRunResponseReconstruction = false;
        }

        if (SelectedWaveWindCombinations.Any(x => x.InvalidInputPath))
        {
            var numberOfInvalidPaths = SelectedWaveWindCombinations.Count(x => x.InvalidInputPath);
            var message = $"{numberOfInvalidPaths} DLC{Formatting.PluralS(numberOfInvalidPaths)} {Formatting.HasOrHave(numberOfInvalidPaths)} an illegal path.";
            // The user may go on despite invalid paths. A true answer stops the run.
            if (ShowMessageAndAskUserIfAnalysisShallBeStarted(message))
            {
                return;
            }
        }

        // The settings check runs only if the file check passes. The path list is passed to the
        // file check as well.
        if (!FloatingCheckAndUpdateInputFiles.CheckFloatingOwtFiles(Model, ProjectFolderPath, SetupFileName, StructureModelFileValidationResult, MorisonModelFileValidationResult,
                SelectedWaveWindCombinations, ShallRunSestra, ShallRunPostProcessing, DoQuasiStaticAnalysis, DoDynamicAnalysis, StructureFile, paths, !IsDosMode, false, JobInCloud)
            || !FloatingCheckAndUpdateInputFiles.CheckFloatingSettings(Model.ProjectSettings, Model.CleanUpSettings, IsDosMode, JobInCloud, ShallRunSestra, ShallRunPostProcessing))
        {
            MainWindowViewModel.Log.Info("The analysis will not be started.");
            return;
        }

        // Duplicates are removed here, after every step that can add paths, so each file is passed
        // once.
        paths = MakeListContentsUnique(paths);
        CreateSestraTemplateInputFileIfNotExist(SuperelementFormatType.Sesam);
        await RunAllFloatingAsync(true, paths);
    }

    internal async Task RunPrecomputeUnitResponseInCloud()
    {
        try
        {
            // JobInCloud is set before the floating-workflow check, so it stays true even when the
            // method returns early.
            JobInCloud = true;
            ClearProgressInfoOfSelectedWaveWindCombinations();
            if (!FloatingWorkflowOn)
            {
                ActualStatus = "Response reconstruction precompute task is only available for floating wind workflows.";
                return;
            }

            // Old tasks are cleared so that the status count below only counts tasks from this
            // run.
            TasksInExecution.Clear();
            SaveSetUpFile(false);
            var paths = new List<string>();
            paths.Add(Path.Combine(ProjectFolderPath, Model.ProjectSettings.StructureFile));
            if (!string.IsNullOrEmpty(Model.ProjectSettings?.ResponseReconstruction?.PrecomputeInputFolderPath))
            {
                // Directory.GetFiles returns paths that include the searched folder. Path.Combine
                // returns the second path unchanged when it is rooted, so an absolute precompute
                // folder is kept as it is. A relative one is searched from the current directory
                // and then joined to the project folder.
                foreach (var file in Directory.GetFiles(Model.ProjectSettings.ResponseReconstruction.PrecomputeInputFolderPath, "*.FEM"))
                {
                    paths.Add(Path.Combine(ProjectFolderPath, file));
                }
            }

            // If the project cannot be claimed, nothing runs. The setup file has already been
            // saved by then.
            if (!WindowsFileUtils.ClaimProject(ProjectFolderPath, IsDosMode, Settings.Default.WindowScaleFactor))
            {
                return;
            }

            if (MainWindowViewModel.Log.IsInfoEnabled)
            {
                MainWindowViewModel.Log.Info("RunPrecomputeUnitResponseInCloud");
            }

            FilterAnalysisState.UpdateFilterDisplayInformation(false);
            // The reconstruction flag is cleared and the precompute flag set, so this run does
            // only the precompute step.
            Model.General.ShallRunResponseReconstruction = false;
            Model.General.ShallRunPrecomputeUnitResponse = true;
            await RunAllFloatingAsync(true, paths);
            // The status is set after the await and counts the tasks that RunAllFloatingAsync
            // added.
            ActualStatus = $"Processing {TasksInExecution.Count} precompute unit response task.";
            TelemetryProxy?.LogAnalysisStart("", null, null);
        }
        catch (Exception ex)
        {
            MainWindowViewModel.Log.Error("RunPrecomputeUnitResponseCommand", ex);
        }
    }

    private async void RunAnalysisInCloud()
    {
        // ShallRunInCloud is set before validation and stays set even when the run is refused.
        Model.General.ShallRunInCloud = true;
        var (inputIsValid, waveWindCombinations) = CheckSimulationLengthAndWaveInputFiles(true, SuperelementFormatType.Sesam);
        if (AnalysisCanNotBeStarted(inputIsValid, waveWindCombinations))
        {
            return;
        }

        ClearProgressInfoOfSelectedWaveWindCombinations();
        JobInCloud = true;
        // Floating workflows go through their own parallel guard and skip the fixed-structure
        // checks below.
        if (FloatingWorkflowOn)
        {
            await RunAllFloatingParallelGuardAsync();
            return;
        }

        if (Model == null || Model.ProjectSettings.StructureType != StructureType.Fixed)
        {
            return;
        }

        // The checks run in order and stop at the first failure, so later checks are skipped once
        // one fails.
        if (!IsCloudCleanupAndDownloadSet()
            || !FixedCheckAndUpdateInputFiles.CheckAndUpdateAllInputFiles(this, false, SuperelementFormatType.Sesam, null, false)
            || !CheckQuasiStaticAnalysisAndSeismicAccelerations()
            || !CheckWaveSpectrum())
        {
            return;
        }

        await RunSelectedAnalysesInOneComputeAsync(false, SuperelementFormatType.Sesam);
    }
}
