/*
 * Represents one task-and-context pair in a tree of execution scopes, each child created by
 * NestScope and linked both to its parent and to the shared root. The root holds the control
 * state: abort and suspend checks from any scope are delegated to it, its EventBehaviour governs
 * the whole tree, and its SuppressEvents flag silences every scope. Update recomputes progress
 * from the root down as a duration-weighted average of child progress. It then posts events either
 * along the chain from the calling scope to the root, or to the root alone.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;

namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    public class Scope : IScope, ITaskController, IControlEventCoordination
    {
        private double progress;
        private ManualResetEvent suspension;
        private List<IScope> nestedScopes;
        private EventTriggerBehaviour _eventTriggerBehaviour;
        /// <summary>
        /// Set by NestScope when a child would repeat this scope's own task and context; also
        /// settable through SuppressEvents.
        /// </summary>
        private bool suppressEvents = false;

        public static bool SuppressAllEvents { get; set; }

        /// <summary>
        /// Thread-static, so each thread sees only the scope assigned on it, and a new thread
        /// starts with null.
        /// </summary>
        [ThreadStatic]
        private static IScope currentScope;
        public static IScope Current
        {
            get { return currentScope; }
            internal set { currentScope = value; }
        }
        #region Constructors
        static Scope()
        {
            SuppressAllEvents = false;
        }

        public Scope() : this(null, null, null)
        {
        }
        public Scope(object context) : this(null, context, null)
        {
        }
        public Scope(IExecutableTask task, object context) : this(task, context, null)
        {
        }
        /// <summary>
        /// Copies task, context and parent, then takes the source's root instead of the one derived
        /// from the parent.
        /// </summary>
        internal Scope(IScope scope) : this(scope.Task, scope.Context, scope.ParentScope)
        {
            this.RootScope = scope.RootScope;
        }
        private Scope(IExecutableTask task, object context, IScope parentScope)
        {
            this.suppressEvents = false;
            this.IsAborted = IsSuspended = false;
            this.nestedScopes = new List<IScope>();
            this.Task = task;
            this.Context = context;
            this.ParentScope = parentScope;

            // A scope without a parent is its own root; otherwise the parent's root is inherited,
            // so every scope in a tree shares one root.
            this.RootScope = this.ParentScope != null ? this.ParentScope.RootScope : this;
        }
        #endregion

        #region IScoped Members
        /// <remarks>An event behaviour is handled at the root level. if ParentScope == null then _eventTriggerBehaviour is returned
        /// else the root scope's behaviour is used. This makes the behaviour "root dominate" to the lower level scopes.</remarks>
        public EventTriggerBehaviour EventBehaviour
        {
            get { return ParentScope != null ? RootScope.EventBehaviour : _eventTriggerBehaviour; }
            set { _eventTriggerBehaviour = value; }
        }
        public bool SuppressEvents
        {
            get { return this.suppressEvents; }
            set
            {
                this.suppressEvents = value;
            }
        }

        public bool IsRoot
        {
            get { return ParentScope == null; }
        }
        public IExecutableTask Task { get; set; }
        public object Context { get; set; }
        public IScope ParentScope { get; private set; }
        public IScope RootScope { get; protected set; }
        public string Status { get; set; }
        public object CurrentState { get; set; }
        public double Progress
        {
            get { return progress; }
            // Setting progress also switches State to TaskProgress, so a later Update posts a
            // progress event; AggregateProgress does this to every scope that has children.
            set
            {
                progress = value;
                this.State = TaskProgressEventType.TaskProgress;
            }
        }

        public System.Collections.Generic.IEnumerable<IScope> NestedScopes
        {
            get { return nestedScopes; }
        }

        /// <summary>
        /// Lazily yields this scope first, then each ancestor in turn, ending with the scope whose
        /// ParentScope is null.
        /// </summary>
        public System.Collections.Generic.IEnumerable<IScope> ScopeChain { 
            get 
            {
                var nextScope = this as IScope;
                yield return nextScope;
                while (nextScope.ParentScope != null)
                {
                    var parentScope = nextScope.ParentScope;
                    nextScope = nextScope.ParentScope;
                    yield return parentScope;
                }
            }
        }

        public IScope NestScope(IExecutableTask task, object context)
        {
            // if task and context are equivalent, then DO NOT ALLOW events to propagate!
            if (task.Equals(Task) && context.Equals(Context))
            {
                suppressEvents = true;
            }

            // A new instance is created even when an equal scope is already listed; the list then
            // keeps the earlier instance, and the caller receives the new one.
            var nestedScope = new Scope(task, context, this) { RootScope = this.RootScope };

            // Locked because parallel children nest scopes on the same parent concurrently.
            lock (nestedScopes)
            {
                if (!nestedScopes.Contains(nestedScope))
                {
                    nestedScopes.Add(nestedScope);
                }
            }
            return nestedScope;
        }

        /// <summary>
        /// Removal goes by Equals, so it may remove a different instance that has the same task and
        /// context.
        /// </summary>
        public void UnwindScope(IScope nestedScope)
        {
            lock (nestedScopes)
            {
                if (nestedScopes.Contains(nestedScope))
                {
                    nestedScopes.Remove(nestedScope);
                }
            }

            // If the nested scope is still a - nested - scope, then remove the parent - this is the scope to be unwound
            // Note that there are situations where a scope may be unwind in the earlier phases. This is because the parent 
            // may have multiple scopes nested depending on context
            if (nestedScope.ParentScope.Equals(this) && nestedScope is Scope)
            {
                (nestedScope as Scope).ParentScope = null; // if this is a child tree, then parent should be removed!
            }
        }

        public void AggregateProgress()
        {
            // A scope without children keeps whatever progress its task last set.
            if (nestedScopes.Count == 0)
            {
                return;
            }

            double estimatedTime = 0;
            double robabilityBasedTotalTime = 0;
            IScope[] scopes;

            // The children are copied under the lock and the recursion runs outside it, so nesting
            // on other threads is not blocked during the walk.
            lock (nestedScopes)
            {
                scopes = nestedScopes.ToArray();
            }

            foreach (var scope in scopes)
            {
                scope.AggregateProgress();

                // Children that are not ExecutableTaskBase weigh 1. For example, a child
                // estimating 2 at progress 0.5 and a plain child at 1.0 give (2*0.5 + 1*1.0) / 3,
                // about 0.67.
                double estTime = 1;
                if (scope.Task is ExecutableTaskBase)
                {
                    estTime = (scope.Task as ExecutableTaskBase).GetEstimatedDuration();
                }

                estimatedTime += estTime;
                robabilityBasedTotalTime += (scope.Progress * estTime);

            }

            // When the estimates total 0, the weighted sum is used as it is instead of being
            // divided by zero.
            if (estimatedTime > 0)
            {
                robabilityBasedTotalTime /= estimatedTime;
            }
            Progress = robabilityBasedTotalTime;
        }

        public TaskProgressEventType State { get; set; }

        public void Update()
        {
            Update(this.State);
        }

        /// <summary>
        /// Events reach only tasks that implement IExecutableTaskEventNotification, and this
        /// scope's own Status, when not null, wins over the status argument.
        /// </summary>
        public void PostEvent(TaskProgressEventType eventType, object attachment, string status = null)
        {
            if (EventsAreSuppressed())
                return;

            var task = Task;
            
            if (task is IExecutableTaskEventNotification)
            {
                (task as IExecutableTaskEventNotification).PostEvent(Context, eventType, Progress, Status??status, attachment);
            }
        }

        public void PostEvent(TaskProgressEventType eventType,  string status = null)
        {
            this.PostEvent(eventType, null, status);
        }

        protected bool EventsAreSuppressed()
        {
            // True when the global switch, this scope's flag or the root's flag is set, so a root
            // flag silences the whole tree.
            return SuppressAllEvents || suppressEvents || RootScope.SuppressEvents;
        }

        protected void Update(TaskProgressEventType eventType) // update upstream
        {
            // Progress for the whole tree is recomputed before anything is posted, so posted
            // values are current.
            RootScope.AggregateProgress();

            // if root visibility LOW then only set value on decendents
            if (EventBehaviour == EventTriggerBehaviour.TriggerAll)
            {
                // update all scopes from this to the root
                foreach (var scope in ScopeChain)
                {
                    if (scope == this) // only post the task event on the current scope. all others types are progress
                    {
                        scope.PostEvent(eventType, this.CurrentState, Status);
                    }
                    else
                    {
                        scope.PostEvent(TaskProgressEventType.TaskProgress, this.CurrentState, Status);
                    }

                    // Checked after the first iteration, which is this scope, so an abort is
                    // posted only here and the ancestors get no event.
                    if (eventType == TaskProgressEventType.TaskAborted)
                    {
                        return;
                    }
                }
            }
            else
            {
                // In root-only mode, a completion is preceded by a progress event on the root, so
                // the final aggregated progress is posted before the completion itself.
                if(eventType == TaskProgressEventType.TaskCompleted){
                    RootScope.PostEvent(TaskProgressEventType.TaskProgress, this.CurrentState, Status);                    
                }
                RootScope.PostEvent(eventType, Status);
            }
        }

        [XmlIgnore]
        public bool IsAborted { get; private set; }

        [XmlIgnore]
        public bool IsSuspended { get; private set; }


        /// <summary>
        /// The event is created on the first suspend and reset on later ones; waits consult only
        /// the root's event, so suspending a non-root scope blocks no thread.
        /// </summary>
        public void Suspend()
        {
            if (suspension == null)
                suspension = new ManualResetEvent(false);
            else
                suspension.Reset();

            this.IsSuspended = true;
        }

        public void Resume()
        {
            // Setting the manual-reset event leaves it signalled, so current and later waits
            // return until the next Suspend.
            this.IsSuspended = false;
            // this will release threads waiting for suspend event to clear
            if (suspension != null)
            {
                suspension.Set();
            }
        }

        public void Abort()
        {
            // ExitIfJobIsAborted reads only the root's IsAborted, so Abort must be called on the
            // root to stop workers; it also clears IsSuspended through Resume.
            IsAborted = true;

            // with caution, reset the suspension event to release waiting threads!
            Resume();

        }


        public void CheckIfSuspendOrAbort()
        {
            // The abort check comes first, so an aborted job throws instead of blocking; a thread
            // released from the wait by Abort sees the abort at its next check.
            this.ExitIfJobIsAborted();
            this.WaitIfJobIsSuspended();
        }

        public void ExitIfJobIsAborted()
        {
            if (this != this.RootScope)
            {
                this.RootScope.ExitIfJobIsAborted();
            }
            else if (IsAborted)
            {
                throw new ExecutableTaskAbortException("Task execution was aborted");
            }
        }

        public void WaitIfJobIsSuspended()
        {
            // Returns at once when the root was never suspended, because no event exists yet.
            if (this != this.RootScope)
            {
                this.RootScope.WaitIfJobIsSuspended();
            }
            else if (suspension != null)
            {
                suspension.WaitOne();
            }


        }
        #endregion
        /// <summary>
        /// Value equality over Task and Context, used by Contains and Remove on the nested-scope
        /// list; GetHashCode combines the same two values with XOR.
        /// </summary>
        public override bool Equals(object obj)
        {
            var scope = (obj as Scope);
            if (scope == null)
            {
                return false;
            }
            return scope.Task.Equals(this.Task) && scope.Context.Equals(this.Context);
        }

        public override int GetHashCode()
        {
            return Task.GetHashCode() ^ Context.GetHashCode();
        }

    }
}
