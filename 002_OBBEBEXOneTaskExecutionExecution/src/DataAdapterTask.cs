/*
 * Runs a sub task on data derived from the parent task's data, in an untyped and a generic form
 * that follow the same steps. InputConverter maps the parent data to the sub task's data, and the
 * sub task runs in a scope nested for that converted value. The optional OutputConverter then
 * receives both values so results can be carried back to the parent data.
 */
using System;
using OBBEBEX.One.TaskExecution.ExecutionModel.Core;

namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    public class DataAdapterTask : ExecutableTaskBase
    {

        protected override void ExecuteTask(IScope scope, object data)
        {
            // A missing SubTask or InputConverter is logged and raised as
            // InvalidOperationException before anything runs.
            if (SubTask == null)
            {
                string msg = string.Format("Sub task not set");
                Logger.LogError(msg);
                throw new InvalidOperationException(msg);
            }

            if (InputConverter == null)
            {
                string msg = string.Format($"Input converter not set");
                Logger.LogError(msg);
                throw new InvalidOperationException(msg);
            }

            var subTaskData = InputConverter(data);
            // The nested scope is keyed by the converted data, not by the parent data.
            var nestedScope = scope.NestScope(SubTask, subTaskData);
            SubTask.Execute(nestedScope, subTaskData);
            // Only reached when the sub task returns normally; if it throws, no output conversion
            // happens.
            OutputConverter?.Invoke(data, subTaskData);
        }

        public IExecutableTask SubTask { get; set; }
        public Func<object?, object?> InputConverter { get; set; }
        public Action<object?, object?>? OutputConverter { get; set; }
    }

    public class DataAdapterTask<TParentData, TData> : ExecutableTaskBase<TParentData>
    {

        protected override void ExecuteTask(IScope scope, TParentData data)
        {
            // Same checks as the untyped form: each missing member is logged, then raised as
            // InvalidOperationException.
            if (SubTask == null)
            {
                string msg = string.Format("Sub task not set");
                Logger.LogError(msg);
                throw new InvalidOperationException(msg);
            }

            if (InputConverter == null)
            {
                string msg = string.Format($"Input converter not set");
                Logger.LogError(msg);
                throw new InvalidOperationException(msg);
            }

            var subTaskData = InputConverter(data);
            var nestedScope = scope.NestScope(SubTask, subTaskData);
            SubTask.Execute(nestedScope, subTaskData);
            // Receives the original parent data and the converted value after the sub task has
            // finished.
            OutputConverter?.Invoke(data, subTaskData);
        }

        public IExecutableTask<TData> SubTask { get; set; }
        public Func<TParentData, TData> InputConverter { get; set; }
        public Action<TParentData, TData>? OutputConverter { get; set; }
    }
}
