/*
 * Wraps one task execution job for a load case or combination and republishes its progress,
 * messages and state as PropertyChanged events carrying JobEvent. The constructors number the job
 * and build a TaskExecutionJob from the task definition. RunLoadCaseAnalysis validates the load
 * case, rebuilds its working folders and queues the job on the client; OnTaskExecutionEvent then
 * copies each incoming event into the backing fields and the combination's AnalysisState. While
 * SuppressEvents is set, only the latest change is held until FlushLatestEvent emits it, guarded
 * by locking the TaskExecutionJob.
 */
using GALDALOR.Sesam.ExecutionModel;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Logger;
using OBBEBEX.One.TaskExecution;
using SesamWindModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Threading;

namespace GALDALOR.Sesam.Wind.ExecutionModel;

public class WindAnalysisJob : INotifyPropertyChanged
{
    /// <summary>
    /// Shared by all jobs; Interlocked.Increment gives concurrent constructors distinct numbers,
    /// the first job getting 1.
    /// </summary>
    private static int jobCount;  // start at 1
    private double progress;
    private string statusMessage;
    TaskExecutionJobState jobState;
    TaskExecutionClient client;

    static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

    string latestPropertyChanged;
    TaskExecutionEvent latestEvent;
    SesamWindLoadcase loadCase;

    public SesamWindExtensionSetUpWaveWindCombination Combination { get; }

    static WindAnalysisJob()
    {
        // Starts the task processor once per process, before the first job exists;
        // OnProcessorEvent has an empty body, so job updates arrive only through
        // OnTaskExecutionEvent.
        TaskProcessor.Start(OnProcessorEvent);
    }

    public WindAnalysisJob(WindAnalysisTaskDefinition taskDef, SesamWindLoadcase loadCase)
    {
        Combination = loadCase.Combination;
        JobNumber = Interlocked.Increment(ref jobCount);

        // For example the third job created gets "Loadcase#3"; that is not a Guid, so ParseJobId
        // puts Guid.Empty in the events this job raises.
        var id = $"Loadcase#{JobNumber}";
        Initialize(taskDef, id, loadCase);
    }

    public WindAnalysisJob(WindAnalysisTaskDefinition taskDef, SesamWindExtensionSetUpWaveWindCombination combination, SesamWindExecutableContext context)
    {
        Combination = combination;
        JobNumber = Interlocked.Increment(ref jobCount);

        // Combination jobs use the combination's UniqueId, which ParseJobId keeps as the event
        // JobId only if it parses as a Guid.
        var id = combination.UniqueId;
        Initialize(taskDef, id, context);
    }

    private void Initialize(WindAnalysisTaskDefinition taskDef, string jobId, SesamWindExecutableContext context)
    {
        client = new TaskExecutionClient();

        // Set before TaskExecutionJob exists, so the value goes to the loadCase field; a context
        // that is not a SesamWindLoadcase leaves Loadcase null and skips the debug log.
        Loadcase = context as SesamWindLoadcase;

        if (Log.IsDebugEnabled && Loadcase != null)
        {
            Log.Debug($"Initialize with jobId: {jobId} [{Loadcase?.Combination?.Name}-{Loadcase?.Combination?.UniqueId}], CalmSea: {Loadcase?.RunCalmSeaGravityBHawCLoadCase}, " +
                $"CreateWaveHeight: {Loadcase?.CreateWaveHeightFileLoadCase}, SuperElement: {Loadcase?.RunConversionToBHawC}");
        }

        JobId = jobId;
        TaskDefinition = taskDef;
        TaskExecutionJob = new TaskExecutionJob(taskDef.TaskModel, context) { PublishTaskStatus = true };
        // Events from the running job reach OnTaskExecutionEvent through this callback.
        TaskExecutionJob.AddCallback(OnTaskExecutionEvent);
        SuppressEvents = false;
    }

    public bool SuppressEvents { get; set; }
    public void FlushLatestEvent()
    {
        if (PropertyChanged != null)
        {
            // Same lock as RaisePropertyChanged takes, so the held event can't be replaced while
            // it is sent and cleared.
            lock (TaskExecutionJob)
            {
                if (latestEvent == null)
                    return;
                // The flushed JobEvent carries no previous state.
                PropertyChanged(this, new JobEvent(latestPropertyChanged, latestEvent, this));
                latestPropertyChanged = "";
                latestEvent = null;
            }
        }
    }

