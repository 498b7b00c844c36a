/*
 * Adapter that exposes a job execution context by forwarding every member to an inner TContext.
 * Reads never create the inner context: while Context is null, getters return null or false and
 * CheckIfSuspendOrAbort does nothing. Writes call EnsureInitialized first, so the first assignment
 * builds a default TContext. Job and Connection pass through only when the inner context itself
 * implements IJobExecutionContext.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Weldetec.TaskExecution;

namespace OBBEBEX.One.TaskExecution
{
    public abstract class TaskExecutionContextBase<TContext> : IJobExecutionContext where TContext : class, IExecutionContext, new()
    {
        /// <summary>
        /// The only property not XML-ignored, so XML serialization of the adapter carries just the
        /// inner context.
        /// </summary>
        public TContext Context { get; set; }

        protected TaskExecutionContextBase()
        {
        }

        /// <summary>
        /// Relies on the new() constraint; an existing Context is never replaced.
        /// </summary>
        protected void EnsureInitialized()
        {
            if (Context == null)
                Context = new TContext();
        }

        [XmlIgnore]
        public object this[string varName]
        {
            get
            {
                if (Context == null)
                    return null;

                return Context[varName];
            }
            set
            {
                // Setting a variable on an empty adapter creates the inner context; for example,
                // adapter["x"] = 5 builds a TContext and stores x in it.
                EnsureInitialized();
                Context[varName] = value;
            }
        }

        [XmlIgnore]
        public IList<IContextVariable> Variables
        {
            get
            {
                if (Context == null)
                    return null;

                return Context.Variables;
            }
        }

        public bool HasVariable(string varName)
        {
            if (Context == null)
                return false;

            return Context.HasVariable(varName);
        }

        [XmlIgnore]
        public IExecutionProgressAggregator ProgressAggregator
        {
            get
            {
                if (Context == null)
                    return null;

                return Context.ProgressAggregator;
            }
            set
            {
                EnsureInitialized();
                Context.ProgressAggregator = value;
            }
        }

        [XmlIgnore]
        public object This
        {
            get 
            {
                if (Context == null)
                    return null;

                return Context.This;
            }
        }

        public void SetProgressAndCompute(ITask task, double progress, string msg)
        {
            // Creates the inner context when absent, so progress can be reported before any
            // variable is set.
            EnsureInitialized();
            Context.SetProgressAndCompute(task, progress, msg);
        }

        public void CheckIfSuspendOrAbort()
        {
            if (Context != null)
                Context.CheckIfSuspendOrAbort();
        }

        [XmlIgnore]
        public IExecutionContext OuterContext
        {
            get 
            {
                if (Context == null)
                    return null;

                return Context.OuterContext;
            }
        }

        [XmlIgnore]
        public IExecutionContext RootContext
        {
            get 
            {
                if (Context == null)
                    return null;

                return Context.RootContext;
            }
        }

        [XmlIgnore]
        public bool IsExecuting
        {
            get 
            {
                if (Context == null)
                    return false;

                return Context.IsExecuting;
            }
        }

        /// <summary>
        /// Unlike the other members, this does not check for null: with Context unset it throws
        /// NullReferenceException.
        /// </summary>
        public void Clear()
        {
            Context.Clear();
        }

        [XmlIgnore]
        public TaskExecutionJob Job
        {
            get
            {
                if (Context is IJobExecutionContext)
                    return ((IJobExecutionContext)Context).Job;

                return null;
            }
            set
            {
                // Builds the inner context even when that context cannot take a job; the value is
                // then dropped and the getter keeps returning null.
                EnsureInitialized();
                if (Context is IJobExecutionContext)
                    ((IJobExecutionContext)Context).Job = value;
            }
        }


        [XmlIgnore]
        public ITaskExecutionMonitorAndControl Connection
        {
            get
            {
                if (Context is IJobExecutionContext)
                    return ((IJobExecutionContext)Context).Connection;

                return null;
            }
        }

    }
}
