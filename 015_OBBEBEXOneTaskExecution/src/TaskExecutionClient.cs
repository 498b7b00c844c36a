/*
 * Gives callers an in-process front end to a TaskExecutionService, forwarding job control and
 * query calls unchanged. Every job queued through it gets _OnTaskExecutionEvent as a callback.
 * That handler keeps the latest event per job and signals a per-job AutoResetEvent. The
 * WaitForEvent overloads block on that handle and then read the stored event. Both dictionaries
 * are guarded by a lock on _events.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Weldetec.TaskExecution;

namespace OBBEBEX.One.TaskExecution
{
  /// <summary>
  /// The client implementation of the ITaskExecution interface. The task execution entry point is the preferred interface for the 
  /// external client. 
  /// </summary>
  public class TaskExecutionClient : ITaskExecution, ITaskExecutionMonitorAndControl, ITaskExecutionClient
  {
    #region Member variables

    bool _inproc;
    ITaskExecutionService _service = null;
    ITaskExecutionEvent _callback = null;
    string _endPointAddress = null;
    /// <summary>
    /// Latest event per job id; a newer event overwrites the older one, so a waiter only reads the
    /// most recent.
    /// </summary>
    Dictionary<Guid, TaskExecutionEvent> _jobEvents = new Dictionary<Guid, TaskExecutionEvent>();
    /// <summary>
    /// One auto-reset handle per job id, created by whichever of the waiter or the event handler
    /// touches the job first; entries are not removed anywhere in this class.
    /// </summary>
    Dictionary<Guid, EventWaitHandle> _events = new Dictionary<Guid, EventWaitHandle>();
    #endregion

    #region Constructors

    public TaskExecutionClient()
    {
      _service = new TaskExecutionService();
      _inproc = true;
    }

    public TaskExecutionClient(ITaskExecutionEvent callback)
    {
      // When this lambda runs, the caller's callback sees each event before this client's wait
      // state is updated; the dispatcher is handed to the service and kept in _callback for jobs
      // and clones.
      EventDispatcher eventDispatcher = new EventDispatcher(
        (e) =>
        {
          callback.NotifyEvent(e);
          _OnTaskExecutionEvent(e);
        });

      _service = new TaskExecutionService() { TaskExecutionEventCallback = eventDispatcher };
      _callback = eventDispatcher;
      _inproc = true;
    }

    public TaskExecutionClient(Action<TaskExecutionEvent> callback)
      : this(new ActionEventHandler(callback))
    {
    }
    #endregion

    #region ITaskExecution Members

    /// <summary>
    /// Binding the job and attaching _OnTaskExecutionEvent before queuing lets WaitForEvent work
    /// for it even when the client was built without a callback.
    /// </summary>
    public Guid QueueJob(TaskExecutionJob job, bool logEvents)
    {
      // If a callback was passed to the constructor then it is associated with all jobs.

      job.Connection = this;

      job.BindTaskEvents();
      job.AddCallback(_OnTaskExecutionEvent);
      
      return _service.QueueJob(job, job.Priority, logEvents);
    }

    public Guid QueueTask(ITask task, IExecutionContext context, int priority, bool logEvents)
    {
      // The job carries _callback, which is null for a client built with the parameterless
      // constructor.
      TaskExecutionJob job = new TaskExecutionJob(_callback, task, context, priority, logEvents);
      job.Connection = this;
      job.AddCallback(_OnTaskExecutionEvent);
      return _service.QueueJob(job, priority, logEvents);
    }

    public void PostMessage(TaskExecutionEvent e)
    {
      _service.PostMessage(e);
    }

    public void UnqueueTask(Guid jobId)
    {
      _service.UnqueueTask(jobId);
    }

    public TaskExecutionJob TakeJobFromQueue()
    {
      return _service.TakeJobFromQueue();
    }

    public void Checkin(TaskExecutionJob job, TaskExecutionJobState nextState, string message)
    {
       _service.Checkin(job, nextState, message);
    }

    /// <summary>
    /// Informs that the task has been executed successfully.
    /// </summary>
    public void Complete(Guid jobId)
    {
      _service.Complete(jobId);
    }

    public void Suspend(Guid jobId)
    {
      _service.Suspend(jobId);
    }

    public void Resume(Guid jobId)
    {
       _service.Resume(jobId);
    }

    public void Abort(Guid jobId)
    {
      _service.Abort(jobId);
    }

    public TaskExecutionJob[] GetPendingJobs()
    {
      return _service.GetPendingJobs();
    }

    public TaskExecutionJob[] GetExecutingJobs()
    {
      return _service.GetExecutingJobs();
    }

    public TaskExecutionJob[] GetSuspendedJobs()
    {
      return _service.GetSuspendedJobs();
    }

    public TaskExecutionJob[] GetAbortedJobs()
    {
      return _service.GetAbortedJobs();
    }

    public TaskExecutionJob[] GetCompletedJobs()
    {
      return _service.GetCompletedJobs();
    }

    public TaskExecutionJob[] GetFaultedJobs()
    {
      return _service.GetFaultedJobs();
    }

    public TaskExecutionJob[] GetAllJobs()
    {
      return _service.GetAllJobs();
    }

    public TaskExecutionJob GetJob(Guid jobId)
    {
      return _service.GetJob(jobId);
    }

    public TaskExecutionJobState GetJobState(Guid jobId)
    {
      return _service.GetJobState(jobId);
    }

    ITaskExecutionMonitorAndControl ITaskExecutionMonitorAndControl.NewConnection()
    {
      return NewConnection() as ITaskExecutionMonitorAndControl;
    }

    public void Terminate()
    {
      // Terminate the server
      _service.Terminate();
    }

    public void Flush()
    {
      _service.Flush();
    }

    #endregion

    #region IUnknown Members

    public ITaskExecutionService Service { get { return _service; } }

    public void CloseConnection()
    {
    }

    /// <summary>
    /// A clone gets its own service and wait state; with a callback, the clone's constructor wraps
    /// this client's dispatcher in a new one.
    /// </summary>
    public ITaskExecution NewConnection()
    {
      ITaskExecution clone = null;
      if (_inproc)
      {
        if (_callback != null)
        {
          clone = new TaskExecutionClient(_callback);
        }
        else
        {
          clone = new TaskExecutionClient();
        }
      }
      else
      {
        throw new NotImplementedException("Out of process execution is not supported");
      }
      return clone;
    }
    #endregion

    #region Implementation

    /// <summary>
    /// Returns the first awaited event whose JobHasCompleted is true; with throwIfError, a failed
    /// job throws from the inner wait before the selection runs.
    /// </summary>
    public TaskExecutionEvent Wait(TaskExecutionJob job, bool throwIfError = true)
    {
      return WaitForEvent(job, (e) =>
                               {
                                 return e.JobHasCompleted;
                               }, throwIfError);
    }

    public TaskExecutionEvent WaitForEvent(TaskExecutionJob job, Func<TaskExecutionEvent, bool> selection, bool throwIfError = true)
    {
      return WaitForEvent(job.JobId, selection, throwIfError);
    }

    /// <summary>
    /// Each pass waits for a fresh signal, so events that fail selection are discarded, and an
    /// event overwritten before the waiter wakes is never offered to selection.
    /// </summary>
    public TaskExecutionEvent WaitForEvent(Guid jobId, Func<TaskExecutionEvent, bool> selection, bool throwIfError = true)
    {
      TaskExecutionEvent evt = WaitForEvent(jobId, throwIfError);
      while (!selection(evt))
      {
        evt = WaitForEvent(jobId, throwIfError);
      }
      return evt;
    }

    public TaskExecutionEvent WaitForEvent(TaskExecutionJob job, bool throwIfError = true)
    {
      return WaitForEvent(job.JobId, throwIfError);
    }

    public TaskExecutionEvent WaitForEvent(System.Guid jobId, bool throwIfError = true)
    {
      TaskExecutionEvent e = null;
      EventWaitHandle waitEvent = null;
      // The handle is looked up or created under the lock, but WaitOne runs outside it so the
      // event handler can take the lock and Set the handle.
      Monitor.Enter(_events);
      if (_events.ContainsKey(jobId))
        waitEvent = _events[jobId];
      else
      {
        // Created unsignaled, so the caller blocks until the next event for this job.
        waitEvent = new AutoResetEvent(false);
        _events.Add(jobId, waitEvent);
      }
      Monitor.Exit(_events);
      waitEvent.WaitOne();

      Monitor.Enter(_events);
      if (_jobEvents.ContainsKey(jobId))
        e = _jobEvents[jobId];
      Monitor.Exit(_events);

      if (!throwIfError)
        return e;

      if (e.JobHasFailed)
      {
        throw new TaskExecutionException("Job has failed")
        {
          ExecutionEvent = e
        };
      }

      return e;
    }

    void _OnTaskExecutionEvent(TaskExecutionEvent e)
    {
      Monitor.Enter(_events);

      // Store event for the specific job
      if (!_jobEvents.ContainsKey(e.JobId))
        _jobEvents.Add(e.JobId, e);
      else
        _jobEvents[e.JobId] = e;

      // Signal event for the specific job
      if (_events.ContainsKey(e.JobId))
        _events[e.JobId].Set();
      else
        _events.Add(e.JobId, new AutoResetEvent(true));

      Monitor.Exit(_events);
    }
    #endregion
  }
}