    public int JobNumber { get; private set; }

    public string JobId { get; private set; }

    public string Description
    {
        get { return TaskExecutionJob.Description; }
        set { TaskExecutionJob.Description = value; }
    }

    public string ProjectFolderPath { get; set; }

    /// <summary>
    /// The definition the job was made from; a cloud run names it to the worker.
    /// </summary>
    public WindAnalysisTaskDefinition TaskDefinition { get; private set; }

    public SesamWindLoadcase Loadcase
    {
        get
        {
            // Once the job exists, the load case is read back from its JobData rather than from
            // the field.
            return TaskExecutionJob == null ? loadCase : TaskExecutionJob.JobData as SesamWindLoadcase;
        }
        set
        {
            loadCase = value;
            if (TaskExecutionJob != null)
                TaskExecutionJob.JobData = value;
            // Raised with no execution event, so JobEvent.ToString uses its fallback text.
            RaisePropertyChanged("Loadcase", null);
        }
    }

    public SesamWindExecutableContext ExecutableContext => TaskExecutionJob?.JobData as SesamWindExecutableContext;

    public TaskExecutionJob TaskExecutionJob { get; private set; }

    public double Progress
    {
        get
        {
            return progress;
        }
        set
        {
            // Zero is raised every time it is set, other unchanged values are skipped: from 0.5,
            // setting 0.5 raises nothing, but from 0, setting 0 raises again.
            if (progress > 0 && value == progress) return;

            progress = value;

            var e = new TaskExecutionEvent
            {
                EventType = TaskExecutionEventType.Progress,
                Progress = progress,
                JobState = JobState,
                JobId = ParseJobId()
            };
            RaisePropertyChanged("Progress", e);
        }
    }

    public string StatusMessage
    {
        get
        {
            return statusMessage;
        }
        set
        {
            if (value == statusMessage) return;

            statusMessage = value;

            var e = new TaskExecutionEvent
            {
                EventType = TaskExecutionEventType.Message,
                Message = statusMessage,
                JobId = ParseJobId()
            };

            RaisePropertyChanged("StatusMessage", e);
        }
    }

    public TaskExecutionJobState JobState
    {
        get
        {
            return jobState;
        }
        set
        {
            if (value == jobState) return;
            var oldValue = jobState;
            jobState = value;
            // The job state is cast to AnalysisState by numeric value, so the two enums must keep
            // matching values.
            Combination.AnalysisState = (AnalysisState)value;
            TaskExecutionEvent e;
            // A faulted state carries the current status message as error information instead of
            // progress and job id.
            if (jobState == TaskExecutionJobState.Faulted)
            {
                e = new TaskExecutionEvent
                {
                    EventType = TaskExecutionEventType.StateChange,
                    JobState = JobState,
                    Time = DateTime.UtcNow,
                    ErrorInfo = new ErrorInformation { Message = StatusMessage }
                };
            }
            else
            {
                e = new TaskExecutionEvent
                {
                    EventType = TaskExecutionEventType.StateChange,
                    JobState = jobState,
                    Time = DateTime.UtcNow,
                    Progress = progress,
                    JobId = ParseJobId()
                };
            }
            RaisePropertyChanged("JobState", e, oldValue);
        }
    }

    private Guid ParseJobId()
    {
        return Guid.TryParse(JobId, out var id) ? id : Guid.Empty;
    }

    public bool CanRun
    {
        get
        {
            // Reading CanRun rebuilds the load case's framework folder list as a side effect
            // before validating.
            InitializeWorkingDirectories();
            return Loadcase.Validate();
        }
    }
    private void InitializeWorkingDirectories()
    {
        Loadcase.InitialWorkingDirectory = loadCase.WorkingDirectory;
        Loadcase.WorkingDirectory = Loadcase.InitialWorkingDirectory;
        // Static load-case files go in a PermanentLoads folder under the initial working
        // directory.
        Loadcase.StaticLoadCaseWorkingDirectory = Path.Combine(Loadcase.InitialWorkingDirectory, "PermanentLoads");
        Loadcase.FrameworkWorkingDirectories ??= new List<string>();
        // Clearing first keeps repeated calls, such as CanRun followed by RunLoadCaseAnalysis,
        // from adding the same folders twice.
        Loadcase.FrameworkWorkingDirectories.Clear();
        var i = 0;
        // The bound is inclusive: with two additional framework files, i runs 0, 1 and 2. If Model
        // or ProjectSettings is null, the lifted comparison with null is false and no folders are
        // added.
        while (i <= loadCase.Model?.ProjectSettings?.NumberOfAdditionalFrameworkFiles)
        {
            var tuples = FindFolder.GetListOfFrameworkSubFolders(true,
                loadCase.Combination.LoadFactorEnvironment, loadCase.Combination.LoadFactorGravity, loadCase.Combination.LoadFactorBuoyancy,
                loadCase.InitialWorkingDirectory, i, false);
            // Only the third element of each tuple, the sub-folder path, is kept.
            foreach ((_, _, var subFolderDirectory) in tuples)
            {
                loadCase.FrameworkWorkingDirectories.Add(subFolderDirectory);
            }
            i++;
        }
    }

