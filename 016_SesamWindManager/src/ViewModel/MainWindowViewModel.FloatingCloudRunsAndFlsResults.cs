/*
 * Runs wave/wind combinations for floating structures and handles their fatigue (FLS) results. A
 * single combination can be started locally, or every selected combination (or one precompute
 * unit-response job) can be bundled into one cloud job. The cloud path authenticates, optionally
 * picks an existing cloud workspace, builds load cases and job records, uploads the inputs,
 * submits, then reconciles the load cases the submission excluded. The rest detects floating FLS
 * result files on disk, filters loaded damage results for display, and validates or saves reports.
 * Run steps share TasksInExecution and ActualStatus, and the filters share FloatingFlsResults and
 * FloatingFlsResultsView.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using MELVENIX.One.Licensing.Thales;
using MELVENIX.Sesam.Results.Floating.Core;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.DamageResults;
using MELVENIX.Sesam.Wind.DamageResults.Floating;
using MELVENIX.Sesam.Wind.Helpers;
using MELVENIX.Sesam.Wind.Helpers.DesignLoadCase;
using MELVENIX.Sesam.Wind.Helpers.Extensions;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.Math;
using MELVENIX.Sesam.Wind.Logger;
using MELVENIX.Sesam.Wind.StructureCompute;
using MELVENIX.Sesam.Wind.Workflow;
using GALDALOR.Sesam.Wind.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel.Contexts;
using SesamWindManager.Helpers;
using SesamWindManager.Models;
using SesamWindManager.Properties;
using SesamWindManager.Providers;
using SesamWindManager.Validation.Workspace;
using SesamWindModel;
using static MELVENIX.Sesam.Wind.Helpers.File.FileUtils;
using File = System.IO.File;
using Task = System.Threading.Tasks.Task;


namespace SesamWindManager.ViewModel;

public partial class MainWindowViewModel : ScalableBaseViewModel
{
    #region Run the FLS calculations

    /// <summary>
    /// Removes the pattern from each cleanup specification of the load case whose delete list
    /// contains it. Only each specification's DeletePatterns list changes, not the
    /// CleanUpSpecifications sequence being enumerated.
    /// </summary>
    private static void ExcludePatternFromDeletePatterns(SesamWindLoadcase loadCase, string pattern)
    {
        foreach (var cleanUpSpecification in loadCase.CleanUpData.CleanUpSpecifications.Where(cleanUpSpecification => cleanUpSpecification.DeletePatterns.Contains(pattern)))
        {
            cleanUpSpecification.DeletePatterns.Remove(pattern);
        }
    }
    /// <summary>
    /// Starts one combination: reuses or creates its working directory, builds the execution model
    /// with rowNumber as its index, attaches the result and partition table URIs, wraps it in a
    /// WindAnalysisJob, runs it and tracks it in TasksInExecution. Any exception is written to
    /// ActualStatus and the combination's JobStatus instead of being rethrown.
    /// </summary>
    private void RunThisFloatingCombination(SesamWindExtensionSetUpWaveWindCombination combination, HashSet<string> directoriesInProjectFolder, int rowNumber, string resultsTableUri, string partitionsTableUri, bool ulsStaticLoadCaseRun = false)
    {
        try
        {
            var workingDirectory = GeneratePathForWaveWindCombinationOrTakeExistingIfExists(ProjectFolderPath, combination, directoriesInProjectFolder, "");
           
            var windCombination = CreateExecutionModelCombination(Model.ProjectSettings, combination, workingDirectory, rowNumber, ulsStaticLoadCaseRun, CleanUpLocation.Local);
            // A null model means nothing is started or tracked for this combination.
            if (windCombination == null) return;
            windCombination.ResultSetsTableUri = resultsTableUri;
            windCombination.StructuralPartitionsTableUri = partitionsTableUri;
            windCombination.RunBladedToSinConverter = false;
            var analysisJob = new WindAnalysisJob(GetCorrectWindAnalysisTaskDefinitionForFloating(windCombination), combination, windCombination) { ProjectFolderPath = ProjectFolderPath };
            // Subscribing before RunLoadCaseAnalysis lets changes raised once the run starts reach
            // AnalysisJobPropertyChanged.
            analysisJob.PropertyChanged += AnalysisJobPropertyChanged;
            analysisJob.RunLoadCaseAnalysis();
            if (Log.IsDebugEnabled) Log.Debug($"Adding new job: {analysisJob.JobId} - {analysisJob}");
            
            TasksInExecution.Add(analysisJob);
        }
        catch (Exception ex)
        {
            // Log.Debug returns the logged text, which becomes part of the status shown to the
            // user.
            var error = "Exception occurred in: RunThisFloatingCombination: " + Log.Debug(ex);
            ActualStatus = error;
            combination.JobStatus = error;
        }
    }
  
    #endregion
    /// <summary>
    /// Resolves the required file names to workspace files and submits everything as one cloud job.
    /// Exceptions are logged here and not passed to the awaiting caller.
    /// </summary>
    public async Task RunSelectedFloatingAnalysesInOneComputeAsync(List<string> requiredInputFiles)
    {
      try
      {
          var inputFiles = await GetListOfWorkspaceFilesAsync(ProjectFolderPath, requiredInputFiles);
          await RunAllFloatingInOneComputeAsync(inputFiles);
      }
      catch (Exception ex)
      {
          Log.Error("Exception in: RunSelectedFloatingAnalysesInOneComputeAsync ", ex);
      }
    }
    /// <summary>
    /// Order matters: setup is saved, authentication must succeed, the workspace is chosen, load
    /// cases and job records are built, files are uploaded, and only then is the job submitted.
    /// Each early return before submission leaves nothing in the cloud. The finally block restores
    /// the cursor on every path.
    /// </summary>
    private async Task RunAllFloatingInOneComputeAsync(IEnumerable<ProjectFile> inputFiles)
    {
        // The cloud flag is set before saving so the setup file written next reflects a cloud run.
        Model.General.ShallRunInCloud = true;
        SaveSetUpFile(false);
        
        ActualStatus = "Submitting job to cloud...";
        

        if(Log.IsInfoEnabled) Log.Info("Authenticating for OneCompute.");
        
        await AuthenticateForCloudComputeAsync();
        // Without successful authentication the method stops here, without changing any status
        // text.
        if (!IsAuthenticatedForCloudCompute()) return;

        
        // Declared outside the try so the catch block can write the error into every load case
        // that was already built.
        List<SesamWindLoadcase> collectionOfLoadCases = null;
        try
        {

            var workspaceNameProvider = new WorkspaceNameProvider(ProjectFolderPath);
            
            // Cleared so a workspace from an earlier run is never reused. Later ?. accesses then
            // fall back to the timestamped name and a null job.
            SelectedCloudWorkspace = null;
            windComputeClient.InitializeCloudVersionChecking();

            // Post-processing only: the user must pick an existing cloud workspace. A cancel, a
            // failed selection or a null workspace all return without submitting.
            if (ShallRunPostProcessingOnly(SuperelementFormatType.None)) 
            {
                var (success, selectedCloudWorkspace, userDecisionToContinue) = await SelectInputWorkspaceForPostProcessingOnlyAsync(workspaceNameProvider.WorkspaceName, false);

                if (!userDecisionToContinue) return; //User decides to cancel the selection of input workspace.
                
                if (success && selectedCloudWorkspace != null)
                    SelectedCloudWorkspace = selectedCloudWorkspace;
                else
                    return;
            }
            
            // Stores the chosen workspace's name, or the timestamped workspace name when no
            // workspace was selected.
            Model.ProjectSettings.LastCloudWorkspaceName = SelectedCloudWorkspace?.Name ?? workspaceNameProvider.WorkspaceNameTimestamped;
    
            
             // Only entries whose IsOutputFile is not true are uploaded, each converted with both
             // the plain and the timestamped workspace names.
             var requiredFiles = inputFiles
                .Where(x => x is not { IsOutputFile: true })
                .Select(x => FileInformationProvider.ToFileInformation(x, workspaceNameProvider.WorkspaceName, workspaceNameProvider.WorkspaceNameTimestamped))
                .ToList();
            
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // Records from earlier runs are dropped so only this submission's jobs are tracked.
            TasksInExecution.Clear();
            FilterAnalysisState.UpdateFilterDisplayInformation(false);
            
            if(Log.IsInfoEnabled) Log.Info("RunAllFloatingInOneComputeAsync");
            
            // In precompute mode, one unit-response job replaces all selected combinations.
            if (Model.General.ShallRunPrecomputeUnitResponse)
            {
                var (precomputeCombination, precomputeLoadCase, precomputeRunJob) = CreatePrecomputeUnitResponseJob(CleanUpLocation.Cloud);

                // A null combination or a null load case each aborts with a log entry, before
                // anything is uploaded.
                if (precomputeCombination == null)
                {
                    Log.Error("Could not create job for precompute unit response");
                    return;
                }
                var precomputeDirectory = GeneratePathForWaveWindCombinationOrTakeExistingIfExists(ProjectFolderPath, precomputeCombination, MELVENIX.Sesam.Wind.Helpers.File.FindFolder.GetDirectoriesInFolder(ProjectFolderPath), "");
                
                if (precomputeLoadCase == null)
                {
                    Log.Error("Could not create execution model for precompute unit response");
                    return;
                }
                collectionOfLoadCases = new List<SesamWindLoadcase>(1) { precomputeLoadCase };
                TasksInExecution.Add(precomputeRunJob);
            }
            else
            {
                // Building the load cases runs off the UI thread, and each selected combination is
                // marked "Waiting in line" meanwhile.
                collectionOfLoadCases =  await Task.Run(() =>
                    GetCollectionOfFloatingLoadCasesAndAddTasksInExecutionForOneCompute("Waiting in line"));
            }

            // Null means the builder hit an exception. Empty means no selected combination
            // produced an execution model.
            if (collectionOfLoadCases == null || !collectionOfLoadCases.Any()) // nothing left to run
            {
                ActualStatus = "No load cases selected for cloud analysis.";
                return;
            }
            
            // Submission also needs at least one tracked job record.
            if (!TasksInExecution.Any()) return;
            
            // Example: with NumberOfParallelTasks = 4 the text ends "4 calculations in parallel on
            // one machine". With 1 or less it ends "calculations sequentially".
            ActualStatus = $"Sending precompute task to the cloud. Running {(Model.General.NumberOfParallelTasks > 1 ? $"{Model.General.NumberOfParallelTasks} calculations in parallel on one machine" : "calculations sequentially")}.";
            
            // When the upload still fails after retrying, every tracked record is marked faulted,
            // the list is cleared and no job is submitted.
            if (!await UploadToCloudAndRetryIfUploadOfFilesFailAsync(requiredFiles.AsReadOnly()))
            {
                ActualStatus = "Cancelling this cloud job due to failure in the file upload.";
                
                foreach(var record in TasksInExecution.Values.ToArray()) // TasksInExecution.Values will notify the collection change while iterating, so save it to a variable before iteration
                {
                    record.StatusMessage = "Error in upload. Most likely reason: User authentication failed.";
                    record.JobState = OBBEBEX.One.TaskExecution.TaskExecutionJobState.Faulted;
                }
                
                TasksInExecution.Clear();
                return;
            }
            
            ActualStatus = "Upload finished. Submitting job.";

            // Download filters come from the download configuration view and are given to the
            // client before submission, with the "Folder:" prefix.
            var downloadFilters = CloudDownloadConfigurationViewModel.GetCurrentDownloadOptions(out var downloadSampleTypeFilters);
            windComputeClient.SetDownloadFilters(downloadFilters, downloadSampleTypeFilters, "Folder:");

            // Passed to SubmitJobAsync, which fills it with the load cases it could not include in
            // the job.
            var excludedLoadCases = new List<SesamWindLoadcase>();
            
            var jobDescription = JobDescriptionProvider.CreateDescription(AnalysisStepsBuilder.GetStepsToRun(this), Model.ProjectSettings.StructureType, Model.ProjectSettings.WorkflowType, SuperelementFormatType.None);

            // The job of the selected workspace is passed only in the post-processing case,
            // otherwise null.
            var jobId = await windComputeClient.SubmitJobAsync(FloatingWorkflowOn,workspaceNameProvider.WorkspaceNameTimestamped,  Model.WorkspaceId, jobDescription, SelectedCloudWorkspace?.Job, requiredFiles, collectionOfLoadCases, TasksInExecution.Values, excludedLoadCases);

            // The returned id is kept in oneComputeJobId, which is logged below.
            oneComputeJobId = jobId;
            
            // Each excluded load case's record is found by its combination's UniqueId and removed.
            // SingleOrDefault expects at most one record per id, and throws if two records share
            // it.
            foreach (var excludedLoadCase in excludedLoadCases)
            {
                var excludedTask = TasksInExecution.Values.SingleOrDefault(t => t.Combination.UniqueId == excludedLoadCase.Combination.UniqueId);

                if (excludedTask != null)
                {
                    excludedTask.JobState = OBBEBEX.One.TaskExecution.TaskExecutionJobState.Completed; //Mark as complete to not get stuck waiting for it to complete locally
                    excludedTask.Progress = 100.0;
                    TasksInExecution.Remove(excludedTask);
                }
            }
            
            if(Log.IsInfoEnabled) Log.Info("Cloud JobID: " + oneComputeJobId);
            ActualStatus = "Job submitted.";

            // Excluded load cases get an explanatory status, and all others get the scheduling
            // status.
            foreach (var loadCase in collectionOfLoadCases)
            {
                if (excludedLoadCases.Any() && excludedLoadCases.SingleOrDefault(l => l.UniqueId == loadCase.UniqueId) != null)
                {
                    loadCase.Combination.JobStatus = "Unable to process in cloud. No results exist in cloud storage for this load case.";
                }
                else
                {
                    loadCase.Combination.JobStatus = Resources.Scheduling;
                }
            }
        }
        catch (Exception e)
        {
            // This default text is replaced only for the access and payment exception types below.
            // For any other exception the combinations still receive it, while ActualStatus
            // carries the exception details.
            var errorMessage = "User does not have cloud access";
            
            var loggedexception = Log.Debug(e);
            
            switch (e)
            {                    
                // These cloud access and payment errors are also shown in the top warning bar.
                case UnauthorizedAccessException:
                case OBBEBEX.One.Compute.Core.PlatformClient.Exceptions.ForbiddenException:
                case AccessViolationException:
                case OBBEBEX.One.Compute.Core.PlatformClient.Exceptions.PaymentRequiredException:
                {
                    errorMessage = $"Cloud error {loggedexception}";
                    var message = errorMessage;
                    ActualStatus = message;
                    TopWarningBarText = message;
                    ShowTopWarningBarText = Visibility.Visible;
                    break;
                }
                default:
                {
                    ActualStatus = "Exception occurred in: RunAllFloatingInOneComputeAsync: " + loggedexception;
                    break;
                }
            }
            
            // Null when the failure happened before any load case was built.
            if (collectionOfLoadCases != null)
            {
                foreach (var loadCase in collectionOfLoadCases)
                {
                    loadCase.Combination.JobStatus = errorMessage;
                } 
            }

            // No record from a failed submission stays tracked.
            TasksInExecution.Clear();
        }
        finally
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
    }
    
    /// <summary>
    /// Walks Model.WaveWindCombination in order, passing each index i as the row number. Each
    /// selected combination has its progress reset to 0 and its status set, gets its directory and
    /// ULS static check, and is turned into a cloud-cleanup execution model. If that model is null
    /// the combination is skipped but keeps the new status. Otherwise the load case is returned in
    /// the list and a job record with events enabled is added to TasksInExecution. Returns null on
    /// any exception.
    /// </summary>
    private List<SesamWindLoadcase> GetCollectionOfFloatingLoadCasesAndAddTasksInExecutionForOneCompute(string jobStatus)
    {
        try
        {
            // The directory listing is read once and reused for every combination.
            var directoriesInProjectFolder = FindFolder.GetDirectoriesInFolder(ProjectFolderPath);
            var collectionOfLoadCases = new List<SesamWindLoadcase>();

            for (var i = 0; i < Model.WaveWindCombination.Length; ++i)
            {
                var combination = Model.WaveWindCombination[i];
                
                if (!combination.Selected)
                    continue;
                
                UpdateLoadCaseProgressInPercentage(combination, 0);
                combination.JobStatus = jobStatus;
                
                var workingDirectory = GeneratePathForWaveWindCombinationOrTakeExistingIfExists(ProjectFolderPath, combination, directoriesInProjectFolder, "");
                var ulsStaticLoadCaseRun = Utils.IsThisAnUlsStaticLoadCase(combination, Model.ProjectSettings.WorkspaceType);

                var analysisInput = CreateExecutionModelCombination(Model.ProjectSettings, combination, workingDirectory, i, ulsStaticLoadCaseRun, CleanUpLocation.Cloud);
                
                if (analysisInput == null) continue;

                collectionOfLoadCases.Add(analysisInput);

                var record = new WindAnalysisJob(GetCorrectWindAnalysisTaskDefinitionForFloating(analysisInput), combination, analysisInput)
                {
                    ProjectFolderPath = ProjectFolderPath,
                    SuppressEvents = false
                };
                record.PropertyChanged += AnalysisJobPropertyChanged;
                TasksInExecution.Add(record);
            }
            return collectionOfLoadCases;
        } 
        catch (Exception e)
        {
            Log.Error("Exception occurred in: GetCollectionOfFloatingLoadCasesAndAddTasksInExecutionForOneCompute: ", e);
            return null;
        }
        
    }
        
    /// <summary>
    /// Looks up one result file per FloatingFlsReportType, named from the report type and the model
    /// id taken from the structure file name. Any existing file counts as a result. A file whose
    /// last 200 bytes are all null characters still counts, but it sets the corrupt flag and its
    /// path is collected. With no files the method returns (false, false, empty list).
    /// </summary>
    private static (bool HasAnyFloatingFlsResults, bool CouldContainCorruptFiles, List<string> CorruptFilePaths) HasFloatingFlsResults(string workingDirectory, string femStructureFile)
    {
        var hasAnyResults = false;
        var couldContainCorruptFiles = false;
        var corruptFiles = new List<string>();
        var modelId = FileNames.GetSuperelementNumberFromStructureFileName(femStructureFile);
        foreach (var reportType in Enum.GetValues<FloatingFlsReportType>())
        {
            // A null working directory becomes "", so the file name alone is checked, relative to
            // the current directory.
            string sinFile = Path.Combine(workingDirectory ?? "", FloatingHelper.GetSinFileNameForFloatingFlsReport(reportType, modelId));
            if (!File.Exists(sinFile)) continue;

            hasAnyResults = true;

            // Check if file ends with 200 null characters (indication of corrupt file)
            const int bytesToCheck = 200;
            if (!CorruptFiles.FileEndsWithNullCharacters(sinFile, bytesToCheck)) continue;

            // Mark as could contain corrupt file
            couldContainCorruptFiles = true;
            corruptFiles.Add(sinFile);
        }
        return (hasAnyResults, couldContainCorruptFiles, corruptFiles);
    }
    
    /// <summary>
    /// Applies a requested selection only when the combination's directory exists and holds
    /// floating FLS results. Otherwise Selected is set to the opposite of the request. Example:
    /// ticking a combination with no result folder leaves Selected false.
    /// </summary>
    private void SelectWaveWindCombinationWithResultsForFloating(bool selected, SesamWindExtensionSetUpWaveWindCombination combination, HashSet<string> directoriesInProjectFolder)
    {
        var workingDirectory = GetWaveWindCombinationDirectory(combination, ProjectFolderPath, directoriesInProjectFolder);

        if (!directoriesInProjectFolder.Contains(workingDirectory))
        {
            combination.Selected = !selected; //rollback
            return;
        }

        if (HasFloatingFlsResults(workingDirectory, Model.ProjectSettings.StructureFile).HasAnyFloatingFlsResults)
        {
            combination.Selected = selected;
        }
        else
        {
            combination.Selected = !selected; //rollback
        }
    }
    
    /// <summary>
    /// Each filter setter refreshes the view so FloatingDamageModelFilter is applied again with the
    /// new value.
    /// </summary>
    public bool ShowWorstFloatingFatiguePerGroup
    {
        get => showWorstFloatingFatiguePerGroup;
        set
        {
            showWorstFloatingFatiguePerGroup = value;
            FloatingFlsResultsView?.Refresh();
            OnPropertyChanged(() => ShowWorstFloatingFatiguePerGroup);
        }
    }

    public bool UseFloatingBoundaryValue
    {
        get => useFloatingBoundaryValue;
        set
        {
            useFloatingBoundaryValue = value;
            FloatingFlsResultsView?.Refresh();
            OnPropertyChanged(() => UseFloatingBoundaryValue);
        }
    }

    /// <summary>
    /// The value changes and is announced only when it differs by more than NearlyEqual's 1e-13
    /// tolerance, but the view is refreshed on every set.
    /// </summary>
    public double LowestFloatingResultBoundaryValue
    {
        get => lowestFloatingResultBoundaryValue;
        set
        {
            if (!lowestFloatingResultBoundaryValue.NearlyEqual(value, 1e-13))
            {
                lowestFloatingResultBoundaryValue = value;
                OnPropertyChanged(() => LowestFloatingResultBoundaryValue);
            }
            FloatingFlsResultsView?.Refresh();
        }
    }
    
    /// <summary>
    /// Returns null unless the structure is floating and the workspace type is Default or FLS,
    /// which makes both check flags false and the type name empty. The setter clears the loaded
    /// results first, since they belong to the previous report type, then notifies the properties
    /// derived from it.
    /// </summary>
    public FloatingFlsReportType? FloatingFlsDamageReportType
    {
        get
        {
            var support = Model.ProjectSettings.StructureType == StructureType.Floating && 
                          Model.ProjectSettings.WorkspaceType is WorkspaceType.Default or WorkspaceType.FLS;
 
            if (!support) return null;
            
            return floatingFlsDamageReportType;
        }
        set
        {
            ClearFloatingFlsResults();
            floatingFlsDamageReportType = value;
            OnPropertyChanged(() => IsElementScreeningCheck);
            OnPropertyChanged(() => IsHotSpotMultiDirectionalCheck);
            OnPropertyChanged(() => FloatingDamageColumnName);
            
        }
    }

    public string FloatingDamageColumnName => "Damage";
    
    /// <summary>
    /// Used in the default save file name, for example "damage report - " followed by the
    /// lowercased description. It is empty when no report type applies.
    /// </summary>
    private string FloatingFlsDamageReportTypeName => FloatingFlsDamageReportType?.GetDescription() ?? string.Empty;

    public bool IsElementScreeningCheck => FloatingFlsDamageReportType == FloatingFlsReportType.ElementScreening;

    public bool IsHotSpotMultiDirectionalCheck => FloatingFlsDamageReportType == FloatingFlsReportType.HotSpotMultiDirectional;

    /// <summary>
    /// The setter also notifies FlsResultReadingInProgress, which depends on this count.
    /// </summary>
    public int NumberOfProcessedFloatingResultsFiles
    {
        get => numberOfProcessedFloatingResultsFiles;
        set
        {
            numberOfProcessedFloatingResultsFiles = value;
            OnPropertyChanged(() => NumberOfProcessedFloatingResultsFiles);
            OnPropertyChanged(() => FlsResultReadingInProgress);

        }
    }

    public FatigueDamageResultModel SelectedFloatingFlsResult { get; set; }

    internal bool FloatingFlsResultsAvailable => FloatingFlsResults.Count > 0;


    public ICollectionView FloatingFlsResultsView { get; private set; }

    /// <summary>
    /// An item passes the boundary filter when the boundary is off or its Damage is strictly
    /// greater than LowestFloatingResultBoundaryValue. Example: boundary 1e-3 and damage 1e-3 are
    /// excluded. A null item also fails it, since the lifted comparison is false. The
    /// worst-per-group filter keeps only items whose checkpoint, damage, damage type and plate side
    /// record is in maxDamageByCheckpointId.
    /// </summary>
    internal bool FloatingDamageModelFilter(object item)
    {
        //Filter boundary value
        var flsResult = item as FatigueDamageResultModel;
        var filter1 = !UseFloatingBoundaryValue ||
                      (flsResult?.Damage > LowestFloatingResultBoundaryValue);
        
        // Filter Worst FLS
        var filter2 = !ShowWorstFloatingFatiguePerGroup || maxDamageByCheckpointId.Contains(new DamageLookUpRecord(flsResult.CheckpointId, flsResult.Damage, flsResult.DominatingDamageType, flsResult.PlateSide));
            
        return filter1 && filter2;
    }

    /// <summary>
    /// Resets both result collections and the processed-file counter, which also notifies
    /// FlsResultReadingInProgress.
    /// </summary>
    private void ClearFloatingFlsResults()
    {
        FloatingFlsResults.Clear();
        FloatingFlsResultsInternal.Clear();
        NumberOfProcessedFloatingResultsFiles = 0;
    }
    
    /// <summary>
    /// The report is written only when the user confirms the dialog with OK.
    /// </summary>
    private void AskUserAndSaveFloatingFlsResultsReport()
    {
        var saveFileDialog = new System.Windows.Forms.SaveFileDialog
        {
            Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*",
            InitialDirectory = projectFolderPath,
            FileName = $"damage report - {FloatingFlsDamageReportTypeName.ToLowerInvariant()}",
            RestoreDirectory = true
        };

        if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
            SaveFloatingFlsResultsReport(saveFileDialog.FileName);
        }
    }

    /// <summary>
    /// Applies the same filter as the view, so a saved report holds the rows currently shown.
    /// </summary>
    internal List<FatigueDamageResultModel> GetFilteredDamageModels()
    {
        return FloatingFlsResults.Where(FloatingDamageModelFilter).ToList();
    }

    /// <summary>
    /// Writes the filtered rows with both output options off. Telemetry is logged only after a
    /// successful write. A failure goes to the status line and the log.
    /// </summary>
    internal void SaveFloatingFlsResultsReport(string outputFileName)
    {
        try
        {
            var includeOnlyOutputWithinReportType = false;
            var includeZs2OutReference            = false;
            FloatingResultsWriter.FloatingFlsToFile(GetFilteredDamageModels(), outputFileName, FloatingFlsDamageReportType, includeOnlyOutputWithinReportType, includeZs2OutReference);
            LogSaveReportTelemetry("Floating", "FLS", "Complete", FloatingFlsDamageReportType?.ToString() ?? "");
        }
        catch (Exception e)
        {
            ActualStatus = "Error writing results to file. See log for more information.";
          
            Log.Error("Exception in:" + MethodBase.GetCurrentMethod()?.Name + " => ", e);
        }
    }

    /// <summary>
    /// The report type and the screening model file are validated first. An invalid input shows the
    /// validator's message and stops before generation. Licensing errors are reported with their
    /// error code, and any other exception shows its message.
    /// </summary>
    internal async Task ValidateAndGenerateFloatingFlsResultsReport()
    {
        try
        {
            Log.Info($"Validate '{FloatingFlsDamageReportType.ToString()}' '{SesamCoreScreeningModelFile.ToString()}'");
            var (valid, message) = AccumulationInputValidator.Validate(FloatingFlsDamageReportType, SesamCoreScreeningModelFile);
            if (!valid)
            {
                Log.Error($"Validation failed: {message}");
                MessagePresenter.ShowMessage(message, "Results accumulation errors", IsDosMode);
                return;
            }

            await GenerateFloatingFlsResultsReport(FloatingFlsDamageReportType.Value);
        }
        catch (LicensingException e)
        {
            var message = $"Licence Exception: '{e.Message}' | Code: '{e.ErrorCode}'";
            ActualStatus = message;
            Log.Error(message);
            
            MessagePresenter.ShowMessage(message, "Results accumulation errors", IsDosMode);
        }
        catch (Exception e)
        {
            ActualStatus = e.Message;
            MessagePresenter.ShowMessage(e.Message, "Results accumulation errors", IsDosMode);
        }
    }
}
