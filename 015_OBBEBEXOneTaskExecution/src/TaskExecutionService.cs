/*
 * Hosts the job queue operations for in-process clients, delegating storage and list moves to
 * JobQueueHandler. Each processed state change is turned into a traced TaskExecutionEvent on the
 * job. QueueJob and TakeJobFromQueue attach this instance's event callback to jobs when one is
 * available. Suspend, Resume and Abort look the job up and route through Checkin, which drives the
 * task's controller, the job's state and its queue list. A static completion handle is created
 * once by the static constructor, shared by all instances and set by Terminate.
 */
using System;
using System.Diagnostics;
using System.Threading;

using Weldetec.TaskExecution;

using OBBEBEX.One.TaskExecution.ExecutionModel;

namespace OBBEBEX.One.TaskExecution
{
  /// <summary>
  /// The the local/host implementation of the ITaskExecutionService interface. Task execution entry point is the preferred interface for the 
  /// external client. This interface is exposed on the execution host for remote and/or local execution coordination.
  /// </summary>
  public class TaskExecutionService : ITaskExecutionDuplexService
  {
    public const string TaskExecutionTraceCategory = "OBBEBEX.One.TaskExecution";
    /// <summary>
    /// Cleared by QueueJob when no callback is available; once false, _GetCallback returns null for
    /// this instance even if TaskExecutionEventCallback is assigned later.
    /// </summary>
    private bool _withCallback = true;
    /// <summary>
    /// Manual-reset and never reset in this class, so after the first Terminate every current and
    /// later wait on CompletionEvent returns at once.
    /// </summary>
    private static ManualResetEvent _completionEvent = null;

    static TaskExecutionService()
    {
      Trace.WriteLine("Initializing TaskExecutionService...", TaskExecutionTraceCategory);
      _completionEvent = new ManualResetEvent(false);
      Trace.WriteLine("TaskExecutionService initialized...", TaskExecutionTraceCategory);
    }

    /// <summary>
    /// Exposes an event that is signalled when the service terminates.
    /// </summary>
    public static EventWaitHandle CompletionEvent
    {
      get { return _completionEvent; }
    }

    #region Constructors

    public TaskExecutionService()
    {
    }

    public TaskExecutionService(bool runWithCallback)
      : this()
    {
      _withCallback = runWithCallback;
    }
  #endregion

    /// <summary>
    /// Gets or sets the session based callback provided by the client at QueueTask.
    /// </summary>
    public ITaskExecutionEvent TaskExecutionEventCallback { get; set; }

    #region ITaskExecutionService Members

    public Guid QueueJob(TaskExecutionJob job, int priority, bool logEvents)
    {
      // A job id already held by the queue is logged and rejected with FaultException, so queuing
      // the same job twice fails.
      TaskExecutionJob hostedJob = JobQueueHandler.GetJob(job.JobId);
      if (hostedJob != null)
      {
        // Specified job already exists. Raise error.
        string reason = string.Format("Job {0} has already been queued", job.JobId);
        Log.Error(reason.ToString());
        throw new FaultException(reason);
      }

      if (_GetCallback() != null)
      {
        job.AddCallback(_GetCallback());
      }
      else
      {
        _withCallback = false;
      }

      JobQueueHandler.ScheduleJob(job);

      return job.JobId;
    }

    public void UnqueueTask(Guid jobId)
    {
      JobQueueHandler.RemoveJob(jobId);
    }

    public TaskExecutionJob TakeJobFromQueue()
    {
      string requester = _GetRequester();
      // When ExecuteJob returns a job, it gets the callback and is moved to Executing; a null
      // result is passed back unchanged.
      TaskExecutionJob job  = JobQueueHandler.ExecuteJob();
      if (job != null)
      {
        if (!string.IsNullOrEmpty(requester))
        {
          job.Processor = requester;
        }

        if (_GetCallback() != null)
        {
          job.AddCallback(_GetCallback());
        }

        job.GotoExecuting();
      }
      return job;
    }

