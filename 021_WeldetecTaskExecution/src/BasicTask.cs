using System;

namespace Weldetec.TaskExecution
{
    /// <summary>
    /// A generic parameterized task.
    /// Constructors support the common cases and property setters cover the remainder.
    /// </summary>
    /// <typeparam name="T">Operand data object type.</typeparam>
    /// <typeparam name="C">Application object type.</typeparam>
    [Serializable()]
    [Obsolete("Use the RunActivity task instead")]
    public class BasicTask<T, C> : Task
        where C : IExecutionContext
    {
        /// <summary>
        /// Specifies delegate without access to context.
        /// </summary>
        public ExecuteInContext<T, C> Executor;

        /// <summary>
        /// Specified delegate with access to context.
        /// </summary>
        public ExecuteInTaskContext<T, C> TaskExecutor;

        /// <summary>
        /// Specifies delegate operating across raw execution apis.
        /// </summary>
        public ExecuteInContext GeneralExecutor;

        /// <summary>
        /// Constructs a task with an activity that wraps an operation to be performed when called by an execution api.
        /// A parameterized task implements the <see cref="IAtomicTaskActivity"/> interface.
        /// </summary>
        public BasicTask()
        { }

        /// <summary>
        /// Constructs a task with an activity that wraps an operation to be performed when called by an execution api.
        /// Class decides if it is atomic or composite.
        /// </summary>
        /// <param name="executor"></param>
        /// <remarks>
        /// Class decides if it is atomic or composite.
        /// </remarks>
        public BasicTask(ExecuteInContext executor)
        {
            GeneralExecutor = executor;
        }

        /// <summary>
        /// A task with an in-line execution delegate.
        /// <example>
        /// BasicTask t = new BasicTask&lt;EventLogEntry>(delegate(IExecutionContext&lt;EventLogEntry&gt; context)
        /// {
        ///     EventLogEntry entry = new EventLogEntry((EventLogEntry)context.Payload);
        ///     context.Bind((object)entry);
        /// });
        /// </example>
        /// </summary>
        public BasicTask(ExecuteInContext<T, C> executor)
        {
            Executor = executor;
        }

        /// <summary>
        /// A task with an in-line execution delegate.
        /// <example>
        /// BasicTask t = new BasicTask&lt;EventLogEntry>(delegate(IExecutionContext&lt;EventLogEntry&gt; context)
        /// {
        ///     EventLogEntry entry = new EventLogEntry((EventLogEntry)context.Payload);
        ///     context.Bind((object)entry);
        /// });
        /// </example>
        /// </summary>
        public BasicTask(ExecuteInTaskContext<T, C> executor)
        {
            TaskExecutor = executor;
        }

        /// <summary>
        /// Constructs a task with an activity that wraps an operation <b>as well as</b> a child task to be called by when called by an execution api.
        /// An implementation of <see cref="ExecuteInContext"/> or <see cref="ExecuteInTaskContext"/> can be called after the child task was called.
        /// Class decides if it is atomic or composite.
        /// </summary>
        /// <remarks>
        /// Class decides if it is atomic or composite.
        /// </remarks>
        public BasicTask(ITaskActivity activity)
        {
            Activity = activity;
        }

        /// <summary>
        /// ExecuteTask action performed for context that cast to C.
        /// </summary>
        protected override void ExecuteTask(IExecutionContext context)
        {
            // A context that is not a C is ignored without any error, unlike BasicTask<C>, which
            // throws.
            if (context is C)
            {
                // An atomic activity takes precedence over both delegates. When it is present, the
                // delegates are never called.
                IAtomicTaskActivity activity = Activity as IAtomicTaskActivity;
                if (activity != null)
                {
                    // When CanExecute is false, the task completes without doing anything.
                    if (activity.CanExecute(context))
                        activity.Execute(this, context);
                }
                else
                {
                    // Executor wins over TaskExecutor when both are set. When neither is set,
                    // nothing runs.
                    if (Executor != null)
                    {
                        Executor((C)context);
                    }
                    else if (TaskExecutor != null)
                    {
                        TaskExecutor(this, (C)context);
                    }
                }
            }
        }
    }

    /// <summary>
    /// A generic parameterized task. Differs from <see cref="BasicTask{T,C}">BasicTask&lt;T,C&gt;</see> in how the type parameter to IExecutionContext is handled.
    /// Constructors support the common cases and property setters cover the remainder.
    /// </summary>
    /// <typeparam name="C">Application object type.</typeparam>
    [Obsolete("Use the RunActivity task instead")]
    public class BasicTask<C> : Task
        where C : IExecutionContext
    {
        /// <summary>
        /// Constructs a task with an activity that wraps an operation to be performed when called by an execution api.
        /// A parameterized task implements the <see cref="IAtomicTaskActivity"/> interface.
        /// </summary>
        public BasicTask()
        { }

        /// <summary>
        /// Constructs a task with an activity that wraps an operation <b>as well as</b> a child task to be called by when called by an execution api.
        /// An implementation of <see cref="ExecuteInContext"/> or <see cref="ExecuteInTaskContext"/> can be called after the child task was called.
        /// Class decides if it is atomic or composite.
        /// </summary>
        public BasicTask(ITaskActivity activity)
        {
            Activity = activity;
        }

        /// <summary>
        /// ExecuteTask action performed for context that cast to C.
        /// </summary>
        protected override void ExecuteTask(IExecutionContext context)
        {
            if (context is C)
            {
                IAtomicTaskActivity activity = Activity as IAtomicTaskActivity;
                // Only an IAtomicTaskActivity can run here; any other activity, or none, is
                // rejected.
                if (activity != null)
                {
                    if (activity.CanExecute(context))
                        activity.Execute(this, context);
                }
                else
                {
                    string msg = "Basic task not initialized. Missing activity";
                    Log.Error(msg, this, LogEventTypes.TaskEvent);
                    throw new InvalidOperationException(msg);
                }
            }
            else
            {
                // A context that is not a C is logged and rejected, not ignored.
                Log.Error("Illegal context argument", this, LogEventTypes.TaskEvent);
                throw new ArgumentException("Illegal context argument");
            }
        }
    }

