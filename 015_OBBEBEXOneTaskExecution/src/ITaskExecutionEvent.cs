namespace OBBEBEX.One.TaskExecution
{
    /// <summary>
    /// Implemented by clients to receive task execution events
    /// </summary>
    public interface ITaskExecutionEvent
    {
        /// <summary>
        /// Called once for each event delivered to the client.
        /// </summary>
        void NotifyEvent(TaskExecutionEvent e);
    }
}
