/*
 * Models a unit of work for a task execution engine as a serializable job that holds its task,
 * context data, priority, timestamps and a state moved through Created, Pending, Executing,
 * Suspended and end states by Start and the Goto methods. Each constructor subscribes the job to
 * its task's progress reports, and ProgressUpdate or TaskProgressUpdate turn those reports into
 * TaskExecutionEvent objects for the callbacks registered through AddCallback. A state transition
 * builds a StateChange event, checks the current state, updates the execution context and the
 * lazily built scope, then posts the event with any recorded error info attached. The smaller
 * contracts carry service settings, task status and error details, and the event itself, whose
 * attachment crosses serialization as an XML element plus a type name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Threading;
using Weldetec.TaskExecution;
using OBBEBEX.One.TaskExecution.ExecutionModel;


namespace OBBEBEX.One.TaskExecution
{

    /// <summary>
    /// Job defines the unit of work that is offered to the underlying task execution engine.
    /// </summary>
    
    [DataContract]
    public class TaskExecutionJob
    {

        /// <summary>
        /// Backing field for Connection, written through its internal setter.
        /// </summary>
        ITaskExecutionMonitorAndControl _connection;
        /// <summary>
        /// Event list locked with Monitor on the list itself. The null checks elsewhere exist
        /// because a DataContractSerializer does not run field initializers, so a deserialized job
        /// starts with this field null.
        /// </summary>
        List<TaskExecutionEvent> _events = new List<TaskExecutionEvent>();
        /// <summary>
        /// Breakpoint list, null-checked for the same deserialization reason as the event list.
        /// </summary>
        List<TaskExecutionBreakpoint> _breakpoints = new List<TaskExecutionBreakpoint>();
        /// <summary>
        /// Scheduling priority. The constants below name three levels (0 low, 1 default, 2 high),
        /// but a constructor stores any int it is given.
        /// </summary>
        [DataMember]
        public int Priority = DefaultPriority;

        [DataMember]
        public bool LogEvents = true;

        /// <summary>
        /// When true, progress events also carry a TaskStatus with the reporting task's id and
        /// context. In ProgressUpdate it also decides whether reports from other tasks are
        /// forwarded at all.
        /// </summary>
        [DataMember]
        public bool PublishTaskStatus;

        /// <summary>
        /// PassRootTaskEvents makes TaskProgressUpdate drop reports from tasks other than the job's
        /// own, and makes a newly built scope use TriggerRoot.
        /// </summary>
        [DataMember]
        public TaskEventFilterCriteria EventFilterCriteria;

        [DataMember]
        public string Description;

        [DataMember]
        public Guid JobId;

        [DataMember]
        public string JobName;

        [DataMember]
        public DateTime CreatedTime;

        /// <summary>
        /// Stamped when the job reaches Completed, Faulted or Aborted.
        /// </summary>
        [DataMember]
        public DateTime FinalizedTime;

        [DataMember]
        public TaskExecutionJobState State;

        /// <summary>
        /// Built on first need by JobScope from the executable task and execution context, then
        /// cached.
        /// </summary>
        Scope _scope;

        /// <summary>
        /// Serialized holder for the ITask or the IExecutableTask. JobTask, ExecutableTask and
        /// TaskId all read through it, and the task setters create it on first use.
        /// </summary>
        [DataMember]
        TaskMessage TaskMessageWrapper;

        /// <summary>
        /// Serialized holder for the context. JobContext reads its Context and JobData reads its
        /// Content.
        /// </summary>
        [DataMember]
        ContextMessage ExecutionContextWrapper;

        /// <summary>
        /// Last reported progress. ProgressUpdate changes it only for the job's own task, while
        /// TaskProgressUpdate changes it for every report.
        /// </summary>
        [DataMember]
        public double Progress;

        /// <summary>
        /// Copied into events whose own Processor is empty.
        /// </summary>
        [DataMember]
        public string Processor;

        /// <summary>
        /// Forwards events to each callback added through AddCallback. It is not a data member, so
        /// it is null after deserialization and is recreated on demand.
        /// </summary>
        JobEventDispatcher EventCallback = new JobEventDispatcher();
        /// <summary>
        /// Stops the job from subscribing to the same task's progress notifications more than once.
        /// </summary>
        bool _eventsBound;
        /// <summary>
        /// Backing field for SuppressEvents. While it is true, both progress handlers and
        /// _NotifyEvent return without dispatching.
        /// </summary>
        bool suppressEvents;

        public const int DefaultPriority = 1;
        public const int LowPriority = 0;
        public const int HighPriority = 2;

        /// <summary>
        /// Creates an empty job with no id, profile or task. A DataContractSerializer does not call
        /// constructors, so deserialized jobs do not pass through here either.
        /// </summary>
        public TaskExecutionJob()
        {
        }

        /// <summary>
        /// Creates a new job.
        /// </summary>
        /// <param name="task">A task to be executed by the job.</param>
        public TaskExecutionJob(ITaskExecutionEvent callback, ITask task, IExecutionContext context)
        {


            // The profile holds a reference back to this job.
            ProcessingProfile = new JobProcessingProfile
            {
                Job = this
            };
            Priority = DefaultPriority; // default

            // Each job gets a fresh random id, which every event it raises carries as JobId.
            JobId = Guid.NewGuid();
            JobTask = task;
            JobContext = context;
            // Uses local time, as every timestamp in this file does.
            CreatedTime = DateTime.Now;
            State = TaskExecutionJobState.Created;
            LogEvents = true;
            // A null callback is allowed. The job then has no dispatcher targets until AddCallback
            // is called.
            if (callback != null)
            {
                AddCallback(callback);
            }

            // Must run after the task and context are assigned, because the subscription passes
            // the context to the task and binds only when a task is present.
            _SubscribeTaskForProgressNotification();
        }

        /// <summary>
        /// Same setup as the ITask overload, but stores an IExecutableTask and puts the context
        /// object in JobData even if it implements IExecutionContext, unlike the ExecutionContext
        /// setter.
        /// </summary>
        public TaskExecutionJob(ITaskExecutionEvent callback, IExecutableTask task, Object context)
        {
            // No task is set yet, so JobScope is null and only the flag itself is cleared here.
            SuppressEvents = false;
            ProcessingProfile = new JobProcessingProfile
            {
                Job = this
            };
            Priority = DefaultPriority; // default

            JobId = Guid.NewGuid();
            ExecutableTask = task;
            JobData = context;
            CreatedTime = DateTime.Now;
            State = TaskExecutionJobState.Created;
            LogEvents = true;
            if (callback != null)
            {
                AddCallback(callback);
            }

            _SubscribeTaskForProgressNotification();
        }

        /// <summary>
        /// Shorthand for a job with no callback, default priority and logging on.
        /// </summary>
        public TaskExecutionJob(IExecutableTask task, Object context)
            : this(null, task, context)
        {
        }

        /// <summary>
        /// Same as the three-argument IExecutableTask overload, but takes priority and the
        /// LogEvents setting from the caller.
        /// </summary>
        public TaskExecutionJob(ITaskExecutionEvent callback, IExecutableTask task, Object context, int priority, bool logEvents)
        {
            SuppressEvents = false;
            ProcessingProfile = new JobProcessingProfile
            {
                Job = this
            };
            Priority = priority;

            JobId = Guid.NewGuid();
            ExecutableTask = task;
            JobData = context;
            CreatedTime = DateTime.Now;
            State = TaskExecutionJobState.Created;
            LogEvents = logEvents;
            if (callback != null)
            {
                AddCallback(callback);
            }

            _SubscribeTaskForProgressNotification();
        }

        public TaskExecutionJob(IExecutableTask task, Object context, int priority, bool logEvents)
            : this(null, task, context, priority, logEvents)
        {
        }

        /// <summary>
        /// ITask counterpart of the five-argument overload. The LogEvents value left on the job is
        /// the caller's logEvents.
        /// </summary>
        public TaskExecutionJob(ITaskExecutionEvent callback, ITask task, IExecutionContext context, int priority, bool logEvents)
        {
            SuppressEvents = false;
            ProcessingProfile = new JobProcessingProfile
            {
                Job = this
            };
            Priority = priority;

            JobId = Guid.NewGuid();
            JobTask = task;
            JobContext = context;
            CreatedTime = DateTime.Now;
            State = TaskExecutionJobState.Created;
            LogEvents = true;
            if (callback != null)
            {
                AddCallback(callback);
            }

            LogEvents = logEvents;
            _SubscribeTaskForProgressNotification();
        }

        /// <summary>
        /// Registers ProgressUpdate with an ITask and TaskProgressUpdate with an executable task
        /// that supports monitoring, passing each the job's context. If neither kind of task is
        /// present, _eventsBound stays false, so a later BindTaskEvents call can still subscribe.
        /// </summary>
        void _SubscribeTaskForProgressNotification()
        {
            //
            // There are two situations that requires rebinding the events, because 
            // we can not be sure a job instance is reused from a pool.
            // - A new job has been created
            // - An object received from a service that call this job processor has 
            //   eventually called once before on this instance. (Many 1-to-1 conversations over one 
            //   service interface instance).
            //
            // Check if events have already been bound..
            if (_eventsBound)
            {
                // Already subscribed on this instance, so nothing is registered again.
                return;
            }
            //
            // Binding events to the current task that is going to be executed...
            //
            if (JobTask != null)
            {
                JobTask.NotifyProgress(ProgressUpdate, JobContext);
                _eventsBound = true;
            }
            // Both this branch and the ITask branch can run when the wrapper holds both kinds of
            // task, and each sets the flag.
            if (ExecutableTask is IExecutableTaskMonitorAndControl)
            {
                (ExecutableTask as IExecutableTaskMonitorAndControl).NotifyProgress(TaskProgressUpdate, JobData);
                _eventsBound = true;
            }
        }

        /// <summary>
        /// Lets engine code in the same assembly retry the subscription, for example after a task
        /// was attached later. It does nothing once the job is bound.
        /// </summary>
        internal void BindTaskEvents()
        {
            _SubscribeTaskForProgressNotification();
        }

        /// <summary>
        /// Set by SetErrorInfo and copied by _PostEvent into every event posted afterwards.
        /// </summary>
        internal ErrorInformation CurrentErrorInfo { get; set; }

        /// <summary>
        /// Flattens an exception into ErrorInformation. With an inner exception the text reads like
        /// "Timeout. Exception details: Socket closed"; without one it is just the outer message.
        /// Deeper inner exceptions are not put into the text, but the full exception object is
        /// kept.
        /// </summary>
        internal void SetErrorInfo(Exception x)
        {
            //Extract data from Exception to errorInfo

            var msg = x.InnerException == null
                ? x.Message
                : string.Format("{0}. Exception details: {1}", x.Message, x.InnerException.Message);

            CurrentErrorInfo = new ErrorInformation
            {
                Message = msg,
                Source = x.Source,
                StackTrace = x.StackTrace,
                Exception = x
            };
        }

        /// <summary>
        /// Setting the flag also pushes it onto the job's scope: the root scope when there is one,
        /// otherwise the scope itself.
        /// </summary>
        internal bool SuppressEvents
        {
            get
            {
                return suppressEvents;
               
            }
            set
            {
                suppressEvents = value;
                // Reading JobScope here may build the scope if both a task and a context exist.
                if (JobScope == null)
                    return;
                if (JobScope.RootScope != null)
                    JobScope.RootScope.SuppressEvents = value;
                else JobScope.SuppressEvents = value;
            }

        }

        /// <summary>
        /// True only in the final Aborted state, not while the job is still Aborting.
        /// </summary>
        public bool IsAborted
        {
            get
            {
                return State == TaskExecutionJobState.Aborted;
            }
        }

        public bool IsSuspended
        {
            get
            {
                return State == TaskExecutionJobState.Suspended;
            }
        }

        [DataMember]
        public string UserId { get; set; }

       

        [DataMember]
        public string JobScheduler { get; set; }

        /// <summary>
        /// Null until a task is set, because it reads through TaskMessageWrapper.
        /// </summary>
        public ITask JobTask
        {
            get
            {
                if (TaskMessageWrapper != null)
                    return TaskMessageWrapper.Task;
                else return null;
            }
            set
            {
                if (TaskMessageWrapper == null)
                    TaskMessageWrapper = new TaskMessage();
                TaskMessageWrapper.Task = value;
            }
        }

        public IExecutableTask ExecutableTask
        {
            get
            {
                if (TaskMessageWrapper != null)
                    return TaskMessageWrapper.ExecutableTask;
                else return null;
            }
            set
            {
                if (TaskMessageWrapper == null)
                    TaskMessageWrapper = new TaskMessage();
                TaskMessageWrapper.ExecutableTask = value;
            }
        }

        /// <summary>
        /// Gets the job scope tied with the current execution context.
        /// </summary>
        /// <value>The scope.</value>
        public IScope JobScope
        {
            // Returns the cached scope, or builds one once both an executable task and an
            // execution context exist. With only an ITask, or before a context is set, it returns
            // null and tries again on the next read.
            get
            {
                if (_scope != null)
                {
                    return _scope;
                }
                if (ExecutableTask != null && ExecutionContext != null)
                {
                    // PassRootTaskEvents maps to TriggerRoot. Any other filter value, including
                    // the default, maps to TriggerAll.
                    var trigger = EventFilterCriteria == TaskEventFilterCriteria.PassRootTaskEvents ?
                        EventTriggerBehaviour.TriggerRoot : EventTriggerBehaviour.TriggerAll;
                    _scope = new Scope(ExecutionContext)
                    {
                        Task = ExecutableTask,
                        EventBehaviour = trigger
                    };
                }

                return _scope;
            }
        }


        /// <summary>
        /// The setter is private, so only the constructors or deserialization assign the profile.
        /// </summary>
        [DataMember]
        public JobProcessingProfile ProcessingProfile { get; private set; }
        

        /// <summary>
        /// Combines the two context slots: the typed JobContext wins when set, otherwise JobData is
        /// returned. The setter routes by type, so an IExecutionContext value always lands in
        /// JobContext.
        /// </summary>
        public object ExecutionContext
        {
            get
            {

                if (JobContext != null)
                    return JobContext;
                else return JobData;
            }
            set
            {
                if (value is IExecutionContext)
                    JobContext = value as IExecutionContext;
                else
                    JobData = value;
             
            }
        }

        /// <summary>
        /// The first set creates the wrapper with this job as owner. Later sets replace only its
        /// Context.
        /// </summary>
        public IExecutionContext JobContext
        {
            get
            {
                if (ExecutionContextWrapper != null)
                    return ExecutionContextWrapper.Context;
                else return null;

            }
            set
            {
                if (ExecutionContextWrapper == null)
                    ExecutionContextWrapper = new ContextMessage(value, this);
                else
                    ExecutionContextWrapper.Context = value;

            }
        }

        /// <summary>
        /// Shares the wrapper with JobContext but reads and writes its Content.
        /// </summary>
        public object JobData
        {
            get
            {

                if (ExecutionContextWrapper != null)
                    return ExecutionContextWrapper.Content;
                else return null;
            }
            set
            {
                if (ExecutionContextWrapper == null)
                    ExecutionContextWrapper = new ContextMessage(value, this);
                else
                    ExecutionContextWrapper.Content = value;
      
            }
        }

        /// <summary>
        /// Serialized as an array snapshot taken under the list's lock. The setter replaces the
        /// whole list, and a null array makes AddRange throw ArgumentNullException.
        /// </summary>
        [DataMember]
        
        public TaskExecutionEvent[] Events
        {
            get
            {
                if (_events == null)
                {
                    _events = new List<TaskExecutionEvent>();
                }
                Monitor.Enter(_events);
                var events = _events.ToArray();
                Monitor.Exit(_events);
                return events;
            }
            set
            {
                if (_events == null)
                {
                    _events = new List<TaskExecutionEvent>();
                }
                Monitor.Enter(_events);
                _events.Clear();
                _events.AddRange(value);
                Monitor.Exit(_events);
            }
        }

        /// <summary>
        /// Uses the same snapshot-and-replace pattern as Events, applied to breakpoints.
        /// </summary>
        [DataMember]
        
        public TaskExecutionBreakpoint[] Breakpoints
        {
            get
            {
                if (_breakpoints == null)
                {
                    _breakpoints = new List<TaskExecutionBreakpoint>();
                }
                Monitor.Enter(_breakpoints);
                var breakpoints = _breakpoints.ToArray();
                Monitor.Exit(_breakpoints);
                return breakpoints;
            }
            set
            {
                if (_breakpoints == null)
                {
                    _breakpoints = new List<TaskExecutionBreakpoint>();
                }
                Monitor.Enter(_breakpoints);
                _breakpoints.Clear();
                _breakpoints.AddRange(value);
                Monitor.Exit(_breakpoints);
            }
        }

        /// <summary>
        /// Most recent entry in the event list, or null when the list is empty.
        /// </summary>
        public TaskExecutionEvent CurrentEvent
        {
            get
            {
                TaskExecutionEvent e = null;
                Monitor.Enter(_events);
                if (_events.Count > 0)
                {
                    e = _events[_events.Count - 1]; // Last
                }
                Monitor.Exit(_events);
                return e;
            }
        }

        public ITaskExecutionMonitorAndControl Connection
        {
            get
            {
                return _connection;
            }
            internal set
            {
                _connection = value;
            }
        }

        #region public methods

        /// <summary>
        /// Set a breakpoint to be used by the Engine at runtime.
        /// </summary>
        /// <param name="breakpoint"> The breakpoint </param>
        public void SetBreakpoint(TaskExecutionBreakpoint breakpoint)
        {
            // Appends without a duplicate check, so the same breakpoint can be listed twice.
            // RemoveBreakpoint removes one match per call.
            if (_breakpoints == null)
            {
                _breakpoints = new List<TaskExecutionBreakpoint>();
            }
            _breakpoints.Add(breakpoint);
        }

        /// <summary>
        ///  Remove a breakpoint
        /// </summary>
        /// <param name="breakpoint"> The breakpoint </param>
        public void RemoveBreakpoint(TaskExecutionBreakpoint breakpoint)
        {
            if (_breakpoints != null)
            {
                lock (_breakpoints)
                {
                    // Matches on TaskId and Id rather than on reference, so an equal copy removes
                    // the stored entry. Only the first match is removed.
                    int i = _breakpoints.FindIndex(0, delegate(TaskExecutionBreakpoint b)
                        {
                            return b.TaskId == breakpoint.TaskId && b.Id == breakpoint.Id;
                        }
                    );
                    if (i >= 0)
                    {
                        _breakpoints.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the interface callback in an EventDispatcher and returns the caller's own object,
        /// which can later be passed to RemoveCallback.
        /// </summary>
        public ITaskExecutionEvent AddCallback(ITaskExecutionEvent callback)
        {
            if (EventCallback == null)
            {
                EventCallback = new JobEventDispatcher();
            }

            var edp = new EventDispatcher(callback);
            EventCallback.AddCallback(edp);

            return callback;
        }

        /// <summary>
        /// A delegate has no caller object to hand back, so the dispatcher itself is returned. That
        /// dispatcher is what RemoveCallback expects for this overload.
        /// </summary>
        public ITaskExecutionEvent AddCallback(Action<TaskExecutionEvent> callbackAction)
        {
            if (EventCallback == null)
            {
                EventCallback = new JobEventDispatcher();
            }

            var edp = new EventDispatcher(callbackAction);
            EventCallback.AddCallback(edp);

            return edp;
        }

        /// <summary>
        /// Tries the exact object first, which matches a dispatcher returned by the delegate
        /// overload.
        /// </summary>
        public void RemoveCallback(ITaskExecutionEvent callback)
        {
            if (EventCallback != null && EventCallback.Callbacks.Contains(callback))
            {
                EventCallback.Callbacks.Remove(callback);
            }
            else if (EventCallback != null)
            {
                // A callback added through the interface overload is held in a dispatcher, which
                // equals a new dispatcher made from the same callback.
                EventCallback.Callbacks.Remove(new EventDispatcher(callback));
            }
        }

        /// <summary>
        /// Handler subscribed to an ITask. A report from the job's own task (matched by Oid against
        /// TaskId) updates Progress and becomes a Progress event when a dispatcher exists. A report
        /// from any other task becomes a TaskStatus event only when PublishTaskStatus is on, and
        /// leaves Progress unchanged.
        /// </summary>
        public void ProgressUpdate(ITask task, IExecutionContext context, Weldetec.TaskExecution.ProgressEventType eventType, double progress, string message)
        {
          
            if (SuppressEvents)
                return;
            // The reporting task's Oid decides between own-task and other-task handling, so task
            // must not be null here.
            if (task.Oid.Equals(TaskId))
            {
                Progress = progress;
                if (EventCallback != null)
                {
                    var e = new TaskExecutionEvent()
                    {
                        EventType = TaskExecutionEventType.Progress,
                        JobId = JobId,
                        JobName = JobName,
                        Time = DateTime.Now,
                        JobState = State,
                        Message = message,
                        Progress = progress
                    };
                    if (PublishTaskStatus)
                    {
                        e.TaskStatusEvent = new TaskStatus
                        {
                            EventType = (TaskProgressEventType)eventType,
                            TaskId = task.Oid,
                            Event = new TaskStatusEvent
                            {
                                Context = context,
                                Task = task,
                                EventType = (TaskProgressEventType)eventType,
                                Message = message,
                                Progress = progress
                            }
                        };
                    }
                    // Calls the dispatcher directly rather than through _NotifyEvent, so Processor
                    // and error info are not filled in for progress events.
                    EventCallback.NotifyEvent(e);
                }
            }
            else
            {
                if (PublishTaskStatus)
                {
                    if (EventCallback != null)
                    {
                        var e = new TaskExecutionEvent()
                        {
                            EventType = TaskExecutionEventType.TaskStatus,
                            JobId = JobId,
                            JobName = JobName,
                            Time = DateTime.Now,
                            JobState = State,
                            Message = message,
                            Progress = progress,
                            TaskStatusEvent = new TaskStatus
                            {
                                EventType = (TaskProgressEventType)eventType,
                                TaskId = task.Oid,
                                Event = new TaskStatusEvent
                                {
                                    Context = context,
                                    Task = task,
                                    EventType = (TaskProgressEventType)eventType,
                                    Message = message,
                                    Progress = progress
                                }
                            }
                        };
                        EventCallback.NotifyEvent(e);
                    }
                }
            }
        }

        //alternative handling of progress events that contain sub-tasks
        public void TaskProgressUpdate(Object task, Object context, TaskProgressEventType eventType, double progress,
            string message, Object attachment)
        {
            if (SuppressEvents)
                return;

            // Unlike ProgressUpdate, this overwrites Progress on every report, including reports
            // from tasks that the filter below drops.
            Progress = progress;
            if (EventCallback != null)
            {
                if (EventFilterCriteria == TaskEventFilterCriteria.PassRootTaskEvents)
                {
                    // A report is kept if it equals either the ITask or the executable task. Under
                    // this filter a null task throws NullReferenceException.
                    if ((!task.Equals(JobTask)) && !task.Equals(ExecutableTask))
                        return;
                }
                
                // Only TaskProgress reports become Progress events. Every other event type is sent
                // as TaskStatus.
                var taskStatusEventType = eventType == TaskProgressEventType.TaskProgress
                    ? TaskExecutionEventType.Progress
                    : TaskExecutionEventType.TaskStatus;
                var e = new TaskExecutionEvent()
                {
                    EventType = taskStatusEventType,
                    JobId = JobId,
                    JobName = JobName,
                    Time = DateTime.Now,
                    JobState = State,
                    Message = message,
                    Progress = progress,
                    Attachment = attachment
                };

                if (PublishTaskStatus)
                {
                    // Takes the id from the reporting object when it is an ExecutableTaskBase or
                    // an ITask. Otherwise it falls back to the job's TaskId, which is Guid.Empty
                    // if no task identifies itself.
                    Guid tId;
                    if (task is ExecutableTaskBase)
                        tId = (task as ExecutableTaskBase).Oid;
                   else if (task is ITask)
                        tId = (task as ITask).Oid;
                    else
                        tId = TaskId;
                    e.TaskStatusEvent = new TaskStatus
                    {
                        EventType = eventType,
                        TaskId = tId,
                        Event = new TaskStatusEvent
                        {
                            Context = context,
                            Task = task,
                            EventType = eventType,
                            Message = message,
                            Progress = progress,
                            Attachment = attachment
                        }
                    };
                }
                EventCallback.NotifyEvent(e);
            }
        }

        #endregion public methods

        /// <summary>
        /// Prefers the ITask's Oid, then an executable task that is IGloballyIdentifiable.
        /// Otherwise it returns Guid.Empty, which is then what ProgressUpdate compares against.
        /// </summary>
        public Guid TaskId
        {
            get
            {
                if (TaskMessageWrapper != null)
                {
                    if (TaskMessageWrapper.Task != null)
                        return TaskMessageWrapper.Task.Oid;

                    if (TaskMessageWrapper.ExecutableTask is IGloballyIdentifiable)
                        return (TaskMessageWrapper.ExecutableTask as IGloballyIdentifiable).Oid;
                }
                return Guid.Empty;
            }
        }

        ///
        /// <summary>
        /// Start this job.
        /// </summary>
        public void Start()
        {
            // Created to Pending is the normal path. Executing is accepted too and moves a running
            // job back to Pending. Any other state is logged and throws ApplicationException.
            if (State == TaskExecutionJobState.Created ||
                State == TaskExecutionJobState.Executing)
            {
                State = TaskExecutionJobState.Pending;
            }
            else
            {
                Log.Error("Illegal job state change attempted", this);
                throw new ApplicationException("Illegal job state change attempted");
            }
        }

        // Job Executing 

        public void GotoExecuting()
        {
            // Built before the state check so the same object is logged and posted. Its JobState
            // is the target state, not the current one.
            var e = TaskExecutionEvent.New(JobId, TaskExecutionEventType.StateChange,
                                           TaskExecutionJobState.Executing, "Job executing");
            e.JobName = JobName;
            // Allowed from Pending (first run), Suspended (resume) and Executing (repeated call).
            if (State == TaskExecutionJobState.Pending ||
                State == TaskExecutionJobState.Suspended ||
                State == TaskExecutionJobState.Executing)
            {
                State = TaskExecutionJobState.Executing;
                if (!String.IsNullOrEmpty(Processor))
                {
                    e.Processor = Processor;
                }
                if (LogEvents)
                {
                    AddEvent(e);
                }
                // A context that supports execution control is resumed first, then the scope.
                if (ExecutionContextWrapper.Context is ITaskExecutionControl)
                {
                    ((this.ExecutionContextWrapper.Context) as ITaskExecutionControl).ResumeTaskExecution();
                }
                if (JobScope != null)
                {
                    JobScope.Resume();
                }
            }
            else
            {
                string message = string.Format(
                    "Illegal job state change attempted from state {0} to state Executing",
                    State);
                Log.Error(message, this);
                throw new ApplicationException(message);
            }
            // The state has already changed when the event is posted, so a failure while posting
            // does not roll it back.
            try
            {
                _PostEvent(e);
            }
            catch
            {
                System.Diagnostics.Trace.TraceError(e.Message);
                throw;
            }
        }

        public void GotoSuspended()
        {
            TaskExecutionEvent e = TaskExecutionEvent.New(JobId, TaskExecutionEventType.StateChange,
                                                          TaskExecutionJobState.Suspended, "Job suspended");
            e.JobName = JobName;
            // Allowed from Executing or Pending. Here the event is logged before State changes.
            if (State == TaskExecutionJobState.Executing || State == TaskExecutionJobState.Pending)
            {
                if (LogEvents)
                {
                    AddEvent(e);
                }
                State = TaskExecutionJobState.Suspended;
                if (ExecutionContextWrapper.Context is ITaskExecutionControl)
                {
                    (this.ExecutionContextWrapper.Context as ITaskExecutionControl).SuspendTaskExecution();
                }
                if (JobScope != null)
                {
                    JobScope.Suspend();
                }
            }
            else
            {
                string message = string.Format(
                    "Illegal job state change attempted from state {0} to state Suspended",
                    State);
                Log.Error(message, this);
                throw new ApplicationException(message);
            }
            try
            {
                _PostEvent(e);
            }
            catch
            {
                System.Diagnostics.Trace.TraceError(e.Message);
                throw;
            }
        }

        public void GotoCompleted() //i.e. job completed
        {
            TaskExecutionEvent e = TaskExecutionEvent.New(JobId, TaskExecutionEventType.StateChange,
                                                          TaskExecutionJobState.Completed, "Job completed");
            e.JobName = JobName;
            // Only an executing job can complete. Unlike the other transitions, a posting failure
            // is wrapped in a new ApplicationException that keeps the original as inner exception.
            if (State == TaskExecutionJobState.Executing)
            {
                if (LogEvents)
                {
                    AddEvent(e);
                }
                State = TaskExecutionJobState.Completed;
                FinalizedTime = DateTime.Now;
            }
            else
            {
                string message = string.Format(
                    "Illegal job state change attempted from state {0} to state Completed",
                    State);
                Log.Error(message, this);
                throw new ApplicationException(message);
            }
            try
            {
                _PostEvent(e);
            }
            catch (Exception x)
            {
                throw new ApplicationException(string.Format("Error while posting event: {0}", x.Message), x);
            }
        }


        public void GotoFaulted(string message)
        {
            TaskExecutionEvent e = TaskExecutionEvent.New(JobId, TaskExecutionEventType.StateChange,
                                                          TaskExecutionJobState.Faulted, "Job faulted: " + message);
            e.JobName = JobName;
            // Accepted from Executing or Faulting. From any other state the state stays as it is,
            // but the Faulted event is still posted.
            if (State == TaskExecutionJobState.Executing || State == TaskExecutionJobState.Faulting)
            {
                if (LogEvents)
                {
                    AddEvent(e);
                }
                State = TaskExecutionJobState.Faulted;
                FinalizedTime = DateTime.Now;
            }
            try
            {
                _PostEvent(e);
            }
            catch
            {
                System.Diagnostics.Trace.TraceError(e.Message);
                throw;
            }
        }


        public void GotoAborting()
        {
            TaskExecutionEvent e = TaskExecutionEvent.New(JobId, TaskExecutionEventType.StateChange,
                                                          TaskExecutionJobState.Aborting, "Job aborting");
            e.JobName = JobName;
            // From Executing, Suspended or Aborting the state becomes Aborting. From any other
            // state nothing changes, yet the event is still posted. The scope is not aborted until
            // GotoAborted.
            if (State == TaskExecutionJobState.Executing ||
                State == TaskExecutionJobState.Suspended ||
                State == TaskExecutionJobState.Aborting)
            {
                if (LogEvents)
                {
                    AddEvent(e);
                }
                State = TaskExecutionJobState.Aborting;
            }
            try
            {
                _PostEvent(e);
            }
            catch
            {
                System.Diagnostics.Trace.TraceError(e.Message);
                throw;
            }
        }


        /// <summary>
        /// Accepts the same source states as GotoAborting, so a job can skip Aborting. It stamps
        /// FinalizedTime and aborts the scope, building the scope first if needed.
        /// </summary>
        public void GotoAborted()
        {
            TaskExecutionEvent e = TaskExecutionEvent.New(JobId, TaskExecutionEventType.StateChange,
                                                          TaskExecutionJobState.Aborted, "Job aborted");
            e.JobName = JobName;
            if (State == TaskExecutionJobState.Executing ||
                State == TaskExecutionJobState.Suspended ||
                State == TaskExecutionJobState.Aborting)
            {
                if (LogEvents)
                {
                    AddEvent(e);
                }
                State = TaskExecutionJobState.Aborted;
                FinalizedTime = DateTime.Now;
                if (JobScope != null)
                {
                    JobScope.Abort();
                }
            }
            else
            {
                string message = string.Format(
                    "Illegal job state change attempted from state {0} to state Aborted",
                    State);
                Log.Error(message, this);
                throw new ApplicationException(message);
            }
            try
            {
                _PostEvent(e);
            }
            catch
            {
                System.Diagnostics.Trace.TraceError(e.Message);
                throw;
            }
        }


        internal void AddEvent(TaskExecutionEvent e)
        {
        }

        /// <summary>
        /// Lets outside code post its own event through the same path as state changes, so error
        /// info, the Processor default and suppression apply to it.
        /// </summary>
        public void PostEvent(TaskExecutionEvent e)
        {
            AddEvent(e);
            _PostEvent(e);
        }

        /// <summary>
        /// Points the deserialized context wrapper back at this job instance.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext streamingContext)
        {
            if (ExecutionContextWrapper != null)
                this.ExecutionContextWrapper.Job = this;
        }
        /// <summary>
        /// Honours SuppressEvents and fills an empty Processor from the job. It is reached through
        /// _PostEvent, which has already checked EventCallback for null.
        /// </summary>
        private void _NotifyEvent(TaskExecutionEvent e)
        {
            if (SuppressEvents == true)
                return;

            if (string.IsNullOrEmpty(e.Processor))
            {
                e.Processor = Processor;
            }
            EventCallback.NotifyEvent(e);
        }

        /// <summary>
        /// Once SetErrorInfo has been called, every later event carries that error info. Exceptions
        /// thrown by callbacks are written to trace and swallowed, so they do not reach the state
        /// transition that posted the event.
        /// </summary>
        private void _PostEvent(TaskExecutionEvent e)
        {
            if (EventCallback != null)
            {
                if (CurrentErrorInfo != null)
                {
                    e.ErrorInfo = CurrentErrorInfo;
                }
                try
                {
                    _NotifyEvent(e);
                }
                catch (Exception x)
                {
                    System.Diagnostics.Trace.WriteLine(String.Format("Client callback exception: {0}", x.Message),
                                                       "OBBEBEX.One.TaskExecution");
                }
            }
        }

        /// <summary>
        /// Copies only state, context wrapper and progress from another job instance. Tasks,
        /// events, callbacks and ids on this instance stay as they are, and the wrapper is shared
        /// by reference rather than copied.
        /// </summary>
        internal void UpdateJob(TaskExecutionJob inputJob)
        {
            State = inputJob.State;
            ExecutionContextWrapper = inputJob.ExecutionContextWrapper;
            Progress = inputJob.Progress;
        }
    }

    /// <summary>
    /// Serializable settings naming a processing service, its task execution endpoint and its
    /// connection type. AssemblyDirectory is set only through its property.
    /// </summary>
    [DataContract]
    public class ProcessingServiceConfiguration
    {

        public ProcessingServiceConfiguration()
        {
        }

        public ProcessingServiceConfiguration(string serviceName, string taskExecutionServiceEndpoint, ConnectionType connectionType)
        {
            ServiceName = serviceName;
            TaskExecutionServiceEndpoint = taskExecutionServiceEndpoint;
            ConnectionType = connectionType;
        }

        [DataMember]
        public string ServiceName { get; set; }

        [DataMember]
        public string TaskExecutionServiceEndpoint { get; set; }

        [DataMember]
        public ConnectionType ConnectionType { get; set; }

        [DataMember]
        public string AssemblyDirectory { get; set; }
    }

    /// <summary>
    /// Per-task status that progress events carry when PublishTaskStatus is on.
    /// </summary>
    [DataContract]
    public class TaskStatus
    {
        [DataMember]
        public Guid TaskId;

       

        [DataMember]
        public TaskProgressEventType EventType;

        
        /// <summary>
        /// Not a data member, so Event, with its context and task objects, is dropped when a
        /// TaskStatus is serialized.
        /// </summary>
        TaskStatusEvent _event;

        public TaskStatusEvent Event { get { return _event; } set { _event = value; } }
    }

    /// <summary>
    /// The Exception field is not a data member, so only message, source and stack trace survive
    /// serialization.
    /// </summary>
    [DataContract]
    public class ErrorInformation
    {
        [DataMember]
        public string Message;

        [DataMember]
        public string Source;

        [DataMember]
        public string StackTrace;

        public Exception Exception;
    }

    [DataContract]
    public class TaskExecutionEvent
    {
        [DataMember]
        public Guid JobId;

        [DataMember]
        public string JobName;

        [DataMember]
        public DateTime Time;

        [DataMember]
        public TaskExecutionEventType EventType;

        [DataMember]
        public TaskExecutionJobState JobState;

        [DataMember]
        public double Progress;

        [DataMember]
        public string Processor;

        [DataMember]
        public string MessageType;

        [DataMember]
        public string Message;

        [DataMember]
        public string Source;

        [DataMember]
        public string StackTrace;

        [DataMember]
        public TaskStatus TaskStatusEvent;

        [DataMember]
        public ErrorInformation ErrorInfo;

        /// <summary>
        /// Live attachment. It is not serialized directly: OnSerializing converts it to
        /// _attachmentElement and _attachmentTypeId, and the Attachment getter rebuilds it on
        /// demand.
        /// </summary>
        object _attachment;

        [DataMember]
        System.Xml.XmlElement _attachmentElement;

        [DataMember]
        string _attachmentTypeId;

        public TaskExecutionEvent()
        {
        }

        /// <summary>
        /// Sets JobState to None, whereas New takes the state explicitly.
        /// </summary>
        public TaskExecutionEvent(Guid jobId, TaskExecutionEventType type, string message)
        {
            JobId = jobId;
            EventType = type;
            Message = message;
            Time = DateTime.Now;
            JobState = TaskExecutionJobState.None;
        }
      
        /// <summary>
        /// Used by the job's state transitions. JobName, Processor and ErrorInfo are left for the
        /// caller to fill.
        /// </summary>
        public static TaskExecutionEvent New(Guid jobId, TaskExecutionEventType type, TaskExecutionJobState state, string message)
        {
            var e = new TaskExecutionEvent
            {
                JobId = jobId,
                EventType = type,
                JobState = state,
                Message = message,
                Time = DateTime.Now
            };

            return e;
        }

        
        /// <summary>
        /// Aborted counts as completed here. Faulted is reported by JobHasFailed instead.
        /// </summary>
        public bool JobHasCompleted
        {
            get { return JobState == TaskExecutionJobState.Completed || JobState == TaskExecutionJobState.Aborted; }
        }

        public bool JobHasFailed
        {
            get { return JobState == TaskExecutionJobState.Faulted; }
        }

        /// <summary>
        /// After deserialization _attachment is null, so the first read rebuilds it from XML. If
        /// the type is not allowed or cannot be found it stays null, and every later read tries
        /// again.
        /// </summary>
        public object Attachment
        {
            get
            {
                if (_attachment == null)
                { 
                    _DeserializeAttachment();
                }
                return _attachment;
            }
            set
            {
                _attachment = value;
            }
        } 

        /// <summary>
        /// Space-separated fields in a fixed order. Null fields appear as empty text.
        /// </summary>
        public override String ToString()
        {
            return String.Format("{0} {1} {2} {3} {4} {5} {6}", Time, EventType,
                                 JobState, Progress, Processor, MessageType, Message);
        }

        #region Custom serialization 

        /// <summary>
        /// Runs before each serialization. The attachment is XML-serialized with its runtime type
        /// and kept as a DOM element plus the type's full name. That name has no assembly part,
        /// which is why _GetAttachmentType also searches the loaded assemblies.
        /// </summary>
        [OnSerializing]
        void OnSerializing(System.Runtime.Serialization.StreamingContext streamingContext)
        {
            if (_attachment != null)
            {
                _attachmentTypeId = _attachment.GetType().FullName;
                //
                System.IO.Stream stream = new System.IO.MemoryStream();
                var ser = new System.Xml.Serialization.XmlSerializer(_attachment.GetType());
                ser.Serialize(stream, _attachment);
                // Rewinds the stream so XmlDocument.Load reads from the start.
                stream.Seek(0, System.IO.SeekOrigin.Begin);
                //
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.Load(stream);
                stream.Close();
                //
                _attachmentElement = doc.DocumentElement;
            }
        }

        /// <summary>
        /// Rebuilds the attachment by writing the stored element to a memory stream and
        /// XML-deserializing it as the named type.
        /// </summary>
        void _DeserializeAttachment()
        {
            if (_attachmentElement != null)
            {
                Type type = _GetAttachmentType();
                // Only primitive, enum, string and persistable attachments are created; others stay null.
                if (type != null && (type.IsPrimitive || type.IsEnum || type == typeof(string)
                                     || typeof(IXmlPersist).IsAssignableFrom(type)))
                {
                    System.IO.Stream stream = new System.IO.MemoryStream();
                    System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(stream);
                    _attachmentElement.WriteTo(writer);
                    writer.Close();
                    // Rewinds the stream after the writer is closed so the deserializer reads the
                    // whole element.
                    stream.Seek(0, System.IO.SeekOrigin.Begin);
                    //
                    var ser = new System.Xml.Serialization.XmlSerializer(type);
                    _attachment = ser.Deserialize(stream);
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// First tries Type.GetType, which for a name without an assembly searches only the calling
        /// assembly and the core library. Then it checks each loaded assembly in order, and the
        /// first match wins. It returns null when the name is empty or found nowhere.
        /// </summary>
        Type _GetAttachmentType()
        {
            Type type = null;
            if (!String.IsNullOrEmpty(_attachmentTypeId))
            {
                type = Type.GetType(_attachmentTypeId);
                if (type == null)
                {
                    var assemblies = AppDomain.CurrentDomain.GetAssemblies();
                    foreach (var assembly in assemblies)
                    {
                        type = assembly.GetType(_attachmentTypeId);
                        if (type != null)
                        {
                            break;
                        }
                    }
                }
            }
            return type;
        }
        #endregion // Custom serialization 
    }
}