    /// <summary>
    /// A generic task operating on <see cref="IExecutionContext"/> with an optional execution condition.
    /// Constructors support the common cases and property setters cover the remainder.
    /// </summary>
    [Obsolete("Use the RunActivity task instead")]
    public class BasicTask : Task 
    {
        private IExecutionCondition _condition;

        /// <summary>
        /// Specified <see cref="IExecutionCondition"/> to evaluate before executing any activity bound to this task. Provides a way of fulfilling a "conditional-or-iterative" test-first programming element prior to executing a commandsequence that implements state change.
        /// </summary>
        public IExecutionCondition If
        {
            get { return _condition; }
            set { _condition = value; }
        }
        
        /// <summary>
        /// Specifies delegate without access to context.
        /// </summary>
        public ExecuteInContext<object, IExecutionContext> Executor;

        /// <summary>
        /// Specified delegate with access to context.
        /// </summary>
        public ExecuteInTaskContext<object, IExecutionContext> TaskExecutor;

        /// <summary>
        /// Constructs a task with an activity that wraps an operation to be performed when called by an execution api.
        /// A parameterized task implements the <see cref="IAtomicTaskActivity"/> interface.
        /// </summary>
        public BasicTask()
        { }

        /// <summary>
        /// Constructs a task with an activity that wraps an operation <b>as well as</b> a child task to be called by when called by an execution api.
        /// An implementation of <see cref="ExecuteInContext"/> or <see cref="ExecuteInTaskContext"/> can be called after the child task was called.
        /// Class decides if it is atomic or composite.
        /// </summary>
        /// <remarks>
        /// Class <b>always</b> requires that the avergument <paramref name="activity"/> wraps a child task.
        /// </remarks>
        public BasicTask(ITaskActivity activity)
        {
            Activity = activity;
        }

        /// <summary>
        /// A task with an in-line execution delegate.
        /// <example>
        /// BasicTask t = new BasicTask&lt;EventLogEntry>(delegate(IExecutionContext&lt;EventLogEntry&gt; context)
        /// {
        ///     EventLogEntry entry = new EventLogEntry((EventLogEntry)context.Payload);
        ///     context.Bind((object)entry);
        /// });
        /// </example>
        /// </summary>
        public BasicTask(ExecuteInContext<object, IExecutionContext> executor)
        {
            Executor = executor;
        }

        /// <summary>
        /// A task with an in-line execution delegate.
        /// <example>
        /// BasicTask t = new BasicTask&lt;EventLogEntry>(delegate(IExecutionContext&lt;EventLogEntry&gt; context)
        /// {
        ///     EventLogEntry entry = new EventLogEntry((EventLogEntry)context.Payload);
        ///     context.Bind((object)entry);
        /// });
        /// </example>
        /// </summary>
        public BasicTask(ExecuteInTaskContext<object, IExecutionContext> executor)
        {
            TaskExecutor = executor;
        }

        /// <summary>
        /// ExecuteTask action performed for context that cast to C.
        /// </summary>
        protected override void ExecuteTask(IExecutionContext context)
        {
            // The condition and the work both see the task's own execution context, not the
            // caller's.
            IExecutionContext localContext = GetTaskExecutionContext(this, context);

            // was a conditional specific? was the condition true? 
            if (_condition != null && !_condition.IsTrue(localContext))
            {
                  // A false condition returns before the suspend/abort check and before any
                  // activity or delegate runs.
                  return;
            }
            //
            // we have no control of what the referenced delegate does with an abort exception, therefore we can only test before and after,
            // as in the following call.
            //
            this.CheckIfSuspendOrAbort(localContext);

            // As in the generic variants, an atomic activity takes precedence over both delegates.
            IAtomicTaskActivity activity = Activity as IAtomicTaskActivity;
            if (activity != null)
            {
                if (activity.CanExecute(localContext))
                    activity.Execute(this, localContext);
}
            else
            {
                if (Executor != null)
                {
                    Executor(localContext);
                }
                else if (TaskExecutor != null)
                {
                    TaskExecutor(this, localContext);
                }
                else
                {
                    // Reached when there is no atomic activity and neither delegate is set.
                    string msg = String.Format("Illegal context argument when executing BasicTask {0}", Name);
                    Log.Error(msg, this, LogEventTypes.TaskEvent);
                    throw new ArgumentException(msg);
                }
            }
        }
    }
}