    public void RunLoadCaseAnalysis()
    {
        if (Loadcase == null)
            throw new InvalidOperationException("Load case not set");
        // Validation runs before the folders are built here, whereas CanRun builds them first.
        if (!Loadcase.Validate())
            throw new InvalidOperationException("Invalid load case. Check the trace for validation errors");

        InitializeWorkingDirectories();
        RunTask();
    }

    /// <summary>
    /// Run task, typically on main thread
    /// </summary>
    public void RunTask()
    {
        client.QueueJob(TaskExecutionJob, true);
    }

    public TaskExecutionEvent WaitForJobToComplete()
    {
        return client.Wait(TaskExecutionJob, true);
    }

    public void Cancel()
    {
        client.Abort(TaskExecutionJob.JobId);
    }

    public static void TerminateProcessing(bool waitUntilQueueIsEmpty)
    {
        TaskProcessor.Terminate(waitUntilQueueIsEmpty);
    }

    #region Events
    public event PropertyChangedEventHandler PropertyChanged;

    private bool IsCompleted()
    {
        // These three states count as finished for the event suppression below.
        return jobState is TaskExecutionJobState.Completed or TaskExecutionJobState.Faulted or TaskExecutionJobState.Invalid;
    }
    private void RaisePropertyChanged(string propertyName, TaskExecutionEvent e, TaskExecutionJobState? previousState = null)
    {
        // While suppressed, each new event overwrites the held one, so FlushLatestEvent delivers
        // only the last.
        if (SuppressEvents)
        {
            if (IsCompleted()
                && e.EventType != TaskExecutionEventType.StateChange)
            {
                // Possible race condition. StateChanged event was received before Status event,
                // which cannot actually happen if the evnets are distributed from the server.
                // OnTaskEvent will have to handle all State changes from the JobState properties,
                // instead of the event flows.
                return;
            }

            lock (TaskExecutionJob)
            {
                latestPropertyChanged = propertyName;
                latestEvent = e;
                return;
            }
        }

        if (PropertyChanged != null)
            PropertyChanged(this, new JobEvent(propertyName, e, this, previousState));
    }

    private void OnTaskExecutionEvent(TaskExecutionEvent e)
    {
        if (Log.IsDebugEnabled)
        {
            Log.Debug($"{nameof(OnTaskExecutionEvent)} - Event: {e}, Combination.JobStatus: {Loadcase?.Combination.JobStatus}");
        }
        switch (e.EventType)
        {
            case TaskExecutionEventType.Progress:
                // Backing fields are set directly, bypassing the property setters, so no second
                // event is built and their unchanged-value checks don't apply; the received event
                // is passed on instead.
                progress = e.Progress;
                // Progress events take their text from the combination's JobStatus, which tasks
                // such as the BHawC converter update.
                statusMessage = Loadcase?.Combination.JobStatus;
                RaisePropertyChanged("Progress", e);
                break;
            case TaskExecutionEventType.StateChange:
                var prevousState = jobState;
                progress = e.Progress;
                statusMessage = e.Message;
                jobState = e.JobState;
                // Same numeric cast to AnalysisState as the JobState setter.
                Combination.AnalysisState = (AnalysisState)e.JobState;
                RaisePropertyChanged("JobState", e, prevousState);
                break;
            case TaskExecutionEventType.Message:
                statusMessage = e.Message;
                RaisePropertyChanged("StatusMessage", e);
                break;
            // Any other event type is passed on as a status message.
            default:
                statusMessage = e.Message;
                RaisePropertyChanged("StatusMessage", e);
                break;
        }
    }

    private static void OnProcessorEvent(TaskExecutionEvent e)
    {
    }

    #endregion
}