    public void Checkin(TaskExecutionJob inputJob, TaskExecutionJobState nextState, string message)
    {
      // A check-in is processed when it changes the job's state, or when it asks for Executing
      // even if the job is already executing; any other same-state check-in is ignored and adds no
      // event.
      if (nextState == TaskExecutionJobState.Executing || nextState != inputJob.State)
      {

        // The queue's own job is looked up by id and updated from inputJob; the rest of the switch
        // acts on that hosted job.
        TaskExecutionJob job = JobQueueHandler.GetJob(inputJob.JobId);
        if (job == null)
        {
            // Specified job does not exist. Raise error.            
          string reason = string.Format("Job {0} is an unscheduled job.", inputJob.JobId);
          Log.Error(reason.ToString());
          throw new FaultException(reason);
        }

        //Move to specific lists
        job.UpdateJob(inputJob);

        string formattedMessage;
        switch (nextState)
        {
          case TaskExecutionJobState.Pending:
            JobQueueHandler.RescheduleJob(job);
            break;
          case TaskExecutionJobState.Completed:
            job.FinalizedTime = DateTime.Now;
            JobQueueHandler.CompleteJob(job.JobId);
            job.GotoCompleted();
            break;
          case TaskExecutionJobState.Aborting:
            // Abort is delegated to the first controller found, in this order: JobContext as
            // ITaskExecutionControl, then JobData, then JobScope as ITaskController; the job is
            // then marked Aborting, not Aborted.
            if (job.JobContext is ITaskExecutionControl)
            {
              (job.JobContext as ITaskExecutionControl).AbortTaskExecution();
            }
            else if (job.JobData is ITaskController)
            {
                (job.JobData as ITaskController).Abort();
            }
            else if(job.JobScope is ITaskController)
            {
              (job.JobScope as ITaskController).Abort();
            }
            else
            {
              // There is nothing more we can do...
              Checkin(job, TaskExecutionJobState.Aborted, string.Format("Job aborted by the client at {0}", DateTime.Now));
              // With no controller the job is finalized through a nested Aborted check-in, and the
              // outer call still appends its own Aborting event afterwards, so the job's last two
              // events are Aborted then Aborting.
              break;
            }
            // GotoAborting is skipped after the nested Aborted check-in, so the hosted job's
            // state stays Aborted.
            job.GotoAborting();
            break;
          case TaskExecutionJobState.Aborted:
            job.FinalizedTime = DateTime.Now;
            JobQueueHandler.AbortJob(job.JobId);
            job.GotoAborted();
            break;
          case TaskExecutionJobState.Suspended:
            // The task is suspended through its controller before the job state and queue list
            // change; a job without an ITaskController is only marked suspended.
            if (job.JobData is ITaskController)
            {
              (job.JobData as ITaskController).Suspend();
            }
            job.GotoSuspended();
            JobQueueHandler.SuspendJob(job.JobId);
            break;
          case TaskExecutionJobState.Executing:
            if (job.JobData is ITaskController)
            {
              ITaskController taskControl = job.JobData as ITaskController;
              // Resume is called only when the controller reports suspended, so a repeated
              // Executing check-in on a running job only repeats GotoExecuting and ResumeJob.
              if (taskControl.IsSuspended)
                taskControl.Resume();
            }
            job.GotoExecuting();
            JobQueueHandler.ResumeJob(job.JobId);
            break;
          case TaskExecutionJobState.Faulted:
            job.GotoFaulted(message);
            JobQueueHandler.FaultJob(job.JobId);
            break;
          default:
            // States without a case, such as None, are only assigned, with no queue move.
            job.State = nextState;
            break;
        }



        if (!string.IsNullOrEmpty(message))
        {
          formattedMessage = string.Format("Job {0} checked in with state {1}. Details: {2}", job.JobId, nextState.ToString(), message);
        }
        else
        {
          formattedMessage = string.Format("Job {0} checked in with state {1}", job.JobId, nextState.ToString());
        }

        Trace.WriteLine(formattedMessage, TaskExecutionTraceCategory);
        // Each processed check-in, nested ones included, adds one StateChange event carrying the
        // requested state and the formatted message.
        TaskExecutionEvent jobEvent = TaskExecutionEvent.New(job.JobId, TaskExecutionEventType.StateChange, nextState, formattedMessage);
        jobEvent.JobName = job.JobName;
        job.AddEvent(jobEvent);
      }
    }

    public void PostMessage(TaskExecutionEvent e)
    {
      // Messages for unknown job ids are dropped without error.
      TaskExecutionJob job = JobQueueHandler.GetJob(e.JobId);
      if (job != null)
      {
        job.PostEvent(e);
      }
    }

