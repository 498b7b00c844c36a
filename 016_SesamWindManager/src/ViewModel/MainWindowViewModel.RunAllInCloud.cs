/*
 * Submits the selected wave/wind load cases as a single cloud job and tracks them as jobs in
 * TasksInExecution. RunAllInOneComputeAsync drives the sequence: save the setup, validate inputs,
 * optionally choose an earlier cloud workspace for post-processing only, collect load cases,
 * authenticate, add an extra calm sea job for superelement conversion, upload the input files with
 * retries, then submit and set each load case's status. Upload results come back through two
 * callbacks that advance the progress bar and fill the shared failedCloudUploadFileList, which the
 * retry loop reads after each pass. Upload and submission dereference windComputeClient without a
 * null check, and EnsureWindComputeClient creates that client lazily.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using OBBEBEX.One.Compute.Core.PlatformClient;
using OBBEBEX.One.Compute.Core.Scheduling;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.StructureCompute;
using MELVENIX.Sesam.Wind.Workflow;
using GALDALOR.Sesam.Wind.ExecutionModel;
using OBBEBEX.One.Compute.Core.FlowModel;
using OBBEBEX.One.Compute.Core.JobProperties;
using OBBEBEX.One.Compute.Core.DataTransfer;
using SesamWindManager.Models;
using SesamWindModel;
using static OBBEBEX.One.TaskExecution.TaskExecutionJobState;

namespace SesamWindManager.ViewModel
{
    public partial class MainWindowViewModel : ScalableBaseViewModel
    {
        /// <summary>
        /// Early returns before the inner try leave TasksInExecution untouched. Any exception
        /// inside the inner try sets a status, stamps the collected load cases and clears
        /// TasksInExecution, and the outer finally always restores the cursor.
        /// </summary>
        private async Task RunAllInOneComputeAsync(IEnumerable<ProjectFile> inputFiles, bool isSuperelementAnalysis, SuperelementFormatType superelementFormatType)
        {
            SaveSetUpFile();
            // Set before validation, so the flag stays true even when the checks below stop the
            // run.
            Model.General.ShallRunInCloud = true;
            SetUpInternalNodeNrAndExternalNodeName();

            ActualStatus = "Submitting job to cloud...";
            (bool allRequiredWaveInputPresent, List<SesamWindExtensionSetUpWaveWindCombination> loadCasesWithInputDataErrors) =
                CheckSimulationLengthAndWaveInputFiles(true, superelementFormatType);
            // Returning here happens before the wait cursor is set, so there is nothing to
            // restore.
            if (AnalysisCanNotBeStarted(allRequiredWaveInputPresent, loadCasesWithInputDataErrors))
            {
                return;
            }

            try
            {
                List<SesamWindLoadcase> collectionOfLoadCases = null;
                try
                {
                    var workspaceNameProvider = new Providers.WorkspaceNameProvider(ProjectFolderPath);
                    // Cleared so a workspace from a previous run cannot leak into this one; only
                    // the post-processing selection below sets it again.
                    SelectedCloudWorkspace = null;

                    bool directResultFilesAreUsed = DirectResultFilesAreUsed();

                    // True means stop: authentication failed, the selection was cancelled or found
                    // nothing, or no workspace was chosen while no direct result files are used.
                    if (await InCaseOfPostProcessingOnlyUserMustSelectWorkspace(superelementFormatType, workspaceNameProvider, directResultFilesAreUsed)) return;

                    // Falls back to the timestamped name when no earlier workspace was picked.
                    Model.ProjectSettings.LastCloudWorkspaceName = SelectedCloudWorkspace?.Name ?? workspaceNameProvider.WorkspaceNameTimestamped;

                    // The property pattern drops only entries whose IsOutputFile is true; every
                    // other entry becomes a FileInformation tied to the workspace name provider.
                    List<FileInformation> requiredFiles = inputFiles.Where(
                        d => d is not { IsOutputFile: true })
                        .Select(x => CreateFileInformation(x, workspaceNameProvider)).ToList();

                    // Set inside the try so the outer finally resets it on every path from here
                    // on.
                    Cursor.Current = Cursors.WaitCursor;
                    // Cleared so the count and the jobs below belong only to this run.
                    TasksInExecution.Clear();

                    // Reset Filter state - there is no filtered content here.
                    FilterAnalysisState.UpdateFilterDisplayInformation(false);
                    OnPropertyChanged(() => ReadyToStartNewBHawCProcessEnabled);
                    if (Log.IsInfoEnabled)
                    {
                        Log.Info(nameof(RunAllInOneComputeAsync));
                    }

                    // Collected on the thread pool so the UI thread is not blocked; a null or
                    // empty result stops the run with a status message.
                    collectionOfLoadCases = await Task.Run(() => CollectLoadcasesForAnalysis(isSuperelementAnalysis, superelementFormatType, loadCasesWithInputDataErrors));

                    if (collectionOfLoadCases == null || !collectionOfLoadCases.Any())
                    {
                        ActualStatus = "No load cases selected for cloud analysis.";
                        return;
                    }

                    // If the post-processing branch has already authenticated, this returns true
                    // immediately.
                    if (!await AuthenticateForOneComputeIfNeeded())
                    {
                        return;
                    }

                    // For superelement conversion this may append a calm sea load case to
                    // collectionOfLoadCases and a matching job to TasksInExecution.
                    WhenSuperElementConversionAddCalmSeaJobToTasksInExecution(isSuperelementAnalysis, superelementFormatType, collectionOfLoadCases);

                    // If TasksInExecution is still empty at this point, nothing is submitted and
                    // only an error is logged.
                    if (!TasksInExecution.Any())
                    {
                        Log.Error("No tasks in execution.");
                        return;
                    }

                    SetActualStatusBasedOnAnalysisType(superelementFormatType);

                    // Deferred query; it is evaluated once by ToList on the next line.
                    var filesForUpload = requiredFiles.Where(f => ShouldUploadInpFile(f, superelementFormatType));
                    // On failure every pending job is marked Faulted from a copied array of
                    // values, then the dictionary is cleared so no stale jobs remain.
                    if (!await UploadToCloudAndRetryIfUploadOfFilesFailAsync(filesForUpload.ToList().AsReadOnly()))
                    {
                        ActualStatus = "Cancelling this cloud job due to failure in the file upload.";
                        foreach (var job in TasksInExecution.Values.ToArray())
                        {
                            job.StatusMessage = "Error in upload. Most likely reason: User authentication failed.";
                            job.JobState = Faulted;
                        }
                        TasksInExecution.Clear();
                        return;
                    }

                    ActualStatus = "Upload finished. Submitting job.";
                    // The exclusion filters come back through the out parameter and are passed to
                    // the client together with the inclusion filters.
                    Dictionary<string,List<string>> downloadFilters = CloudDownloadConfigurationViewModel.GetCurrentDownloadOptions(out var downloadExclusionFilters);
                    windComputeClient.SetDownloadFilters(downloadFilters, downloadExclusionFilters, "Folder:");

                    // Passed empty to SubmitJobAsync; afterwards its contents decide which jobs
                    // are aborted and which load cases get the "unable to process" status.
                    var excludedLoadCases = new List<SesamWindLoadcase>();

                    var analysisSteps = Helpers.AnalysisStepsBuilder.GetStepsToRun(this);
                    // The new job always uses the timestamped workspace name; an earlier workspace
                    // chosen for post-processing is passed separately as its job.
                    var jobId = await windComputeClient.SubmitJobAsync(FloatingWorkflowOn,
                        workspaceNameProvider.WorkspaceNameTimestamped,
                        Model.WorkspaceId,
                        JobDescriptionProvider.CreateDescription(analysisSteps, Model.ProjectSettings.StructureType, Model.ProjectSettings.WorkflowType, superelementFormatType),
                        SelectedCloudWorkspace?.Job,
                        requiredFiles, collectionOfLoadCases, TasksInExecution.Values, excludedLoadCases);

                    oneComputeJobId = jobId;

                    // Must run after submission, because excludedLoadCases is only read once
                    // SubmitJobAsync has returned.
                    InCaseOfPostProcessingOnlyRemoveExcludedLoadCasesFromExecution(excludedLoadCases);
                    if (Log.IsInfoEnabled)
                    {
                        Log.Info("Cloud JobID: " + oneComputeJobId);
                    }
                    ActualStatus = "Job submitted.";
                    TelemetryProxy?.LogAnalysisStart();
                    // This also covers the calm sea load case added earlier, because it was
                    // appended to the same list.
                    foreach (var loadCase in collectionOfLoadCases)
                    {
                        SetJobStateForThisLoadcase(loadCase, excludedLoadCases);
                    }
                }
                catch (Exception ex)
                {
                    var statusMessage = "User does not have cloud access";
                    // Access-related exceptions show "Cloud error: " followed by the inner
                    // exception's message, or the exception's own message, in the warning bar. Any
                    // other exception only sets ActualStatus, and the load cases then keep the
                    // default "User does not have cloud access" text.
                    if (ex is UnauthorizedAccessException || ex is OBBEBEX.One.Compute.Core.PlatformClient.Exceptions.ForbiddenException
                          || ex is AccessViolationException || ex is OBBEBEX.One.Compute.Core.PlatformClient.Exceptions.PaymentRequiredException) {
                        var innerMessage = ex.InnerException != null ? ": " + ex.InnerException.Message : ": " + ex.Message;
                        statusMessage = "Cloud error" + innerMessage;
                        ActualStatus = TopWarningBarText = statusMessage;
                        ShowTopWarningBarText = Visibility.Visible;
                    }
                    else
                    {
                        ActualStatus = $"Exception occurred in: RunAllInOneComputeAsync: {Log.Debug(ex)}";
                    }

                    // Null when the exception was thrown before the load cases were collected.
                    if (collectionOfLoadCases != null)
                    {
                        foreach (var loadCase in collectionOfLoadCases)
                        {
                            loadCase.Combination.JobStatus = statusMessage;
                        }
                    }
                    TasksInExecution.Clear();
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Matches by UniqueId. SingleOrDefault throws if two excluded entries share an id, and the
        /// caller's catch then handles it.
        /// </summary>
        private static void SetJobStateForThisLoadcase(SesamWindLoadcase loadCase, List<SesamWindLoadcase> excludedLoadCases)
        {
            if (excludedLoadCases.Any() && excludedLoadCases.SingleOrDefault(l => l.UniqueId == loadCase.UniqueId) != null)
            {
                    loadCase.Combination.JobStatus = "Unable to process in cloud. No results exist in cloud storage for this load case.";
            }
            else
            {
                loadCase.Combination.JobStatus = Properties.Resources.Scheduling;
            }
        }

        // exclude load cases missing on cloud DRP output storage.
        private void InCaseOfPostProcessingOnlyRemoveExcludedLoadCasesFromExecution(List<SesamWindLoadcase> excludedLoadCases)
        {
            // Jobs are matched by their combination's UniqueId. Each match is marked Aborted with
            // progress set to 100 before it is removed from TasksInExecution.
            foreach (var excludedLoadCase in excludedLoadCases)
            {
                WindAnalysisJob job = TasksInExecution.Values.SingleOrDefault(t => t.Combination.UniqueId == excludedLoadCase.Combination.UniqueId);
                if (job != null)
                {
                    job.JobState = Aborted;
                    job.Progress = 100;
                    TasksInExecution.Remove(job);
                }
            }
        }

        // Selection of workspaces (cloud server based) for Pre- and/or Post processing only happens here.
        private async Task<bool> InCaseOfPostProcessingOnlyUserMustSelectWorkspace(SuperelementFormatType superelementFormatType, Providers.WorkspaceNameProvider workspaceNameProvider, bool directResultFilesAreUsed)
        {
            // False tells the caller to continue and true tells it to stop; normal analyses always
            // continue.
            if (!ShallRunPostProcessingOnly(superelementFormatType))
            {
                return false;
            }

            // Bladed analyses skip workspace selection and continue with a fresh workspace.
            if (Model.General.ShallRunBladedAnalysis)
            {
                return false;
            }

            if (!await AuthenticateForOneComputeIfNeeded())
            {
                return true;
            }

            // workspaceFound is false only when the selection dialog is not confirmed.
            var (anyWorkspaceUsed, selectedWorkspace, workspaceFound) = await
                    SelectInputWorkspaceForPostProcessingOnlyAsync(workspaceNameProvider.WorkspaceName, directResultFilesAreUsed);

            if (!workspaceFound)
            {
                return true;
            }

            // Example: direct results with no workspace chosen returns false and continues with a
            // fresh workspace name; no direct results and no workspace chosen returns true and
            // stops.
            if (anyWorkspaceUsed && selectedWorkspace != null)
            {
                SelectedCloudWorkspace = selectedWorkspace;
            }
            else if (!directResultFilesAreUsed)
            {
                return true;
            }

            return false;
        }

        // If this setup need an additional calm sea gravity simulation.. add it!
        void WhenSuperElementConversionAddCalmSeaJobToTasksInExecution(bool isSuperelementAnalysis, SuperelementFormatType superelementFormatType, ICollection<SesamWindLoadcase> collectionOfLoadCases)
        {
            // Spatial convergence and VTS/Flex5 get no extra calm sea gravity job.
            if (!isSuperelementAnalysis) return;
            // These two formats return before any calm sea job is created.
            if (superelementFormatType == SuperelementFormatType.SpatialConvergence || superelementFormatType == SuperelementFormatType.VTS_FLEX5) return;
            var (wavitOnlyCombination, wavitOnlyLoadCase) = 
                CreateExecutionModelCombinationForCalmSeaGravity(superelementFormatType, CleanUpLocation.Cloud);
            // Added to the caller's list, so it is submitted and given a status like the other
            // load cases.
            collectionOfLoadCases.Add(wavitOnlyLoadCase);
            // The task definition is looked up by name with index 0.
            var job = new WindAnalysisJob(TaskRepository.GetTaskDefinition("SuperElementLoadCaseAnalysisTask", 0), wavitOnlyCombination, wavitOnlyLoadCase)
            { ProjectFolderPath = ProjectFolderPath, SuppressEvents = false /*false to give progress on local computer*/ };
            // Subscribed so that changes to the job's properties reach the view model's handler.
            job.PropertyChanged += BhawcJobPropertyChanged;
            TasksInExecution.Add(job);
        }

        void SetActualStatusBasedOnAnalysisType(SuperelementFormatType superelementFormatType)
        {
            // The count includes any calm sea job added earlier. Every superelement format other
            // than SpatialConvergence uses the superelement wording.
            string status = superelementFormatType switch
            {
                SuperelementFormatType.None => $"Sending {TasksInExecution.Count} wave/wind combinations to the cloud.",
                SuperelementFormatType.SpatialConvergence => $"Sending {TasksInExecution.Count} wave/wind combinations to the cloud for spatial convergence.",
                _ => $"Sending {TasksInExecution.Count} wave/wind combinations to the cloud for superelement.",
            };
            ActualStatus = status;
        }

        internal static bool ShouldUploadPostProcessingJournalFile(string fileName, bool codeCheckWithSesamCore)
        {
            // The names are crossed: when codeCheckWithSesamCore is true, the file tested is
            // "Framework_const.jnl", otherwise "SesamCore_const.jnl". Only a file matching that
            // name is kept out of the upload.
            string constFileName = codeCheckWithSesamCore ? "Framework_const.jnl" : "SesamCore_const.jnl";
            return !FrameworkInputFile.IsPostProcessingConstJournalFile(fileName, constFileName);
        }

        private async Task<bool> AuthenticateForOneComputeIfNeeded()
        {
            // Fast path when already authenticated; no version-check setup is repeated.
            if (IsAuthenticatedForCloudCompute())
            {
                return true;
            }

            if (Log.IsInfoEnabled)
            {
                Log.Info("Authenticating for OneCompute.");
            }
            await AuthenticateForCloudComputeAsync();

            if (!IsAuthenticatedForCloudCompute())
            {
                ActualStatus = "Could not authenticate user.";
                return false;
            }

            // Version checking is initialized only after a fresh authentication succeeds, and is
            // skipped when the client does not exist.
            windComputeClient?.InitializeCloudVersionChecking();

            return true;
        }

        public async Task<bool> UploadToCloudAndRetryIfUploadOfFilesFailAsync(ReadOnlyCollection<FileInformation> originalUploadList)
        {
            try
            {
                // A working copy that shrinks to the failed files after each pass.
                List<FileInformation> filesForUpload = originalUploadList.ToList();

                WaveWindTabProgressBarText = "Uploading";

                int numberOfRetries = 0;
                // The loop enters with numberOfRetries 0 through 3, so there are at most four
                // passes. After four failed passes the counter is 4, and the message below reports
                // 3 tries.
                while (filesForUpload.Any() && numberOfRetries <= 3)
                {
                    numberOfRetries++;

                    WaveWindTabProgressBarShallValue = filesForUpload.Count;
                    WaveWindTabProgressBarIsValue = 0;

                    // A new bag for each pass, so only this pass's failures decide what is
                    // retried. The failure callback adds to it, and ConcurrentBag allows adds from
                    // several threads.
                    failedCloudUploadFileList = new ConcurrentBag<string>();
                    await windComputeClient.UploadInputFilesToUserBlobAsync(filesForUpload, OnFileUploadedToCloud, OnFileFailedToUploadToCloud);
                    if (failedCloudUploadFileList.Any())
                    {
                        // Failures are reported as source strings, so they are matched to
                        // FileInformation by file name only, ignoring case.
                        filesForUpload = filesForUpload.Where(requiredFile => failedCloudUploadFileList.Any(failedFileName =>
                            Path.GetFileName(failedFileName).Equals(requiredFile.FileName, StringComparison.OrdinalIgnoreCase))).ToList();

                        WaveWindTabProgressBarText = $"{numberOfRetries}. Re-Uploading";
                    }
                    else
                    {
                        return true;
                    }
                }

                var message = $"{numberOfRetries - 1} tries for uploading without success. Cloud computing not started. Please try again to start a new cloud job.";
                ActualStatus = message;
                Log.Error(message);

                return false;
            }
            catch (Exception ex)
            {
                // Access errors reset the progress bar and are rethrown, so the caller's catch
                // shows them in the warning bar. Other errors are logged and reported as a failed
                // upload.
                if (ex is UnauthorizedAccessException || ex is OBBEBEX.One.Compute.Core.PlatformClient.Exceptions.ForbiddenException
                    || ex is AccessViolationException || ex is OBBEBEX.One.Compute.Core.PlatformClient.Exceptions.PaymentRequiredException)
                {
                    Log.Error($"Exception in {nameof(UploadToCloudAndRetryIfUploadOfFilesFailAsync)} Exception: {ex} | {ex.InnerException}");
                    WaveWindTabProgressBarShallValue = 0;
                    WaveWindTabProgressBarIsValue = 0;

                    throw;
                }
                
                Log.Error(@$"Exception in {nameof(UploadToCloudAndRetryIfUploadOfFilesFailAsync)} Exception: ", ex);
                return false;
            }
        }

        /// <summary>
        /// Read in DOS and cloud mode: ReuseLatestInWorkspace with direct results skips the
        /// workspace search.
        /// </summary>
        public CloudDirectResultsPostProcessingType DirectResultsPostProcessingType { get; set; }

        // Selection for Pre- and/or Post processing only happens here.
        private async Task<(bool anyWorkspaceUsed, CloudWorkspace selectedWorkspace, bool workspaceFound)> SelectInputWorkspaceForPostProcessingOnlyAsync(string clientWorkspaceName, bool hasDirectResults)
        {            
            ActualStatus = "Collecting cloud workspaces...";

            IOneComputePlatformClient client = windComputeClient.OneComputeClient;

            // DOS and cloud mode searches automatically; otherwise the user picks a workspace in a
            // modal dialog.
            if (IsDosAndCloudMode)
            {
                return await SelectInputWorkspaceForPostProcessingOnlyInDosModeAsync(clientWorkspaceName, hasDirectResults, client);
            }
            else
            {
                var vm = new CloudWorkspaceSelectionViewModel(client, clientWorkspaceName, Model.WorkspaceId, hasDirectResults, IsDosAndCloudMode);
                vm.LoadData();
                var workspaceSelectionWindow = new View.CloudWorkspaceSelectionWindow(vm);
                // Only a confirmed dialog counts as found. Confirming without a selection gives
                // anyWorkspaceUsed false, and the caller then continues only when direct results
                // are used.
                var result = workspaceSelectionWindow.ShowDialog();
                if (result.HasValue && result.Value)
                {
                    return (vm.SelectedWorkspace != null, vm.SelectedWorkspace, true);
                }
            }

            return (false, null, false);
        }
        
        private async Task<(bool anyWorkspaceUsed, CloudWorkspace selectedWorkspace, bool workspaceFound)> SelectInputWorkspaceForPostProcessingOnlyInDosModeAsync(string clientWorkspaceName, bool hasDirectResults, IOneComputePlatformClient client)
        {
            // No search is made; the caller continues with a fresh workspace because direct
            // results are used.
            if (hasDirectResults && DirectResultsPostProcessingType == CloudDirectResultsPostProcessingType.ReuseLatestInWorkspace)
            {
                return (false, null, true);
            }

            var vm = new CloudWorkspaceSelectionViewModel(client, clientWorkspaceName, Model.WorkspaceId, hasDirectResults, IsDosAndCloudMode);

            // Find first completed and matching workspace from Cloud list - If not found, use none! (Will require full analysis)
            ActualStatus = "Searching for workspace with ID: " + Model.WorkspaceId;
            await vm.LoadData();
            // The first completed full-analysis workspace in list order wins.
            foreach (var workspace in vm.CloudWorkspaces)
            {
                JobInfo job = workspace.Job;

                // The task starts here but its result is awaited only for succeeded jobs; awaiting
                // it does not block this thread while the job properties arrive.
                var isFullAnalysisJob = IsFullAnalysisJobAsync(job, client);

                // For jobs that are not completed, the started task is never awaited.
                if (job.Status != WorkStatus.Completed)
                {
                    ActualStatus = "Workspace with ID: " + Model.WorkspaceId + " found, but not completed. Continue search.";
                }
                else if (!await isFullAnalysisJob)
                {
                    ActualStatus = "Completed workspace with ID: " + Model.WorkspaceId + " found, but is not a full analysis. Continue search.";
                }
                else
                {
                    ActualStatus = $"Using {workspace.DisplayName}, {workspace.Name}, {job.StartTime}";

                    // The workspace can now be used for post processing of the corresponding job...
                    return (true, workspace, true);
                }
            }

            // This still reports the workspace as found. The caller then continues only when
            // direct result files are used, and otherwise stops the run.
            ActualStatus = "No matching workspace found.";
            return (false, null, true);
        }

        /// <summary>
        /// Counts as a full analysis unless the job's description marks it otherwise. Missing or
        /// empty descriptions count as full.
        /// </summary>
        private static async Task<bool> IsFullAnalysisJobAsync(JobInfo job, IOneComputePlatformClient client)
        {
            JobProperties jobProperties = await client.GetJobPropertiesAsync(job.JobId);
            if (jobProperties.Properties.Any(p => p.Name == nameof(JobDescriptionTag.JobDescription)))
            {

                // ReSharper disable once VariableHidesOuterVariable
                string jobDescriptionValue = jobProperties[nameof(JobDescriptionTag.JobDescription)];

                if (string.IsNullOrEmpty(jobDescriptionValue))
                {
                    return true;
                }

                // Any exact superelement description excludes the job.
                var superelementJobDescriptions = CommonConstants.GetSuperelementJobDescriptions();

                if (superelementJobDescriptions.ContainsKey(jobDescriptionValue))
                {
                    return false;
                }

                // The description is split into tags, and a job counts as full only when the
                // StructuralAnalysis tag is present.
                var jobDescriptionTags =
                    Providers.CloudJobDescriptionProvider.InterpretJobDescriptionValue(jobDescriptionValue);
                if (!jobDescriptionTags.Contains(nameof(JobDescriptionTag.StructuralAnalysis)))
                {
                    return false;
                }
            }
            // ReSharper disable once RedundantJumpStatement
            return true;
        }

        /// <summary>
        /// The default None lets callers ask without a superelement format.
        /// </summary>
        internal bool ShallRunPostProcessingOnly(SuperelementFormatType superelementFormatType = SuperelementFormatType.None)
        {
            switch (Model.ProjectSettings.StructureType)
            {
                case StructureType.Fixed:
                    if (Model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential)
                    {
                        // Superelement conversion formats always run the full analysis.
                        if (superelementFormatType is SuperelementFormatType.BHawC or SuperelementFormatType.Bladed or SuperelementFormatType.VTS_FLEX5 or
                            SuperelementFormatType.SpatialConvergence)
                        {
                            return false;
                        }

                        // Post-processing only means post processing is enabled while Wajac,
                        // Merger and Sestra are all off.
                        bool shallRunSimo = ShallRunWajac || ShallRunMerger || ShallRunSestra;
                        return ShallRunPostProcessing && !shallRunSimo;
                    }
                    else if (Model.ProjectSettings.WorkflowType == WorkflowType.IntegratedDirectResults)
                    {
                        return ShallRunPostProcessing;
                    }
                    // Other fixed workflows fall through to false.
                    break;
                case StructureType.Floating:
                    // Either flag forces a full run; a null General counts as neither.
                    if (Model.General?.ShallRunPrecomputeUnitResponse == true || Model.General?.ShallRunResponseReconstruction == true)
                    {
                        return false;
                    }
                    // Same rule as the fixed case, using the floating analysis steps.
                    return ShallRunPostProcessing &&
                           !(ShallRunSestra || ShallRunFloatingWasimStru || ShallRunFloatingWasimSolve || ShallRunFloatingWasimSnapshots || ShallRunFloatingWasimSetup);
            }

            return false;
        }

        /// <summary>
        /// Always false for the superelement-sequential workflow; otherwise true when any selected
        /// combination has a direct result input file.
        /// </summary>
        private bool DirectResultFilesAreUsed() => 
            Model.ProjectSettings.WorkflowType != WorkflowType.SuperelementSequential && 
            Model.WaveWindCombination.Any(d => d.Selected && d.HasDirectResultInputFile());

        private void OnFileUploadedToCloud(object sender, DataTransferEventArgs args)
        {
            try
            {
                // The exception text is shown briefly, and the transfer summary below overwrites
                // it.
                if (!string.IsNullOrEmpty(args.Exception?.Message))
                {
                    ActualStatus = args.Exception.Message;
                }
                UploadedFileName = $"{args.Source}";
                // Counts completed files against WaveWindTabProgressBarShallValue, which the retry
                // loop sets to the pass's file count.
                WaveWindTabProgressBarIsValue++;
                // Start and end times are shown as HH:MM:SS, followed by the file's readable size.
                ActualStatus = $"Transfer started: {args.StartTime.Hour:D2}:{args.StartTime.Minute:D2}:{args.StartTime.Second:D2} ended: {args.EndTime.Hour:D2}:{args.EndTime.Minute:D2}:{args.EndTime.Second:D2}: File: '{args.Source}' ({FileUtils.HumanReadableFileSizeString(args.Source.ToString())}).";
            }
            catch (Exception ex)
            {
                // Exceptions are logged and shown, so nothing escapes back into the upload
                // client's callback.
                string debugStatus = $"Exception occurred in: OnFileUploadedToCloud: {Log.Debug(ex)}";
                Log.Error(debugStatus);
                ActualStatus = debugStatus;
            }
        }

        private void OnFileFailedToUploadToCloud(object sender, DataTransferEventArgs args)
        {
            try
            {
                if (!string.IsNullOrEmpty(args.Exception?.Message))
                {
                    ActualStatus = args.Exception.Message;
                }
                string fileName = $"{args.Source}";
                ActualStatus = $"Failed to upload file: {fileName ?? "null"}";
                // The retry loop reads this bag after the pass to choose which files to upload
                // again.
                failedCloudUploadFileList.Add(fileName);
                // Failed files also advance the bar, so it reaches the total whatever the outcome.
                WaveWindTabProgressBarIsValue++;
            }
            catch (Exception ex)
            {
                string debugStatus = $"Exception occurred in: OnFileFailedToUploadToCloud: {Log.Debug(ex)}";
                Log.Error(debugStatus);
                ActualStatus = debugStatus;
            }
        }

        /// <summary>
        /// Created once and then reused. The event handlers are attached only at creation, so they
        /// are never subscribed twice.
        /// </summary>
        private void EnsureWindComputeClient()
        {
            if (windComputeClient != null)
            {
                return;
            }
            windComputeClient = new WindComputeClient(CurrentCloudComputeEnvironment)
            {
                ClientCredentials = GetCloudClientCredentials(),
                KeepLocalFiles = keepLocalFiles
            };
            windComputeClient.LogStatusUpdated += WindComputeClientLogStatusUpdatedEvent;
            windComputeClient.AuthenticationStateChanged += WindComputeClientAuthenticationStateChangedEvent;
            // Runs after the handlers are attached, so the new client starts with the current
            // developer mode.
            SynchronizeDeveloperModeToWindComputeClient();
        }

        /// <summary>
        /// Forwards the client's log status text to the status line.
        /// </summary>
        private void WindComputeClientLogStatusUpdatedEvent(object sender, LogStatusUpdateEventArgs e) => ActualStatus = e.Status;
    }
}
