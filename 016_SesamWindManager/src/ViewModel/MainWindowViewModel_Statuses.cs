/*
 * Turns task-execution job events into status text, progress, sounds and command re-evaluation for
 * the main window. Analysis jobs and superelement-conversion jobs each raise property-change
 * events that carry a JobEvent. Each handler first checks whether the sending job's id is missing
 * from waveWindCombinationLookup. If it is missing, the job is a special run (precompute, calm-sea
 * gravity or convergence) that only updates ActualStatus. Otherwise the matching grid combination
 * gets its JobStatus and progress updated according to the event type and job state. Faulted and
 * aborted jobs are taken out of TasksInExecution. Helper methods map superelement formats to run
 * labels, format event times, copy produced .dat files into the superelement folder, and look for
 * expected output files in folders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Media;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using MELVENIX.One.Compute.Platform.Client.Extensions;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Cloud.Shared.CloudEnvironmentSettings;
using MELVENIX.Sesam.Wind.DamageResults;
using MELVENIX.Sesam.Wind.DamageResults.Floating;
using MELVENIX.Sesam.Wind.Helpers.ApplicationsUsed;
using MELVENIX.Sesam.Wind.Helpers.BHawC;
using MELVENIX.Sesam.Wind.Helpers.Date;
using MELVENIX.Sesam.Wind.Helpers.File;
using OBBEBEX.One.TaskExecution;
using GALDALOR.Sesam.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;
using SesamWindFatigueResults;
using SesamWindManager.Properties;
using SesamWindModel;
using TimeZone = MELVENIX.Sesam.Wind.Helpers.Date.TimeZone;

namespace SesamWindManager.ViewModel
{
    public partial class MainWindowViewModel
    {
        /// <summary>
        /// Handles analysis-job events; any event that is not a JobEvent is ignored. Every
        /// exception is caught and shown in ActualStatus, so a failed update never reaches the code
        /// that raised the event. IsProcessing is raised both before and after the update so the
        /// busy state is re-read at each point.
        /// </summary>
        private void AnalysisJobPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (e is not JobEvent jobEvent)
                {
                    return;
                }

                var executionEvent = jobEvent.ExecutionEvent;
                // The sound is played before the special-run check, so precompute runs play sounds
                // too, unlike special superelement runs in BhawcJobPropertyChanged.
                PlaySoundBasedOnTaskCompletion(executionEvent);

                OnPropertyChanged(() => IsProcessing);

                // A job id that is not in the grid lookup belongs to the precompute run. Its
                // status goes to ActualStatus instead of a grid row, and the Shall... flags are
                // raised again so the bindings re-read them after that run changes state.
                if (IsSpecialRunNotShownInDlcGridRun(sender))
                {
                    WriteStatusForSpecialResponseReconstructionPrecomputeRunAndMoveFiles(jobEvent);
                    OnPropertyChanged(() => ShallRunResponseReconstruction);
                    OnPropertyChanged(() => ShallRunFloatingWasimSolve);
                    OnPropertyChanged(() => ShallRunFloatingWasimSnapshots);
                    OnPropertyChanged(() => ShallRunFloatingWasimStru);
                    CommandManager.InvalidateRequerySuggested();
                    return;
                }

                // This is null for senders that are not WindAnalysisJob and for ids that are not
                // in the lookup; such events are dropped without updating status.
                SesamWindExtensionSetUpWaveWindCombination combinationThatChanged = GetCombinationThatChanged(sender);
                if (combinationThatChanged == null)
                {
                    return;
                }

                switch (executionEvent.EventType)
                {
                    case TaskExecutionEventType.Progress:
                        if (Log.IsDebugEnabled)
                        {
                            Log.Debug($"{nameof(AnalysisJobPropertyChanged)} - {nameof(TaskExecutionEventType.Progress)}: {executionEvent.Progress}");
                        }

                        UpdateLoadCaseProgress(combinationThatChanged, executionEvent);
                        break;

                    case TaskExecutionEventType.StateChange:
                        if (Log.IsDebugEnabled)
                        {
                            Log.Debug($"{nameof(AnalysisJobPropertyChanged)} - {nameof(TaskExecutionEventType.StateChange)}: {executionEvent.JobState}");
                        }

                        // FilterAnalysisState is told about every state change before any status
                        // text is written.
                        FilterAnalysisState.StateHasChanged(jobEvent);

                        switch (executionEvent.JobState)
                        {
                            case TaskExecutionJobState.Completed:
                                UpdateProgressAndStatusTextWhenTaskIsCompleted(combinationThatChanged, jobEvent);
                                break;

                            case TaskExecutionJobState.Faulted:
                                // A faulted row keeps its message in the grid with keywords
                                // stripped. ActualStatus gets the raw message, and the full
                                // exception goes to the error log.
                                IncreaseTheProgressIfItIsLowToBeAbleToSeeTheColorOfTheProgressBar(combinationThatChanged);
                                LogExecutionStatusListOutput();
                                string status = $"{executionEvent.JobState} at {TimeAsString(executionEvent)}. Message: {Log.Debug(executionEvent.ErrorInfo.Message)}";
                                combinationThatChanged.JobStatus = FileUtils.RemoveKeywordsFromErrorMessage(status);
                                ActualStatus = executionEvent.ErrorInfo.Message;
                                string msg = $"Execution faulted at {TimeAsString(executionEvent)}. Message: {executionEvent.ErrorInfo.Message},{Environment.NewLine} Exception: {Log.Debug(executionEvent.ErrorInfo.Exception)}";
                                Log.Error(msg);
                                // Removing the job means it is no longer counted among the tasks
                                // in execution.
                                TasksInExecution.Remove(jobEvent.Job);
                                break;

                            case TaskExecutionJobState.Aborted:
                                IncreaseTheProgressIfItIsLowToBeAbleToSeeTheColorOfTheProgressBar(combinationThatChanged);
                                LogExecutionStatusListOutput();
                                TasksInExecution.Remove(jobEvent.Job);
                                // Cloud jobs keep their last message instead of showing a local
                                // "Cancelled at" time.
                                if (!JobInCloud)
                                {
                                    combinationThatChanged.JobStatus = "Cancelled at " + TimeAsString(executionEvent);
                                }

                                break;

                            case TaskExecutionJobState.Aborting:
                                if (!JobInCloud)
                                {
                                    combinationThatChanged.JobStatus = Resources.Cancelling;
                                }

                                break;

                            case TaskExecutionJobState.Executing:
                                if (!JobInCloud) //Not to destroy the feeling of faster upload/download to SI in the cloud while MFA and store operation messages
                                {
                                    combinationThatChanged.JobStatus = Resources.Processing;
                                }

                                // Progress is updated for local and cloud jobs alike, even when
                                // the status text is left unchanged.
                                UpdateLoadCaseProgress(combinationThatChanged, executionEvent);
                                break;

                            case TaskExecutionJobState.Pending:
                                // The Scheduled text is written for cloud jobs too, unlike
                                // Processing and Cancelling.
                                combinationThatChanged.JobStatus = Resources.Scheduled;
                                UpdateLoadCaseProgress(combinationThatChanged, executionEvent);
                                break;
                        }

                        // Asks WPF to re-evaluate CanExecute on every command, so buttons that
                        // depend on job state are enabled or disabled after each state change.
                        CommandManager.InvalidateRequerySuggested();
                        break;

                    case TaskExecutionEventType.Message:
                        // A message equal to the Uploading resource text is not copied into the
                        // grid, so the previous status stays visible during upload. Any other
                        // message replaces JobStatus, including a null or empty one.
                        if (executionEvent.Message != Resources.Uploading)
                        {
                            combinationThatChanged.JobStatus = executionEvent.Message;
                        }

                        // Developer mode also echoes every non-empty message into ActualStatus.
                        if (!string.IsNullOrEmpty(executionEvent.Message) && DeveloperModeEnabled == Visibility.Visible)
                        {
                            ActualStatus = "DEBUG: Status changed: " + executionEvent.Message;
                        }

                        break;
                }

                OnPropertyChanged(() => IsProcessing);
            }
            catch (Exception exception)
            {
                ActualStatus = "Exception occurred in: AnalysisJobPropertyChanged: " + Log.Debug(exception);
            }
        }

        /// <summary>
        /// Follows the same flow as AnalysisJobPropertyChanged, but for superelement-conversion
        /// jobs. The differences are: special runs go to the gravity handler and return before any
        /// sound is played; completed jobs also copy the produced .dat file; Aborting is shown for
        /// cloud jobs too; and every Message event overwrites JobStatus.
        /// </summary>
        private void BhawcJobPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (e is not JobEvent jobEvent)
                {
                    return;
                }

                OnPropertyChanged(() => IsProcessing);

                if (IsSpecialRunNotShownInDlcGridRun(sender))
                {
                    WriteStatusForSpecialGravityBHawCRun(jobEvent);
                    return;
                }

                var executionEvent = jobEvent.ExecutionEvent;
                PlaySoundBasedOnTaskCompletion(executionEvent);

                SesamWindExtensionSetUpWaveWindCombination combinationThatChanged = GetCombinationThatChanged(sender);
                if (combinationThatChanged == null)
                {
                    return;
                }

                switch (executionEvent.EventType)
                {
                    case TaskExecutionEventType.Progress:
                        if (Log.IsDebugEnabled)
                        {
                            Log.Debug($"{MethodBase.GetCurrentMethod()?.Name} - {nameof(TaskExecutionEventType.Progress)}: {executionEvent.Progress}");
                        }

                        UpdateLoadCaseProgress(combinationThatChanged, executionEvent);
                        break;

                    case TaskExecutionEventType.StateChange:
                        if (Log.IsDebugEnabled)
                        {
                            Log.Debug($"{MethodBase.GetCurrentMethod()?.Name} - {nameof(TaskExecutionEventType.StateChange)}: {executionEvent.JobState}");
                        }

                        FilterAnalysisState.StateHasChanged(jobEvent);

                        switch (executionEvent.JobState)
                        {
                            case TaskExecutionJobState.Completed:
                                UpdateProgressAndStatusTextWhenTaskIsCompleted(combinationThatChanged, jobEvent);
                                // The file copy runs after the completion status has been written,
                                // so a failed copy is reported separately in ActualStatus.
                                CopySuperelementFilesToSpecialFolder(jobEvent, combinationThatChanged);
                                break;

                            case TaskExecutionJobState.Faulted:
                                IncreaseTheProgressIfItIsLowToBeAbleToSeeTheColorOfTheProgressBar(combinationThatChanged);
                                TasksInExecution.Remove(jobEvent.Job);
                                string typeInfo = CommonConstants.GetTypeInfo(jobEvent.Job.Loadcase.ConvertFormat, " for superelement ");
                                // The grid text holds the state, the format-specific type info,
                                // the local time and the message with keywords stripped.
                                combinationThatChanged.JobStatus = $"{executionEvent.JobState}{typeInfo}at {TimeAsString(executionEvent)}. {FileUtils.RemoveKeywordsFromErrorMessage(Log.Debug(executionEvent.ErrorInfo.Message))}";
                                ActualStatus = executionEvent.ErrorInfo.Message;
                                string msg = $"Execution faulted at {TimeAsString(executionEvent)}. Message: {executionEvent.ErrorInfo.Message},{Environment.NewLine} Exception: {Log.Debug(executionEvent.ErrorInfo.Exception)}";
                                Log.Error(msg);
                                break;

                            case TaskExecutionJobState.Aborted:
                                IncreaseTheProgressIfItIsLowToBeAbleToSeeTheColorOfTheProgressBar(combinationThatChanged);
                                TasksInExecution.Remove(jobEvent.Job);
                                if (!JobInCloud)
                                {
                                    combinationThatChanged.JobStatus = "Cancelled at " + TimeAsString(executionEvent);
                                }

                                break;

                            case TaskExecutionJobState.Aborting:
                                combinationThatChanged.JobStatus = Resources.Cancelling;
                                break;
                            case TaskExecutionJobState.Executing:
                                if (!JobInCloud) //Not to destroy the feeling of faster upload/download to SI in the cloud while MFA and store operation messages
                                {
                                    combinationThatChanged.JobStatus = Resources.Processing;
                                }

                                UpdateLoadCaseProgress(combinationThatChanged, executionEvent);
                                break;

                            case TaskExecutionJobState.Pending:
                                combinationThatChanged.JobStatus = Resources.Scheduled;
                                UpdateLoadCaseProgress(combinationThatChanged, executionEvent);
                                break;
                        }

                        CommandManager.InvalidateRequerySuggested();
                        break;

                    case TaskExecutionEventType.Message:
                        combinationThatChanged.JobStatus = executionEvent.Message;
                        if (!string.IsNullOrEmpty(executionEvent.Message) && DeveloperModeEnabled == Visibility.Visible)
                        {
                            ActualStatus = "DEBUG: Status changed: " + executionEvent.Message;
                        }

                        break;
                }

                OnPropertyChanged(() => IsProcessing);
            }
            catch (Exception exception)
            {
                ActualStatus = "Exception occurred in: BhawcJobPropertyChanged: " + Log.Debug(exception);
            }
        }

        /// <summary>
        /// Copies the .dat file chosen by the Prefix helper into the project's superelement folder.
        /// With a load case, the source is the load case's client working directory and its convert
        /// format. Without one, the source is the combination's generated folder under the project,
        /// using ConvertFormatSetByDownloadTask. Only ApplicationException is handled here; any
        /// other exception reaches the catch in BhawcJobPropertyChanged.
        /// </summary>
        private void CopySuperelementFilesToSpecialFolder(JobEvent jobEvent, SesamWindExtensionSetUpWaveWindCombination combination)
        {
            try
            {
                if (jobEvent.Job.Loadcase != null)
                {
                    Prefix.CopyYoungestDatFileToSuperelementFolder(ProjectFolderPath, jobEvent.Job.Loadcase.GetClientWorkingDirectory(), jobEvent.Job.Loadcase.ConvertFormat);
                }
                else
                {
                    // this is the special SGx or VsConvergence job. Have to find correct folder and s-e format
                    var folder = Path.Combine(ProjectFolderPath, FileUtils.GenerateDirectoryNameForWaveWindCombination(combination));
                    Prefix.CopyYoungestDatFileToSuperelementFolder(ProjectFolderPath, folder, ConvertFormatSetByDownloadTask);
                }
            }
            catch (ApplicationException e)
            {
                ActualStatus = "Could not copy .dat file. Exception: " + Log.Debug(e);
            }
        }

        /// <summary>
        /// Returns true only for a WindAnalysisJob whose JobId is not a key in the lookup. Any
        /// other sender, or an exception during the check, gives false, so the event is treated as
        /// a grid event and GetCombinationThatChanged then drops it.
        /// </summary>
        private bool IsSpecialRunNotShownInDlcGridRun(object sender)
        {
            try
            {
                return sender is WindAnalysisJob job && !waveWindCombinationLookup.ContainsKey(job.JobId);
            }
            catch (Exception)
            { //Sometimes the sender vlaue was not recognized as WindAnalysisJob
                return false;
            }
        }

        /// <summary>
        /// Draws one '=' per rounded percent followed by the percentage: 42.6 gives 43 '='
        /// characters and "43%". A negative value makes the string constructor throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static string ProgressBarAsAsciiArt(double progressInPercent)
        {
            return $" {new string('=', (int)Math.Round(progressInPercent))} {progressInPercent:N0}%";
        }

        /// <summary>
        /// Handles only state changes and progress for the precompute run; other event types just
        /// raise IsProcessing. Progress is treated as a fraction and scaled by 100, so 0.25 draws
        /// 25 bars and shows "25%", plus the event message in brackets when there is one.
        /// </summary>
        private void WriteStatusForSpecialResponseReconstructionPrecomputeRunAndMoveFiles(JobEvent jobEvent)
        {
            var executionEvent = jobEvent.ExecutionEvent;
            switch (executionEvent.EventType)
            {
                case TaskExecutionEventType.StateChange:
                    {
                        HandleStateChangeDuringPrecomputeExecution(jobEvent, executionEvent);
                        break;
                    }
                case TaskExecutionEventType.Progress:
                    {
                        ActualStatus = "Precompute progress: " + ProgressBarAsAsciiArt(executionEvent.Progress * 100) + (string.IsNullOrEmpty(executionEvent.Message) ? "" : " (" + executionEvent.Message + ")");
                        break;
                    }
            }

            OnPropertyChanged(() => IsProcessing);
        }

        /// <summary>
        /// On Completed, only the combination with the fixed precompute name and id is passed to
        /// HandleFinishedPrecomputeExecution, after which the method stops. Any other combination
        /// falls through to the generic "completed at" text. If the job or its combination is null,
        /// nothing is written. Aborting and unlisted states leave ActualStatus unchanged.
        /// </summary>
        private void HandleStateChangeDuringPrecomputeExecution(JobEvent jobEvent, TaskExecutionEvent taskExecutionEvent)
        {
            switch (taskExecutionEvent.JobState)
            {
                case TaskExecutionJobState.Completed:
                    TasksInExecution.Remove(jobEvent.Job);
                    try
                    {
                        // This break leaves the whole switch, so a job without a combination gets
                        // no completion message.
                        if (jobEvent.Job?.Combination == null)
                        {
                            break;
                        }

                        // The precompute run is recognised by this exact name and id pair; nothing
                        // else triggers the file handling.
                        if (jobEvent.Job.Combination.Name == "PrecomputeUnitResponse" && jobEvent.Job.Combination.UniqueId == "10000000-0000-0000-0000-000000000000")
                        {
                            HandleFinishedPrecomputeExecution(jobEvent);
                            break;
                        }
                    }
                    catch (ApplicationException e)
                    {
                        ActualStatus = "Did not succeed with precompute. Exception: " + Log.Debug(e);
                    }
                    ActualStatus = GetRunStatus(jobEvent) + " completed at " + TimeAsString(taskExecutionEvent) + ". ";
                    break;

                case TaskExecutionJobState.Aborted:
                    TasksInExecution.Remove(jobEvent.Job);
                    ActualStatus = "Precompute aborted at " + TimeAsString(taskExecutionEvent) + ". ";
                    break;

                case TaskExecutionJobState.Faulted:
                    TasksInExecution.Remove(jobEvent.Job);
                    string exceptionText = Log.Debug(taskExecutionEvent.ErrorInfo.Exception);
                    string msg = $"Precompute faulted at {TimeAsString(taskExecutionEvent)}. Message: {taskExecutionEvent.ErrorInfo.Message}, " +
                                 $"Exception: {exceptionText}. ";
                    Log.Error(msg);
                    ActualStatus = msg;
                    break;

                case TaskExecutionJobState.Aborting:
                    break;
            }
        }

        /// <summary>
        /// In cloud runs, the precompute output is moved into the project's precompute folder
        /// first. After that, the processing-time data is read and the response-database and depth
        /// fields are refreshed, and PrecomputeSubFolderPath is raised so the bindings pick up the
        /// path. The applications-used text is replaced straight away by the success message, which
        /// is the text that stays displayed.
        /// </summary>
        private void HandleFinishedPrecomputeExecution(JobEvent jobEvent)
        {
            SuperelementFormatType convertFormat = default;
            string folder = GetFolderForThisJobEvent(jobEvent.Job.Combination, jobEvent, ref convertFormat);
            if (Model.General.ShallRunInCloud)
            {
                MovePrecomputedFilesToInputPrecomputeFolder(folder);
            }

            // The applications-used text is assembled from this output: processing time plus
            // used-applications data, both read from the precompute job's folder.
            string processingTime = Utils.GetProcessingTimeText(folder, out var applicationsUsedData, out var postProcessingResults, false);
            ActualStatus = GetTextToDisplayBasedOnApplicationsUsed(jobEvent.Job.Combination, applicationsUsedData, processingTime, false);

            ActualStatus = "Precompute unit-response finished successfully.";
            ReadResponseDatabaseJsonAndUpdateLoadConditionFields();
            ReadWadam1FemAndUpdateDepthField();
            OnPropertyChanged(() => PrecomputeSubFolderPath);
            OnPropertyChanged(() => IsProcessing);
        }

        private void MovePrecomputedFilesToInputPrecomputeFolder(string fromFolder)
        {
            try
            {
                // The target is the precompute subfolder under the project folder and is created
                // if it does not exist. Two filters are then moved in turn: first "*R*.SIN", then
                // ResponseDatabase.json.
                var target = Path.Combine(ProjectFolderPath, PrecomputeSubFolderPath);
                FileUtils.EnsureDirectoryExists(target);
                ActualStatus = "Moving precompute output to '" + target + "'";

                const string responseMatrixFilter = "*R*.SIN";
                FilesInFolders.MoveAllFilesWithTheGivenExtensionFromWorkingDirectoryToTheProjectDirectory(fromFolder, target, responseMatrixFilter);

                const string responseModeFilter = "ResponseDatabase.json";
                FilesInFolders.MoveAllFilesWithTheGivenExtensionFromWorkingDirectoryToTheProjectDirectory(fromFolder, target, responseModeFilter);
            }
            catch (ApplicationException e)
            {
                ActualStatus = "Could not copy precomputed file. Exception: " + Log.Debug(e);
            }
        }

        /// <summary>
        /// Handles special superelement runs that have no grid row. A completed run copies its .dat
        /// file; aborted and faulted runs only report in ActualStatus. Events that are not state
        /// changes show a developer-mode message and return early, so they skip the IsProcessing
        /// notification at the end.
        /// </summary>
        private void WriteStatusForSpecialGravityBHawCRun(JobEvent jobEvent)
        {
            var executionEvent = jobEvent.ExecutionEvent;
            switch (executionEvent.EventType)
            {
                case TaskExecutionEventType.StateChange:
                    {
                        switch (executionEvent.JobState)
                        {
                            case TaskExecutionJobState.Completed:
                                TasksInExecution.Remove(jobEvent.Job);
                                try
                                {
                                    // The property pattern checks Job and Loadcase for null in one
                                    // test.
                                    if (jobEvent.Job is { Loadcase: not null })
                                    {
                                        Prefix.CopyYoungestDatFileToSuperelementFolder(ProjectFolderPath, jobEvent.Job.Loadcase.GetClientWorkingDirectory(), jobEvent.Job.Loadcase.ConvertFormat);
                                    }
                                    else if (jobEvent.Job.Combination.Name == "CalmSeaGravity" && jobEvent.Job.Combination.UniqueId == "00000000-0000-0000-0000-000000000000")
                                    {
                                        var folder = Path.Combine(ProjectFolderPath, FileUtils.GenerateDirectoryNameForWaveWindCombination(jobEvent.Job.Combination));
                                        Prefix.CopyYoungestDatFileToSuperelementFolder(ProjectFolderPath, folder, ConvertFormatSetByDownloadTask);
                                    }
                                }
                                catch (ApplicationException e)
                                {
                                    ActualStatus = "Could not copy .dat file. Exception: " + Log.Debug(e);
                                }
                                ActualStatus = GetRunStatus(jobEvent) + " completed at " + TimeAsString(executionEvent) + ". ";
                                break;

                            case TaskExecutionJobState.Aborted:
                                TasksInExecution.Remove(jobEvent.Job);
                                ActualStatus = GetRunStatus(jobEvent) + " aborted at " + TimeAsString(executionEvent) + ". ";
                                break;

                            case TaskExecutionJobState.Faulted:
                                TasksInExecution.Remove(jobEvent.Job);
                                ActualStatus = $"{GetRunStatus(jobEvent)} faulted at {TimeAsString(executionEvent)}. {Log.Debug(executionEvent.ErrorInfo.Message)}";
                                break;
                        }

                        break;
                    }

                default:
                    {
                        if (executionEvent.Message != null && DeveloperModeEnabled == Visibility.Visible)
                        {
                            ActualStatus = GetRunType(jobEvent) + " run: " + executionEvent.Message;
                        }

                        return;
                    }
            }

            OnPropertyChanged(() => IsProcessing);
        }

        /// <summary>
        /// Every status timestamp in this file goes through this method, so the JobInCloud flag
        /// passed here sets the time conversion used by all of them.
        /// </summary>
        private string TimeAsString(TaskExecutionEvent taskExecutionEvent)
        {
            return TimeZone.GetLocalTimeAsString(TimeZone.GetLocalTime(taskExecutionEvent.Time, JobInCloud), true);
        }

        /// <summary>
        /// Gives the label used in special-run status lines. No load case, Unknown, Sestra and any
        /// unlisted format all read "Superelement generation". BHawC and Bladed share the
        /// SuperElementData.dat label.
        /// </summary>
        private static string GetRunStatus(JobEvent jobEvent)
        {
            if (jobEvent?.Job?.Loadcase == null)
            {
                return "Superelement generation";
            }

            switch (jobEvent.Job.Loadcase.ConvertFormat)
            {
                case SuperelementFormatType.Unknown:
                case SuperelementFormatType.Sestra:
                    return "Superelement generation";

                case SuperelementFormatType.BHawC:
                    return "SuperElementData.dat generation";

                case SuperelementFormatType.Bladed:
                    return "SuperElementData.dat generation";

                case SuperelementFormatType.VTS_FLEX5:
                    return "Convert to VTS/Flex5 run";

                case SuperelementFormatType.SpatialConvergence:
                    return "Spatial convergence run";

                case SuperelementFormatType.SpectralConvergence:
                    return "Spectral convergence run";

                default:
                    return "Superelement generation";
            }
        }

        /// <summary>
        /// Gives the run label for developer-mode messages in WriteStatusForSpecialGravityBHawCRun.
        /// A missing load case, Unknown, Sestra and unlisted formats all give the combined
        /// calm-sea-gravity/spectral label.
        /// </summary>
        private static string GetRunType(JobEvent jobEvent)
        {
            if (jobEvent?.Job?.Loadcase == null)
            {
                return "Calm-Sea-Gravity or Spectral convergence";
            }

            switch (jobEvent.Job.Loadcase.ConvertFormat)
            {
                case SuperelementFormatType.Unknown:
                case SuperelementFormatType.Sestra:
                    return "Calm-Sea-Gravity or Spectral convergence";

                case SuperelementFormatType.BHawC:
                    return "Convert to BHawC";

                case SuperelementFormatType.Bladed:
                    return "Convert to Bladed";

                case SuperelementFormatType.VTS_FLEX5:
                    return "Convert to VTS/Flex5";

                case SuperelementFormatType.SpatialConvergence:
                    return "Spatial convergence";

                case SuperelementFormatType.SpectralConvergence:
                    return "Spectral convergence";

                default:
                    return "Calm-Sea-Gravity or Spectral convergence";
            }
        }

        /// <summary>
        /// Plays sounds only when PlaySounds is on and only for state changes. Completed plays
        /// Asterisk, Faulted and Aborted play Hand, and every other state is silent.
        /// </summary>
        private void PlaySoundBasedOnTaskCompletion(TaskExecutionEvent taskExecutionEvent)
        {
            if (!PlaySounds)
            {
                return;
            }
            
            if (taskExecutionEvent.EventType != TaskExecutionEventType.StateChange)
            {
                return;
            }

            switch (taskExecutionEvent.JobState)
            {
                case TaskExecutionJobState.Completed:
                    SystemSounds.Asterisk.Play();
                    break;
                case TaskExecutionJobState.Faulted:
                case TaskExecutionJobState.Aborted:
                    SystemSounds.Hand.Play();
                    break;
            }
        }

        /// <summary>
        /// Returns the grid combination that belongs to the sending job. Senders that are not jobs
        /// give null, and any exception from the lookup, such as a missing id, also gives null.
        /// </summary>
        private SesamWindModel.SesamWindExtensionSetUpWaveWindCombination GetCombinationThatChanged(object sender)
        {
            try
            {
                if (sender is not WindAnalysisJob job)
                {
                    return null;
                }

                return waveWindCombinationLookup[job.JobId];
            }
            catch (Exception)
            { //Sometimes the sender vlaue was not recognized as WindAnalysisJob
                return null;
            }
        }
        /// <summary>
        /// Picks the first file in the folder whose extension upper-cases to ".DAT". With no such
        /// file, or on any exception such as a missing folder, the result is (false, false, null).
        /// Otherwise it returns true, the null-character corruption check, and a one-item list
        /// holding the file name if the file is corrupt or an empty string if it is not.
        /// </summary>
        private static (bool containsOneFile, bool isCorruptFile, List<string> lastFoundFileInList) ContainsBHawCInput(string folder)
        {
            try
            {
                var fileProcessed = Directory.GetFiles(folder).FirstOrDefault(x => ".DAT".Equals(Path.GetExtension(x).ToUpperInvariant()));
                if (fileProcessed == null)
                {
                    return (false, false, null);
                }

                var result = CorruptFiles.FileEndsWithNullCharacters(fileProcessed, 5);
                return (true, result, new List<string> { (result ? Path.GetFileName(fileProcessed) : "") }); //Adding the name if it is(Was) a corrupt file, Can be multiple files in future ,Replacing the previous values
            }
            catch (Exception)
            {
                return (false, false, null);
            }
        }

        /// <summary>
        /// Works the same as ContainsBHawCInput but looks for the first ".SES" file.
        /// </summary>
        private static (bool containsOneFile, bool isCorruptFile, List<string> lastFoundFileInList) ContainsVtsFlexInput(string folder)
        {
            try
            {
                var fileProcessed = Directory.GetFiles(folder).FirstOrDefault(x => ".SES".Equals(Path.GetExtension(x).ToUpperInvariant()));
                if (fileProcessed == null)
                {
                    return (false, false, null);
                }

                var result = CorruptFiles.FileEndsWithNullCharacters(fileProcessed, 5);
                return (true, result, new List<string> { (result ? Path.GetFileName(fileProcessed) : "") }); //Adding the name if it is(Was) a corrupt file, Can be multiple files in future ,Replacing the previous value"
            }
            catch (Exception)
            {
                return (false, false, null);
            }
        }

        /// <summary>
        /// Counts as found when GetRSinFileName returns a non-empty name for the structure file in
        /// this folder. Corruption is never reported, and the list is always null.
        /// </summary>
        private static (bool containsOneFile, bool isCorruptFile, List<string> lastFoundFileInList) ContainsSpatialConvergenceResults(string folder, string structureFile)
        {
            try
            {
                if (string.IsNullOrEmpty(ExecutionFileHelper.GetRSinFileName(structureFile, folder)))
                {
                    return (false, false, null);
                }
                return (true, false, null);
            }
            catch (Exception)
            {
                return (false, false, null);
            }
        }
    }
}