    public void Suspend(Guid jobId)
    {
      TaskExecutionJob job = this.GetJob(jobId);
      // An unknown id skips the check-in, but the suspension trace is still written.
      if (job != null)
        Checkin(job, TaskExecutionJobState.Suspended, "");

      Trace.WriteLine(string.Format("Job {0} suspended at {1}", jobId, DateTime.Now), TaskExecutionTraceCategory);
    }

    public void Resume(Guid jobId)
    {
      TaskExecutionJob job = this.GetJob(jobId);
      if (job != null)
      {
        // Only suspended or executing jobs are resumed; any other state, or an unknown id, only
        // writes the warning trace.
        if (job.State == TaskExecutionJobState.Suspended || job.State == TaskExecutionJobState.Executing)
        {
          Checkin(job, TaskExecutionJobState.Executing, "");
          Trace.WriteLine(string.Format("Job {0} resumed at {1}", jobId, DateTime.Now), TaskExecutionTraceCategory);
          return;
        }
      }
      Trace.WriteLine(string.Format("Warning: Job {0} could not be resumed because it is already completed", jobId), TaskExecutionTraceCategory);
    }

    public void Abort(Guid jobId)
    {
      TaskExecutionJob job = this.GetJob(jobId);
      if (job != null)
        Checkin(job, TaskExecutionJobState.Aborting, string.Format("Job aborted by the client at {0}", DateTime.Now));
      
      Trace.WriteLine(string.Format("Job {0} aborted at {1}", jobId, DateTime.Now), TaskExecutionTraceCategory);
    }

    public void Complete(Guid jobId)
    {
      // Completion removes the job through UnqueueTask instead of a Completed check-in, so no
      // state-change event is added here.
      UnqueueTask(jobId);
    }

    public TaskExecutionJob[] GetPendingJobs()
    {
      return JobQueueHandler.PendingJobs;
    }

    public TaskExecutionJob[] GetExecutingJobs()
    {
      return JobQueueHandler.ExecutingJobs;
    }

    public TaskExecutionJob[] GetSuspendedJobs()
    {
      return JobQueueHandler.SuspendedJobs;
    }

    public TaskExecutionJob[] GetAbortedJobs()
    {
      return JobQueueHandler.AbortedJobs;
    }

    public TaskExecutionJob[] GetCompletedJobs()
    {
      return JobQueueHandler.CompletedJobs;
    }

    public TaskExecutionJob[] GetFaultedJobs()
    {
      return JobQueueHandler.FaultedJobs;
    }

    public TaskExecutionJob[] GetAllJobs()
    {
      return JobQueueHandler.AllJobs;
    }

    public TaskExecutionJob GetJob(Guid jobId)
    {
      return JobQueueHandler.GetJob(jobId);
    }

    public TaskExecutionJobState GetJobState(Guid jobId)
    {
      // Unknown ids report None instead of throwing.
      TaskExecutionJobState state = TaskExecutionJobState.None;
      TaskExecutionJob job = JobQueueHandler.GetJob(jobId);
      if (job != null)
        state = job.State;
      return state;
    }

    /// <summary>
    /// Terminate the service.
    /// </summary>
    public void Terminate()
    {
      JobQueueHandler.CloseQueue();

      // Signal completion.
      _completionEvent.Set();
      Trace.WriteLine("Closing TaskExecutionService...", TaskExecutionTraceCategory);
    }

    public void Flush()
    {
      // Flush job queue
      JobQueueHandler.Flush();
      Trace.WriteLine("Job queue has been flushed...", TaskExecutionTraceCategory);
    }
    #endregion

    #region Implementation
    #region IServerContext Members

    private ITaskExecutionEvent _GetCallback()
    {
      ITaskExecutionEvent callback = null;
      // Both the flag and a non-null property are needed; otherwise callers skip attaching a
      // callback.
      if (_withCallback && TaskExecutionEventCallback != null)
      {
        callback = TaskExecutionEventCallback;
      }
      return callback;
    }

    private string _GetRequester()
    {
      string requester = "";

      return requester;
    }
    #endregion

    /// <summary>
    /// Fault exception
    /// </summary>
    public class FaultException : Exception
    {
      public FaultException(string message)
        : base(message)
      {
      }
    }      

    #endregion
  }
}
