/*
 * Lets callers register TaskProgressNotification callbacks, optionally with a context object, and
 * subscribe to TaskStatusChanged events.
 */
using System;

namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    public interface IExecutableTaskMonitorAndControl
    {
        // monitor
        void NotifyProgress (TaskProgressNotification callback);
        void NotifyProgress (TaskProgressNotification callback, object context);
        event Action<TaskStatusEvent> TaskStatusChanged;
    }
}
