/*
 * Internal counterpart to TaskProgressNotification that takes the same arguments except the task.
 */
namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    internal interface IExecutableTaskEventNotification
    {
        void PostEvent(object context, TaskProgressEventType eventType, double progress, string message, object attachment);
    }
}
