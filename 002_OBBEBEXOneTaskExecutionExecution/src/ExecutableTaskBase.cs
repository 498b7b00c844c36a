/*
 * Supplies the shared run cycle, progress notification and tree walks for executable tasks.
 * Execute checks that the scope belongs to this task and holds the same context, then checks out
 * licenses. It moves the scope through started and in-progress to completed or faulted, calling
 * PreExecute, the subclass's ExecuteTask and PostExecute in that order while Scope.Current points
 * at the task's scope. Progress events go to plain callbacks, context-keyed callbacks and
 * TaskStatusChanged unless the current scope suppresses them. Inspect, FindFirst and FindAll walk
 * the sub tasks of composite tasks depth first.
 */
namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Xml.Serialization;

    using Weldetec.TaskExecution;

    using ITaskContextCoordination = Weldetec.TaskExecution.ITaskContextCoordination;
    using Log = Weldetec.TaskExecution.Log;
    using Task = System.Threading.Tasks.Task;

    public abstract class ExecutableTaskBase : IExecutableTask, IExecutableTaskHierarchy, IExecutableTaskEventNotification,
                                               IExecutableTaskMonitorAndControl, IGloballyIdentifiable,
                                               IInspectable<IExecutableTask>,
                                               ISearchable<IExecutableTask>,
                                               ITaskCapabilitiesRequirementsMatching
    {
        private List<IExecutableTask> _dependsOn;
        
        private List<string> _breakPoints;

        /// <summary>
        /// Callbacks for every context. A callback is wrapped at registration when a
        /// synchronization context was current then.
        /// </summary>
        private List<TaskProgressNotification>                               _callbacks;

        /// <summary>
        /// Callbacks registered for one context object, keyed by that object. The table is created
        /// by the first context registration.
        /// </summary>
        private Dictionary<object, List<TaskProgressNotification>> _contextCallbackTable;

        static readonly string[] defaultBreakpoints = { "B", "E" };

        /// <summary>
        /// Each instance gets a new Oid, its own copy of the default breakpoint list, a capability
        /// requirement naming the assembly that defines its concrete type, and an estimated
        /// duration of 1.
        /// </summary>
        protected ExecutableTaskBase()
        {
            Oid  = Guid.NewGuid();
            _dependsOn = new List<IExecutableTask>();
            _breakPoints = new List<string>(defaultBreakpoints);
            RequiredCapability = new NamedCapabilityRequirement {RequiredCapabilityName = GetType().GetTypeInfo().Assembly.GetName().Name};
            EstimatedDuration = 1;
        }

        protected ExecutableTaskBase(string name) : this()
        {
            Name = name;     
        }

        /// <summary>
        /// Static, so every task shares one license service. TaskLicenseChecker reads it through
        /// GetLicenseService.
        /// </summary>
        public static ITaskLicenseService TaskLicenseService { get; set; }

        public double EstimatedDuration { get; set; }

        public virtual double GetEstimatedDuration()
        {
            return EstimatedDuration;
        }

        public Guid Oid { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Follows ParentExecutableTask upward while each parent is an ExecutableTaskBase. Example:
        /// C under B under A returns A, while a task whose parent is some other IExecutableTask
        /// returns itself.
        /// </summary>
        [XmlIgnore]
        public IExecutableTask RootExecutableTask
        {
            get
            {
                IExecutableTask result = this;
                if (ParentExecutableTask != null && ParentExecutableTask is ExecutableTaskBase)
                    result = ((ExecutableTaskBase)ParentExecutableTask).RootExecutableTask;
                return result;
            }
        }

        [XmlIgnore]
        public IExecutableTask ParentExecutableTask { get; internal set; }

        [XmlIgnore]
        public ITaskProcessingCapabilityRequirement RequiredCapability { get; set; }

        /// <summary>
        /// True only when some capability satisfies this task's requirement and every matchable sub
        /// task also matches; a null requirement counts as satisfied. Every sub task is still
        /// evaluated after a miss. An empty capability list fails any task that has a requirement.
        /// </summary>
        public virtual bool MatchCapabilitiesWithRequirements(IEnumerable<ITaskProcessingCapability> capabilities)
        {
            var match = true;
            if (RequiredCapability != null)
                match &= capabilities.Any(c => RequiredCapability.Matches(c));

            if (this is ICompositeExecutableTask)
                foreach (var subTask in (this as ICompositeExecutableTask).SubTasks)
                {
                    if (subTask is ITaskCapabilitiesRequirementsMatching)
                    {
                        var matchSubTask = subTask as ITaskCapabilitiesRequirementsMatching;
                        match &= matchSubTask.MatchCapabilitiesWithRequirements(capabilities);
                    }
                }

            return match;
        }

        /// <summary>
        /// Callbacks get 1 as progress for TaskStarted and TaskCompleted and the posted value
        /// otherwise, while TaskStatusChanged always gets the posted value. Example: TaskStarted
        /// posted with 0.3 gives callbacks 1 and the event 0.3.
        /// </summary>
        public void PostEvent(object context, TaskProgressEventType eventType, double progress, string message, object attachment)
        {
            var progressfraction = eventType == TaskProgressEventType.TaskStarted || eventType == TaskProgressEventType.TaskCompleted ? 1:progress;

            if (_callbacks != null)
            {
                foreach (var callback in _callbacks)
                {
                    // Checked before each callback. Once events are suppressed, the method returns
                    // at once and skips the remaining callbacks, the context-keyed callbacks and
                    // TaskStatusChanged.
                    if (EventsAreSuppressed())
                        return;
                    callback(this, context, eventType, progressfraction, message, attachment);
                }
            }

            // Only callbacks registered under an equal context key are called.
            if (_contextCallbackTable != null && _contextCallbackTable.ContainsKey(context))
            {
                foreach (var callback in _contextCallbackTable[context])
                {
                    if (EventsAreSuppressed())
                        return;
                    callback(this, context, eventType, progressfraction, message, attachment);
                }
            }

            TaskStatusChanged?.Invoke(new TaskStatusEvent
            {
                Context = context,
                Task = this,
                EventType = eventType,
                Progress = progress,
                Message = message,
                Attachment = attachment
            });
        }

        /// <summary>
        /// Adds a dependency once; a task that is already listed is ignored.
        /// </summary>
        public void DependsOn(IExecutableTask task)
        {
            if(!_dependsOn.Contains(task))
                _dependsOn.Add(task);
        }

        public void NotifyProgress(TaskProgressNotification callback)
        {
            NotifyProgress(callback, true);
        }

        /// <summary>
        /// Captures SynchronizationContext.Current at registration. With none, the callback runs on
        /// whichever thread posts the event. With one, the callback is marshalled there: through
        /// Send when synchronous is true, which blocks the posting thread until the callback
        /// returns, or through Post when false, which queues it and returns at once. The
        /// single-argument overload uses Send.
        /// </summary>
        public void NotifyProgress(TaskProgressNotification callback, bool synchronous)
        {
            if (_callbacks == null)
            {
                _callbacks = new List<TaskProgressNotification>();
            }

            var syncContext = SynchronizationContext.Current;

            if (syncContext == null)
            {
                _callbacks.Add(callback);
                return;
            }

            TaskProgressNotification syncCallback;

            if (synchronous)
            {
                syncCallback =
                    (task, context, eventType, progress, message, attachment) => syncContext.Send(
                        m => callback(task, context, eventType, progress, message, attachment), null);
            }
            else
            {
                syncCallback =
                    (task, context, eventType, progress, message, attachment) => syncContext.Post(
                        m => callback(task, context, eventType, progress, message, attachment), null);
            }

            _callbacks.Add(syncCallback);
        }

        public void NotifyProgress(TaskProgressNotification callback, object context)
        {
            NotifyProgress(callback, context, true);
        }

        /// <summary>
        /// Same marshalling as the overload above, but the callback goes into the list for this
        /// context, which PostEvent uses only for events posted with an equal context.
        /// </summary>
        public void NotifyProgress(TaskProgressNotification callback, object context, bool synchronous)
        {
            // The first call seeds the table with its context, so the ContainsKey check below
            // finds that entry and adds nothing more.
            if (_contextCallbackTable == null)
            {
                _contextCallbackTable = new Dictionary<object, List<TaskProgressNotification>>();
                _contextCallbackTable.Add(context, new List<TaskProgressNotification>());
            }

            var syncContext = SynchronizationContext.Current;

            if (!_contextCallbackTable.ContainsKey(context))
            {
                _contextCallbackTable.Add(context, new List<TaskProgressNotification>());
            }
            
            if (syncContext == null)
            {
                _contextCallbackTable[context].Add(callback);
                return;
            }

            TaskProgressNotification syncCallback;

            if (synchronous)
            {
                syncCallback =
                    (task, c, eventType, progress, message, attachment) => syncContext.Send(
                        m => callback(task, c, eventType, progress, message, attachment), null);
            }
            else
            {
                syncCallback =
                    (task, c, eventType, progress, message, attachment) => syncContext.Post(
                        m => callback(task, c, eventType, progress, message, attachment), null);
            }

            _contextCallbackTable[context].Add(syncCallback);
        }

        public event Action<TaskStatusEvent> TaskStatusChanged;

        /// <summary>
        /// Subclass work. It runs between PreExecute and PostExecute, with Scope.Current set to the
        /// task's scope.
        /// </summary>
        protected abstract void ExecuteTask(IScope scope, object context);

        /// <summary>
        /// By default both hooks only honour abort and suspend requests. An override that skips the
        /// base call loses that check at that point.
        /// </summary>
        protected virtual void PreExecute(IScope scope, object context)
        {
            CheckIfSuspendOrAbort(scope);
        }

        protected virtual void PostExecute(IScope scope, object context)
        {
            CheckIfSuspendOrAbort(scope);
        }


        
        /// <summary>
        /// A coordination-aware scope is checked for abort first and then waits while suspended.
        /// Any other non-null scope uses its own check, and a null scope does nothing.
        /// </summary>
        public void CheckIfSuspendOrAbort(IScope context)
        {
            var jobCoordination = context as ITaskContextCoordination;
            if (jobCoordination != null)
            {
                jobCoordination.ExitIfJobIsAborted();
                jobCoordination.WaitIfJobIsSuspended();
            }
            else
            {
                if (context != null) context.CheckIfSuspendOrAbort();
            }
        }

        [XmlIgnore]
        public IList<string> BreakPoints => _breakPoints;

        /// <summary>
        /// An IScope argument runs with its own Context, which must be non-null. Any other object
        /// is wrapped in a new Scope bound to this task.
        /// </summary>
        public void Execute(object context)
        {
            if (context is IScope)
            {
                var s = context as IScope;
                if (s.Context != null)
                    Execute(s, s.Context);
                else
                {
                    Log.Error("Invalid scope: No data supplied", this, LogEventTypes.ArgumentException);
                    throw new ArgumentException("Invalid scope: No data supplied");
                }
            }
            else
            {
                var scope = new Scope(this, context);
                Execute(scope, context);
            }
        }

        /// <summary>
        /// The scope must be unbound or bound to this same task, and its Context must equal the
        /// given context. Otherwise the call throws before any license is checked out or any state
        /// changes.
        /// </summary>
        public void Execute(IScope scope, object context)
        {
            if (scope.Task == null)
            {
                scope.Task = this;
            }
            else
            {
                if (!ReferenceEquals(scope.Task, this))
                {
                    Log.Error("Invalid scope: Cannot execute task in the scope of another task", this,
                        LogEventTypes.ArgumentException);
                    throw new InvalidOperationException(
                        "Invalid scope: Cannot execute task in the scope of another task");
                }
            }
            if (!scope.Context.Equals(context))
            {
                Log.Error("Task context differs from the scope context", this, LogEventTypes.ArgumentException);
                throw new ArgumentException("Task context differs from the scope context");
            }
            // Construction throws here if licenses are required but no service is set. Once built,
            // the using block returns flagged licenses however the run ends, including when the
            // task faults.
            using (var taskLicenseChecker = new Core.TaskLicenseChecker(this))
            {
                taskLicenseChecker.CheckOutLicenses();
                // TaskStarted is recorded with Update and PreExecute runs before the state moves
                // to TaskProgress for the body.
                scope.State = TaskProgressEventType.TaskStarted;
                
                scope.Update();
                PreExecute(scope, context);
                

                scope.State = TaskProgressEventType.TaskProgress;

                // Go into a clean data frame so all new references are from the data frame of the task dispatch otherwise the data reference 
                // is added to the scope this is called with.
                IScope oldScope = Scope.Current;
                Scope.Current = scope;

                try
                {
                    ExecuteTask(scope, context);
                }
                catch (ExecutableTaskAbortException)
                {
                    // An abort passes straight through without marking the scope faulted.
                    throw;
                }
                catch (AggregateException aggregateException)
                {
                    //if any subtask was aborted, rethrow abort exception
                    if(aggregateException.InnerExceptions.Any(ix => ix.GetType() == typeof(ExecutableTaskAbortException)))
                        scope.ExitIfJobIsAborted();
                    // Any other aggregate of sub task failures, such as one from
                    // ExecutableTaskContainer, is recorded as a fault and wrapped once in a
                    // TaskException.
                    scope.State = TaskProgressEventType.TaskFaulted;
                    scope.Update();
                    throw new TaskException(this, scope,"Task faulted during execution", aggregateException);
                }
                catch (TaskException)
                {
                    // A TaskException from a nested task is rethrown as it is, so a deep fault is
                    // not wrapped again at each level, though each level's scope is still marked
                    // faulted.
                    scope.State = TaskProgressEventType.TaskFaulted;
                    scope.Update();
                    throw;
                }
                catch (Exception e)
                {
                    scope.State = TaskProgressEventType.TaskFaulted;
                    scope.Update();
                    throw new TaskException(this, scope, "Task faulted during execution", e);
                }
                finally
                {
                    // Restore execution context
                    Scope.Current = oldScope;
                }

                // Runs only after a successful body, and only after Scope.Current has been
                // restored.
                PostExecute(scope, context);
                
                // Progress is forced to 1 before the completed state is recorded.
                scope.Progress = 1;
                scope.State = TaskProgressEventType.TaskCompleted;
                
                scope.Update();
            }
        }

        /// <summary>
        /// Pre-order walk that stops at the first task the predicate rejects. Sub tasks that aren't
        /// inspectable are passed over.
        /// </summary>
        public virtual bool Inspect(Predicate<IExecutableTask> inspector)
        {
            var result = true;
            if (!inspector(this))
                return false;
            
            if (this is ICompositeExecutableTask)
            {
                foreach (var sta in (this as ICompositeExecutableTask).SubTasks)
                {
                    if (sta is IInspectable<IExecutableTask>)
                        result = (sta as IInspectable<IExecutableTask>).Inspect(inspector);
                    if (!result)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Pre-order search that returns the first match, checking this task before its sub tasks
        /// and each sub tree before the next sibling.
        /// </summary>
        public IExecutableTask FindFirst(Predicate<IExecutableTask> condition)
        {
            IExecutableTask result = null;
            if (condition(this))
                return this;
            
            if (this is ICompositeExecutableTask)
            {
                foreach (var sta in (this as ICompositeExecutableTask).SubTasks)
                {
                    if (sta is ISearchable<IExecutableTask>)
                        result = (sta as ISearchable<IExecutableTask>).FindFirst(condition);
                    if (result != null)
                        return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Collects every match in pre-order. Example: root R with sub tasks A, which contains A1,
        /// and B, all matching, yields R, A, A1, B.
        /// </summary>
        public IEnumerable<IExecutableTask> FindAll(Predicate<IExecutableTask> condition)
        {
            List<IExecutableTask> foundTasks = new List<IExecutableTask>();
            if (condition(this))
                foundTasks.Add(this);
            FindSubTasks(foundTasks, condition);

            return foundTasks;
        }

        void FindSubTasks(List<IExecutableTask> foundTasks, Predicate<IExecutableTask> condition)
        {
            if (this is ICompositeExecutableTask)
            {
                foreach (var sta in (this as ICompositeExecutableTask).SubTasks)
                {
                    IEnumerable<IExecutableTask> result = null;
                    // ExecutableTaskBase sub tasks are recursed into directly. Other searchable
                    // sub tasks run their own FindAll, and its results are appended.
                    if (sta is ExecutableTaskBase)
                    {
                        if (condition(sta))
                            foundTasks.Add(sta);
                        (sta as ExecutableTaskBase).FindSubTasks(foundTasks, condition);
                    }
                    else if (sta is ISearchable<IExecutableTask>)
                        result = (sta as ISearchable<IExecutableTask>).FindAll(condition);
                    if (result != null)
                        foundTasks.AddRange(result);
                }
            }
        }

        /// <summary>
        /// No current scope means no suppression. Otherwise the global switch, the current scope or
        /// its root scope can each suppress events.
        /// </summary>
        protected bool EventsAreSuppressed()
        {
            var scope = Scope.Current;
            if (scope == null)
                return false;
            return Scope.SuppressAllEvents || scope.SuppressEvents || scope.RootScope.SuppressEvents;
        }
        
        internal ITaskLicenseService GetLicenseService()
        {
            return TaskLicenseService;
        }

        /// <summary>
        /// Wraps Execute in a Task started on the current task scheduler. Failures surface through
        /// the returned Task, not on the calling thread.
        /// </summary>
        public Task ExecuteAsync(IScope scope, object context)
        {
            var t = new Task(() => this.Execute(scope, context));
            t.Start();
            return t;
        }

        public Task ExecuteAsync(object context)
        {
            var t = new Task(() => this.Execute(context));
            t.Start();
            return t;
        }

        /// <summary>
        /// Marked obsolete as an error, so any call fails to compile.
        /// </summary>
        [Obsolete("Use ExecuteAsync instead", true)]
        public Task Start(object context)
        {
            var t = new Task(() => this.Execute(context));
            t.Start();
            return t;
        }
    }
}
