namespace OBBEBEX.One.TaskExecution
{
    /// <summary>
    /// Task resource manager is responsible for setting up processing services.
    /// It provides a single point of control for initiating task processing services
    /// </summary>
    public interface ITaskResourceManager
    {
        /// <summary>
        /// A processor id is given to UnregisterTaskProcessor later to remove it.
        /// </summary>
        void RegisterTaskProcessor(TaskProcessorInfo processorInfo);
        void RegisterTaskProcessors(TaskProcessorInfo[] processorInfo);
        void UnregisterTaskProcessor(string processorId);
    }
}
