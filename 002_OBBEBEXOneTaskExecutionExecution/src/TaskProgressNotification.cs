/*
 * Callback signature that receives the task, context, event type, progress, message and attachment
 * together.
 */
namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    public delegate void TaskProgressNotification(object task, object context, TaskProgressEventType eventType, double progress, string message, object attachment);
}
