namespace OBBEBEX.One.TaskExecution
{
    /// <summary>
    /// Implemented by task processors
    /// </summary>
    public interface ITaskProcessor
    {
        /// <summary>
        /// Must run before StartProcessing.
        /// </summary>
        void Configure(ProcessingServiceConfiguration configuration);
        void DisconnectTaskExecutionService();

        /// <summary>
        /// Start processing jobs
        /// </summary>
        /// <param name="nProcessors">Number of processing work item consumers this task processor should instantiate</param>
        void StartProcessing(int nProcessors);

        /// <summary>
        /// Stops processing for this processor.
        /// </summary>
        void Terminate();
    }
}
