/*
 * Tasks that build their real task on first execution and then run it in a nested scope on every
 * execution. A double-checked lock makes BuildTask run once, with the first context, even when
 * executions start concurrently. Later runs reuse that task whatever their context. If BuildTask
 * returns null, nothing runs and the build is tried again on the next execution.
 */
namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    using System.Xml.Serialization;

    using Weldetec.TaskExecution;

    using Log = Weldetec.TaskExecution.Log;

    public abstract class ExecutableTaskBuilder : ExecutableTaskBase
    {
        private object _lock = new object();

        private IExecutableTask _task;

        protected sealed override void ExecuteTask(IScope scope, object context)
        {
            if (_task == null)
            {
                lock (this._lock)
                {
                    if (_task == null)
                    {
                        _task = BuildTask(context);
                    }
                }
            }

            if (_task != null)
            {
                // The inner task runs in a nested scope, so the scope check passes.
                _task.Execute(scope.NestScope(_task, context), context);
            }
        }

        protected abstract IExecutableTask BuildTask(object data);
    }

    public abstract class ExecutableTaskBuilder<TData> : ExecutableTaskBase<TData>
    {
        private object _lock = new object();

        private IExecutableTask<TData> _task;

        /// <summary>
        /// Same build-once scheme for typed data; the built task must accept TData.
        /// </summary>
        protected sealed override void ExecuteTask(IScope scope, TData context)
        {
            if (_task == null)
            {
                lock (this._lock)
                {
                    if (_task == null)
                    {
                        _task = BuildTask(context);
                    }
                }
            }

            if (_task != null)
            {
                _task.Execute(scope.NestScope(_task, context), context);
            }
        }

        protected abstract IExecutableTask<TData> BuildTask(TData data);
    }
}
