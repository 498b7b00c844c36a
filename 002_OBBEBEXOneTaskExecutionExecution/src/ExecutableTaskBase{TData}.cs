/*
 * Adds a typed data parameter to the base task. The object-typed ExecuteTask is sealed here and
 * forwards to the typed ExecuteTask after a type check. The typed Execute overload repeats the
 * base run cycle for TData contexts.
 */
namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    using System;
    using System.Threading.Tasks;

    using Weldetec.TaskExecution;
    using Log = Weldetec.TaskExecution.Log;
    using Task = System.Threading.Tasks.Task;


    public abstract class ExecutableTaskBase<TData> : ExecutableTaskBase, IExecutableTask<TData>
    {
        protected abstract void ExecuteTask(IScope scope, TData data);

        /// <summary>
        /// Creates a scope not yet bound to any task; Execute then binds it to this task.
        /// </summary>
        public void Execute(TData data)
        {
            var s = new Scope(data);
            Execute(s, data);
        }

        /// <summary>
        /// Reached through the base Execute with an object context. A context that isn't a TData
        /// throws; for example, TData string with context 5 names System.Int32 in the message.
        /// </summary>
        protected sealed override void ExecuteTask(IScope scope, object context)
        {
            if (context is TData)
                ExecuteTask(scope, (TData) context);
            else
            {
                string msg = "Invalid context type " + context.GetType().FullName + " used with task type " + GetType().FullName + ". Expected context type is " + typeof(TData).FullName;
                Log.Error(msg, this, LogEventTypes.ArgumentException);
                throw new ArgumentException(msg);
            }
        }

        /// <summary>
        /// Overload resolution chooses this over the base method when the context is statically a
        /// TData. It makes the same checks and follows the same state sequence. It does not check
        /// out licenses, leaves Progress untouched on completion and gives an AggregateException no
        /// special handling.
        /// </summary>
        public void Execute(IScope scope, TData context)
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

            scope.State = TaskProgressEventType.TaskStarted;
            scope.Update();
            PreExecute(scope, context);

            // Go into a clean data frame so all new references are from the data frame of the task dispatch otherwise the data reference 
            // is added to the scope this is called with.
            IScope oldScope = Scope.Current;
            Scope.Current = scope;

            try
            {
                // Calls the typed ExecuteTask directly, bypassing the sealed type check.
                ExecuteTask(scope, context);
            }
            catch (ExecutableTaskAbortException)
            {
                // An abort passes through without a faulted state.
                throw;
            }
            catch (TaskException)
            {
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

            PostExecute(scope, context);

            scope.State = TaskProgressEventType.TaskCompleted;
            scope.Update();
        }

        /// <summary>
        /// Starts the typed Execute on the current task scheduler and returns the running Task.
        /// </summary>
        public Task ExecuteAsync(IScope scope, TData context)
        {
            var t = new Task(() => this.Execute(scope, context));
            t.Start();
            return t;
        }

        public Task ExecuteAsync(TData context)
        {
            var t = new Task(() => this.Execute(context));
            t.Start();
            return t;
        }

        [Obsolete("Use ExecuteAsync instead", true)]
        public Task Start(TData context)
        {
            var t = new Task(() => this.Execute(context));
            t.Start();
            return t;
        }
    }
}
