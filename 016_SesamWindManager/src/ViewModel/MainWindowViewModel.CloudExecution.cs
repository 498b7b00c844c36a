/*
 * Cloud runs are prepared, connected and downloaded here, and the user is logged in and out of the
 * cloud compute client. Syncing with an ongoing job authenticates, lets the user pick a job and
 * builds the load case list, which also fills TasksInExecution. It then sets download filters and
 * connects the shared windComputeClient to that job. Downloading from a finished workspace fetches
 * the work item properties once and starts one download job per selected combination, matched by
 * directory name. Authentication must come before job selection, because the selection view model
 * is built from windComputeClient.OneComputeClient, and logging out sets that client to null.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using OBBEBEX.One.Compute.Core.JobProperties;
using OBBEBEX.One.Compute.Core.Scheduling;
using MELVENIX.Sesam.Wind.Cloud.Shared;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.BHawC;
using MELVENIX.Sesam.Wind.Helpers.DesignLoadCase;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.Windows.Xaml;
using MELVENIX.Sesam.Wind.StructureCompute;
using MELVENIX.Sesam.Wind.Workflow;
using GALDALOR.Sesam.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel;
using SesamWindManager.Models;
using SesamWindManager.Properties;
using SesamWindManager.View;
using SesamWindModel;

namespace SesamWindManager.ViewModel
{
    public partial class MainWindowViewModel
    {
        /// <summary>
        /// Returns one load case per selected combination that is not excluded by UniqueId, and
        /// adds a matching WindAnalysisJob to TasksInExecution. Combinations dropped by the
        /// spectrum, file or first timing checks are skipped without failing the run. A Wajac or
        /// second timing failure fails the whole run. Example: with three selected combinations
        /// where the second fails the Wajac check, the first gets a job, the third is marked not
        /// started, and then the first is marked not started too. TasksInExecution is cleared and
        /// null is returned.
        /// </summary>
        private List<SesamWindLoadcase> GetCollectionOfLoadCasesAndAddTasksInExecutionForOneCompute(
            bool isSuperelementAnalysis,
            SuperelementFormatType superelementFormatType,
            string jobStatus,
            IReadOnlyCollection<SesamWindExtensionSetUpWaveWindCombination> doNotAddTheseLoadcases)
        {
            // Marks a combination as finished but faulted at 100 percent, so it shows as not run
            // rather than pending.
            void SetStatusToNotStarted(SesamWindExtensionSetUpWaveWindCombination f)
            {
                f.JobStatus = "Not started due to errors in other design load cases.";
                f.Progress = 100;
                f.AnalysisState = AnalysisState.Faulted;
            }

            // Once this is false, every later combination is marked not started, and every load
            // case already collected is rolled back after the loop.
            var tasksExecutionAllCombinationsOk = true;
            try
            {
                // The directory listing is read once and passed to path generation, so each
                // combination can reuse an existing folder instead of getting a new one.
                HashSet<string> allDirectories = FindFolder.GetDirectoriesInFolder(ProjectFolderPath);
                var listOfSesamWindLoadcases = new List<SesamWindLoadcase>();

                // The index i is passed to CreateExecutionModelCombination, which is why this loop
                // goes by index.
                for (var i = 0; i < Model.WaveWindCombination.Length; i++)
                {
                    var combination = Model.WaveWindCombination[i];
                    // Exclusions are matched by UniqueId, so a different object for the same
                    // combination is still excluded.
                    if (!combination.Selected || doNotAddTheseLoadcases.Any(x => x.UniqueId == combination.UniqueId))
                    {
                        continue;
                    }

                    // For fixed superelement OWT models, a combination with an enabled but invalid
                    // wave spectrum is skipped silently and does not fail the run.
                    if (SesamWindModelVisibilityExtensions.FixedSuperelementOwt(Model) &&
                        combination.SpectrumEnabled && !ValidateWaveSpectrum.Validate(combination.WaveSpectrum))
                    {
                        continue;
                    }

                    // The interface or displacement file check applies only to load case analysis
                    // on fixed superelement OWT models. A missing file skips the combination, and
                    // the reason is reported through ActualStatus.
                    if (!isSuperelementAnalysis && SesamWindModelVisibilityExtensions.FixedSuperelementOwt(Model) &&
                        !FilesForThisLoadCaseExistAndHaveTheRightFormat(
                            Model.ProjectSettings.ForceControlledAnalysis,
                            Model.ProjectSettings.DisplacementControlledAnalysis,
                            combination))
                    {
                        continue;
                    }

                    // A combination skipped here leaves the overall flag untouched. Any progress
                    // or state the check sets is kept.
                    if (IsTheTimingNotCorrectForThisCombinationThenSetProgressAndAnalysisStateAccordingly(combination, superelementFormatType))
                    {
                        continue;
                    }

                    // Progress and status are reset before the checks below, which may overwrite
                    // them with a failure state.
                    UpdateLoadCaseProgressInPercentage(combination, 0);
                    combination.JobStatus = jobStatus;
                    string loadCaseDirectory = FileUtils.GeneratePathForWaveWindCombinationOrTakeExistingIfExists(ProjectFolderPath, combination, allDirectories);
                    bool isThisAnUlsStaticLoadCase = Utils.IsThisAnUlsStaticLoadCase(combination, Model.ProjectSettings.WorkspaceType);

                    // The Wajac file check runs only when Utils.NeedToCheckForOpt15 asks for it. A
                    // failure marks the whole run as failed, not just this combination.
                    if (Utils.NeedToCheckForOpt15(isThisAnUlsStaticLoadCase, isSuperelementAnalysis, ShallRunWajac) &&
                        AreWajacFileAreNotCorrectForThisCombinationThenSetProgressAndAnalysisStateAccordingly(combination))
                    {
                        tasksExecutionAllCombinationsOk = false;
                        continue;
                    }

                    // Unlike the check above, a timing failure at this point fails the whole run.
                    if (IsTheTimingNotCorrectForThisCombinationThenSetProgressAndAnalysisStateAccordingly(combination, superelementFormatType))
                    {
                        tasksExecutionAllCombinationsOk = false;
                        continue;
                    }

                    // After any failure, later combinations are not built at all, only marked as
                    // not started.
                    if (!tasksExecutionAllCombinationsOk)
                    {
                        SetStatusToNotStarted(combination);
                        continue;
                    }

                    // A null result is dropped without failing the run, so it gets no job and no
                    // rollback.
                    SesamWindLoadcase sesamWindLoadcase = CreateExecutionModelCombination(Model.ProjectSettings, combination, loadCaseDirectory, i, isThisAnUlsStaticLoadCase, CleanUpLocation.Cloud);
                    if (sesamWindLoadcase != null)
                    {
                        listOfSesamWindLoadcases.Add(sesamWindLoadcase);
                        // With Bladed analysis on, the load case also runs the Bladed-to-SIN
                        // conversion, uses the post-processing setting for the framework, and gets
                        // a fixed Bladed project file name.
                        if (Model.General.ShallRunBladedAnalysis)
                        {
                            sesamWindLoadcase.RunBladedToSinConverter = Model.General.ShallRunBladedAnalysis;
                            sesamWindLoadcase.RunFramework = Model.General.ShallRunPostProcessing;
                            sesamWindLoadcase.Model.ProjectSettings.BladedPjFile = "parked.$PJ";
                        }
                        // Only the load case analysis job is subscribed here, so its property
                        // changes reach the UI. The superelement job gets no handler in this
                        // method and is flagged to create the wave height file load case.
                        if (!isSuperelementAnalysis)
                        {
                            // Load case analysis, with the definition for the structure type
                            var windAnalysisJob = new WindAnalysisJob(GetCorrectWindAnalysisTaskDefinitionForThisCombination(combination, sesamWindLoadcase), combination, sesamWindLoadcase) {ProjectFolderPath = ProjectFolderPath, SuppressEvents = false};
                            windAnalysisJob.PropertyChanged += AnalysisJobPropertyChanged;
                            TasksInExecution.Add(windAnalysisJob);
                        }
                        else
                        {
                            WindAnalysisJob windAnalysisJob = CreateSuperelementJob(combination, sesamWindLoadcase, superelementFormatType, CleanUpLocation.Cloud);
                            windAnalysisJob.Loadcase.CreateWaveHeightFileLoadCase = true;
                            TasksInExecution.Add(windAnalysisJob);
                        }
                    }
                }

                // When every check passed, the caller gets the full list, and the jobs stay in
                // TasksInExecution.
                if (tasksExecutionAllCombinationsOk)
                {
                    return listOfSesamWindLoadcases;
                }
                // A late failure undoes the earlier work: jobs already added are cleared, and
                // their combinations are shown as not started.
                foreach (var sesamWindLoadcase in listOfSesamWindLoadcases)
                {
                    SetStatusToNotStarted(sesamWindLoadcase.Combination);
                }
                TasksInExecution.Clear();
                ActualStatus = "At least one load case had errors that need to be fixed before the analysis can be run.";
                return null;
            }
            catch (Exception ex)
            {
                // The exception is only logged, and the caller gets null, the same as the error
                // case above.
                Log.Error(@"Exception in " + System.Reflection.MethodBase.GetCurrentMethod()?.Name + @": ", ex);
            }
            return null;
        }


        /// <summary>
        /// This is needed to test combinations that do not need interface or displacement file.
        /// </summary>
        private bool FilesForThisLoadCaseExistAndHaveTheRightFormat(
            bool isForceControlled,
            bool isDisplacementControlled,
            SesamWindExtensionSetUpWaveWindCombination combination)
        {
            // A true result means the combination is not skipped. That happens when the merger is
            // not run, when there is no combination, or, further down, when no file is named.
            if (!ShallRunMerger || combination == null)
            {
                return true;
            }

            string interfaceOrDisplacementFile = string.Empty;
            // Force-controlled analysis takes precedence and checks WindInputFile. If neither flag
            // is set, the file name stays empty and the result is true.
            if (isForceControlled)
            {
                interfaceOrDisplacementFile = combination.WindInputFile;
            }
            else if (isDisplacementControlled)
            {
                interfaceOrDisplacementFile = combination.InterfaceDisplacementFile;
            }

            if (string.IsNullOrEmpty(interfaceOrDisplacementFile))
            {
                return true;
            }

            // The file name is resolved relative to ProjectFolderPath.
            if (!File.Exists(Path.Combine(ProjectFolderPath, interfaceOrDisplacementFile)))
            {
                ActualStatus = $"Combination '{combination.Name}{combination.UniqueId}' will not be analysed because the file \"{interfaceOrDisplacementFile}\" does not exist.";
                return false;
            }

            // Only the first unsupported character found is reported, and the method returns
            // straight away.
            foreach (var illegalCharacter in IllegalCharactersForOneCompute.Where(illegalCharacter => interfaceOrDisplacementFile.Contains(illegalCharacter)))
            {
                ActualStatus = $"Combination '{combination.Name}{combination.UniqueId}' will not be analysed because the file \"{interfaceOrDisplacementFile}\" contains this unsupported character: \"{illegalCharacter}\".";
                return false;
            }

            return true;
        }

        private static WindAnalysisTaskDefinition GetSuperElementModelAnalysisTaskDefinition()
        {
            return TaskRepository.GetTaskDefinition("SuperElementLoadCaseAnalysisTask");
        }

        /// <summary>
        /// Builds a ProjectFile for each required file on the thread pool, reading each size from
        /// disk. If FileInfo.Length throws, for example because a file is missing, the files
        /// gathered so far are still returned. ConcurrentBag does not keep insertion order, so the
        /// list may not follow the order of requiredInputFiles.
        /// </summary>
        private async Task<List<ProjectFile>> GetListOfWorkspaceFilesAsync(string workspaceDirectory, List<string> requiredInputFiles)
        {
            var workspaceFiles = new ConcurrentBag<ProjectFile>();
            try
            {
                await Task.Run(() =>
                {
                    foreach (string file in requiredInputFiles)
                    {
                        var projectFile = new ProjectFile
                        {
                            WorkspaceDirectory = workspaceDirectory, FilePathInWorkspace = file, FileName = Path.GetFileName(file), Size = new FileInfo(file).Length
                        };
                        workspaceFiles.Add(projectFile);
                    }
                });
                if (Log.IsInfoEnabled)
                {
                    Log.Info($@"list.Count: {workspaceFiles.Count}");
                }

                return workspaceFiles.ToList();
            }
            catch (Exception exc)
            {
                // Log.Debug returns the text that is shown in the status line.
                ActualStatus = @"Exception occurred: " + Log.Debug(exc);
            }

            return workspaceFiles.ToList();
        }

        private void DownloadFilesForCombination(
            SesamWindExtensionSetUpWaveWindCombination combination,
            CloudWorkspace cloudWorkspace,
            IEnumerable<WorkItemProperties> jobWorkItemProperties,
            SuperelementFormatType superElementFormat)
        {
            // Declared outside the try so the catch block can strip this suffix from the
            // per-combination status.
            var expectedWorkItemNotFoundErrorMessage = string.Empty;
            // The value -1 acts as a marker for "no state to apply". Only the missing work item
            // path replaces it with Faulted.
            AnalysisState initState = (AnalysisState)(-1);

            try
            {
                string expectedLoadCaseDirectoryName = FileUtils.GenerateDirectoryNameForWaveWindCombination(combination);

                string pipeId = cloudWorkspace.Job.JobId;
                string workItemId = null;

                // Work items are looked up by Tag, which must equal the load case directory name.
                // Items without a tag are ignored. If two work items share a tag, ToDictionary
                // throws, and the catch then sets only JobStatus, leaving the analysis state
                // unchanged.
                if (!jobWorkItemProperties.Where(wip => wip.Tag != null).ToDictionary(wip => wip.Tag, wip => wip).TryGetValue(expectedLoadCaseDirectoryName, out WorkItemProperties jobWorkItemProperty))
                {
                    initState = AnalysisState.Faulted;
                    expectedWorkItemNotFoundErrorMessage = " Load case directory: '" + expectedLoadCaseDirectoryName + "'.";
                    throw new ApplicationException("Unable to download results. No results exist in cloud storage for this load case." + expectedWorkItemNotFoundErrorMessage);
                }
                workItemId = jobWorkItemProperty.Id;

                // The blob location of the results comes from the job id and the work item id.
                string relativeBlobDirectoryPath = WindComputeClient.GetRelativeBlobDirectoryPathWithinUserContainer(pipeId, workItemId);
                string localDestinationLoadCaseDirectory = Path.Combine(ProjectFolderPath, expectedLoadCaseDirectoryName);

                // Folder filter
                Dictionary<string, List<string>> allSuffixesExceptFolderSuffixes = CloudDownloadConfigurationViewModel.GetCurrentDownloadOptions(out Dictionary<string, List<string>> folderSuffixes);
                windComputeClient.SetDownloadFilters(allSuffixesExceptFolderSuffixes, folderSuffixes);

                var downloadSpecification = new DownloadSpecification(combination.Name, windComputeClient, pipeId, workItemId, relativeBlobDirectoryPath, localDestinationLoadCaseDirectory, windComputeClient.FileShallBeDownloaded);
                var windAnalysisJob = new WindAnalysisJob(TaskRepository.GetTaskDefinition("DownloadFilesTask"), combination, downloadSpecification) {ProjectFolderPath = ProjectFolderPath};

                // For fixed structures in the VTS_FLEX5, Bladed or BHawC format, the BHawC handler
                // is used. The format is recorded in a shared property, so the last combination
                // downloaded decides its value.
                if ((superElementFormat == SuperelementFormatType.VTS_FLEX5 ||
                     superElementFormat == SuperelementFormatType.Bladed ||
                     superElementFormat == SuperelementFormatType.BHawC) &&
                    Model.ProjectSettings.StructureType == StructureType.Fixed)
                {
                    windAnalysisJob.PropertyChanged += BhawcJobPropertyChanged;
                    ConvertFormatSetByDownloadTask = superElementFormat;
                }
                else if (Model.ProjectSettings.StructureType == StructureType.Floating &&
                         cloudWorkspace.Description.StartsWith("Precompute "))
                {
                    windAnalysisJob.PropertyChanged += AnalysisJobPropertyChanged;
                }
                else
                {
                    windAnalysisJob.PropertyChanged += AnalysisJobPropertyChanged;
                }

                // The download task is started before it is added to TasksInExecution and the UI
                // is notified.
                windAnalysisJob.RunTask();
                Log.Info($@"Adding new download job: {windAnalysisJob.JobId} - {windAnalysisJob}");
                TasksInExecution.Add(windAnalysisJob);
                OnPropertyChanged(() => StartedExecutions);
            }
            catch (Exception exc)
            {
                var excWithTag = Log.Debug(exc);
                // The directory suffix is stripped again for the per-combination status, so only
                // ActualStatus carries it. When the suffix is empty, Replace with an empty old
                // value throws, so the text is then kept as it is.
                var excWithTagRemoved = string.IsNullOrEmpty(expectedWorkItemNotFoundErrorMessage) ? excWithTag : excWithTag.Replace(expectedWorkItemNotFoundErrorMessage, string.Empty);
                combination.JobStatus = excWithTagRemoved;
                if (initState != (AnalysisState)(-1))
                {
                    combination.AnalysisState = initState;
                    combination.Progress = 100;
                }
                ActualStatus = excWithTag;
            }
        }

        /// <summary>
        /// Entry point for command-line runs. It uses the same flow as the interactive download.
        /// </summary>
        public async Task DownloadFinishedWorkspaceFromCommandLineAsync()
        {
            await DownloadFinishedWorkspaceInternalAsync();
        }

        public bool DownloadIsOngoing { get; set; }

        public ICommand SyncWithCloudCommand { get; private set; }

        private async Task DownloadFinishedWorkspaceInternalAsync()
        {
            try
            {
                // Fields stay disabled during authentication and workspace selection. The finally
                // block re-enables them on every exit path.
                MainWindowFieldsEnabled = false;
                DownloadIsOngoing = true;

                // Only selected combinations are downloaded. With response reconstruction on, the
                // download may go ahead even when none is selected.
                var selectedCombinations = Model.WaveWindCombination.Where(lc => lc.Selected).ToList();
                if (Model.WaveWindCombination == null || (!selectedCombinations.Any() && Model.ProjectSettings?.AnalysisMethod?.ResponseReconstruction != true))
                {
                    InformUserThatNoDlcsAreSelected();
                    return;
                }
                // AuthenticateForCloudComputeAsync catches its own errors, so success is checked
                // separately through the client's state.
                await AuthenticateForCloudComputeAsync();
                if (!IsAuthenticatedForCloudCompute())
                {
                    return;
                }


                // The workspace name is the last segment of the project folder path.
                var userWorkspaceName = Path.GetFileName(ProjectFolderPath);
                (string _, CloudWorkspace finishedCloudWorkspace) = await SelectOngoingJobOrFinishedWorkspaceAsync(userWorkspaceName, Model.WorkspaceId, string.Empty, false, true);
                MainWindowFieldsEnabled = true;

                if (finishedCloudWorkspace == null)
                {
                    InformUserThatNothingWasSelected();
                    return;
                }
                ActualStatus = "Initiating download from finished workspace.";
                // Earlier tasks are cleared, so the list shows only the download jobs started
                // below.
                TasksInExecution.Clear();
                FilterAnalysisState.UpdateFilterDisplayInformation(false);

                var finishedJobId = finishedCloudWorkspace.Job.JobId;
                // The work item properties are fetched once and shared by every combination's
                // lookup.
                List<WorkItemProperties> jobWorkItemProperties = await GetResultLakeContextInfoAsync(finishedJobId);

                // The superelement format is read from the finished workspace's description.
                SuperelementFormatType superElementFormat = Prefix.SuperElementFormatTypeBasedOnString(finishedCloudWorkspace.Description);
               
                foreach (SesamWindExtensionSetUpWaveWindCombination selectedCombination in selectedCombinations)
                {
                    HandleInitialFilterStateTransition(selectedCombination);
                    // Each combination handles its own errors, so one missing result does not stop
                    // the other downloads.
                    DownloadFilesForCombination(selectedCombination, finishedCloudWorkspace, jobWorkItemProperties, superElementFormat);
                }

                // Floating precompute workspaces, and BHawC or Bladed formats, also need results
                // for load cases that are not in the model, so synthetic combinations are
                // downloaded for them.
                if (Model.ProjectSettings.StructureType == StructureType.Floating &&
                    finishedCloudWorkspace.Description.StartsWith("Precompute "))
                {
                    DownloadFilesForCombination(BasicPrecomputeUnitResponseCombination(), finishedCloudWorkspace, jobWorkItemProperties, superElementFormat);
                }

                if (superElementFormat == SuperelementFormatType.BHawC || superElementFormat == SuperelementFormatType.Bladed)
                {
                    DownloadFilesForCombination(BasicCalmSeaGravityCombination(), finishedCloudWorkspace, jobWorkItemProperties, superElementFormat);
                }

                ActualStatus = "Completed download from finished workspace.";
            }
            catch (Exception exc)
            {
                var statusMsg = @"Exception occurred in: " + nameof(DownloadFinishedWorkspaceInternalAsync) + @": " + Log.Debug(exc);
                ActualStatus = statusMsg;
            }
            finally
            {
                MainWindowFieldsEnabled = true;
                DownloadIsOngoing = false;
            }
        }

        private void InformUserThatNothingWasSelected()
        {
            Log.Warn("No workspace selected.");
            ActualStatus = "No workspace selected.";
        }

        private void InformUserThatNoDlcsAreSelected()
        {
            Log.Warn("No load case(s) selected.");
            ActualStatus = "No load case(s) selected.";
        }

        /// <summary>
        /// Builds a combination that is not taken from the model and is used only to download its
        /// results.
        /// </summary>
        private SesamWindExtensionSetUpWaveWindCombination BasicCalmSeaGravityCombination()
        {
            var combination = GetNewWaveWindCombination();
            combination.Name = "CalmSeaGravity";
            combination.UniqueId = "00000000-0000-0000-0000-000000000000";
            return combination;
        }

        /// <summary>
        /// Builds a combination that is not taken from the model and is used only to download
        /// precompute results.
        /// </summary>
        internal SesamWindExtensionSetUpWaveWindCombination BasicPrecomputeUnitResponseCombination()
        {
            var combination = GetNewWaveWindCombination();
            combination.Name = "PrecomputeUnitResponse";
            combination.UniqueId = "10000000-0000-0000-0000-000000000000";
            return combination;
        }

        public ICommand ConnectWithCloudJobCommand { get; private set; }

        /// <summary>
        /// Syncing is always allowed.
        /// </summary>
        internal static bool CanSyncWithCloud()
        {
            return true;
        }

        /// <summary>
        /// Connects the local project to an ongoing cloud job. The load cases are built first, so
        /// their jobs exist in TasksInExecution and the connection can attach to them. JobInCloud
        /// is set at the start and is not reset in this method.
        /// </summary>
        private async Task SyncWithOngoingJobAsync()
        {
            try
            {
                JobInCloud = true;
                MainWindowFieldsEnabled = false;

                var selectedCombinations = Model.WaveWindCombination.Where(lc => lc.Selected).ToList();
                if (!selectedCombinations.Any())
                {
                    InformUserThatNoDlcsAreSelected();
                    return;
                }

                await AuthenticateForCloudComputeAsync();
                if (!IsAuthenticatedForCloudCompute())
                {
                    return;
                }

                string userWorkspaceName = Path.GetFileName(ProjectFolderPath);
                (string ongoingJobId, _) = await SelectOngoingJobOrFinishedWorkspaceAsync(userWorkspaceName, Model.WorkspaceId, string.Empty, true, false);
                MainWindowFieldsEnabled = true;

                if (ongoingJobId == null)
                {
                    InformUserThatNothingWasSelected();
                    return;
                }

                ActualStatus = "Connecting to cloud job...";
                var dLCsThatCannotBeAdded = new List<SesamWindExtensionSetUpWaveWindCombination>();

                // Runs on the thread pool as a non-superelement, FixedVHub build. The exclusion
                // list is empty, so every selected combination is considered.
                List<SesamWindLoadcase> collectionOfLoadCases = await Task.Run(() => GetCollectionOfLoadCasesAndAddTasksInExecutionForOneCompute(false, SuperelementFormatType.FixedVHub, SesamWindManager.Properties.Resources.Connecting, dLCsThatCannotBeAdded));
                // A null result covers both failed checks and an exception, and in either case no
                // connection is made.
                if (collectionOfLoadCases == null || !collectionOfLoadCases.Any())
                {
                    ActualStatus = "No load cases selected for cloud analysis.";
                    return;
                }

                // Folder filter
                Dictionary<string, List<string>> allSuffixesExceptFolderSuffixes = CloudDownloadConfigurationViewModel.GetCurrentDownloadOptions(out Dictionary<string, List<string>> folderSuffixes);
                windComputeClient.SetDownloadFilters(allSuffixesExceptFolderSuffixes, folderSuffixes);

                // The job id is stored before connecting, so it is set even if ConnectJobAsync
                // throws.
                oneComputeJobId = ongoingJobId;
                await windComputeClient.ConnectJobAsync(ongoingJobId, collectionOfLoadCases, TasksInExecution.Values);
                Log.Info("Cloud JobID: " + oneComputeJobId);
                ActualStatus = "Connected to cloud job.";
            }
            catch (Exception exc)
            {
                var statusMsg = @"Exception occurred in: " + nameof(SyncWithOngoingJobAsync) + @": " + Log.Debug(exc);
                ActualStatus = statusMsg;
            }
            finally
            {
                MainWindowFieldsEnabled = true;
            }
        }

        /// <summary>
        /// Returns the job id with no workspace when an ongoing job is picked, and no job id with
        /// the workspace when a finished workspace is picked. It returns neither when the user
        /// cancels or nothing matches. In DOS and cloud mode no dialog is shown, and the first
        /// workspace whose job has completed is chosen.
        /// </summary>
        private async Task<(string, CloudWorkspace)> SelectOngoingJobOrFinishedWorkspaceAsync(string clientWorkspaceName, string workspaceId, string description, bool syncMode, bool downloadMode)
        {
            var jobSelectionViewModel = new CloudJobSelectionViewModel(windComputeClient.OneComputeClient, clientWorkspaceName, workspaceId, syncMode, downloadMode, IsDosAndCloudMode)
            {
                WorkspaceDescription = description,
                NumberOfParallelTasks = NumberOfParallelTasks
            };

            if (IsDosAndCloudMode)
            {
                await jobSelectionViewModel.LoadData();
                // Both the null check and the emptiness check are needed before the loop.
                if (jobSelectionViewModel.CloudWorkspaces is { } && jobSelectionViewModel.CloudWorkspaces.Any())
                {
                    foreach (CloudWorkspace cloudWorkspace in jobSelectionViewModel.CloudWorkspaces)
                    {
                        // Workspaces without a job, or whose job has not completed, are passed
                        // over.
                        if (!(cloudWorkspace.Job is null) && cloudWorkspace.Job.Status == WorkStatus.Completed)
                        {
                            jobSelectionViewModel.SelectedWorkspace = cloudWorkspace;
                            return (null, jobSelectionViewModel.SelectedWorkspace);
                        }
                    }
                }

                ActualStatus = "No matching workspace found.";
                return (null, null);
            }

            // The dialog is modal, so the result is read only after the user closes it.
            var jobSelectionDialog = new CloudJobSelectionWindow(jobSelectionViewModel);
            jobSelectionDialog.ShowDialog();
            if (!jobSelectionViewModel.DialogResult)
            {
                return (null, null);
            }

            // A selected job takes precedence over a selected workspace.
            return jobSelectionViewModel.SelectedJob != null ? 
                (jobSelectionViewModel.SelectedJob.JobId, null) : 
                jobSelectionViewModel.SelectedWorkspace != null ? 
                    (null, jobSelectionViewModel.SelectedWorkspace) : 
                    (null, null);
        }

        private async Task<List<WorkItemProperties>> GetResultLakeContextInfoAsync(string jobId)
        {
            // The properties are copied into a list so the caller can enumerate them more than
            // once.
            return (await windComputeClient.GetWorkItemPropertiesAsync(jobId)).ToList();
        }

        public async Task DeleteRegressionTestDataAsync(string logOverrideDirectory)
        {
            await AuthenticateForCloudComputeAsync();
            await windComputeClient.DeleteRegressionTestDataAsync(logOverrideDirectory);
        }

        public ICommand AuthenticateForCloudComputeCommand { get; private set; }

        /// <summary>
        /// The command is enabled only while the user is not authenticated.
        /// </summary>
        internal bool CanAuthenticateForCloudCompute()
        {
            return !IsAuthenticatedForCloudCompute();
        }

        private bool IsAuthenticatedForCloudCompute()
        {
            // The user counts as authenticated once both the client and its OneComputeClient
            // exist. Logging out sets the client to null, so this turns false.
            return windComputeClient?.OneComputeClient != null;
        }

        private async Task AuthenticateForCloudComputeAsync()
        {
            try
            {
                // The client is ensured before authenticating. Errors are reported through
                // ActualStatus and the log, not rethrown.
                EnsureWindComputeClient();
                await windComputeClient.AuthenticateForCloudComputeAsync();
            }
            catch (Exception exc)
            {
                Log.Error(@"User could not be authenticated.");
                ActualStatus =
                    $@"Error during authentication to '{CurrentCloudComputeEnvironment}' and '{CurrentCloudComputeEnvironment.ServiceBaseUrl}'. Exception: {Log.Debug(exc)}";
            }
        }


        /// <summary>
        /// Keeps the displayed user name in step with the client's authentication state.
        /// </summary>
        private void WindComputeClientAuthenticationStateChangedEvent(object sender, AuthenticationStateChangedEventArgs e)
        {
            UserName = e.UserName;
        }

        private (string AuthServerBaseUrl, string AuthClientId, string AuthClientSecret, string AuthScope, string ServiceBaseUrl, string AzurePoolName) GetCloudClientCredentials()
        {
            // The command-line values are used only in DOS and cloud mode. Otherwise all six
            // values are null.
            return IsDosMode && IsDosAndCloudMode ? (DefaultAuthServer, AuthClientFromCommandline, AuthSecretFromCommandline, DefaultAuthScope, ApiAddressFromCommandline, AzurePoolFromCommandline) : (null, null, null, null, null, null);
        }

        public ICommand LogOutFromCloudComputeCommand { get; private set; }

        private void LogOutFromCloudCompute()
        {
            LogOutFromCloudComputeInternal();
        }

        /// <summary>
        /// Passing false logs out without touching the status line. The client is set to null, so
        /// the next authentication starts from a new client state.
        /// </summary>
        private void LogOutFromCloudComputeInternal(bool updateStatus = true)
        {
            windComputeClient?.LogOut();
            windComputeClient = null;
            if (updateStatus)
            {
                ActualStatus = "User logged out.";
            }
        }
    }
}
