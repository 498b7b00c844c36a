namespace OBBEBEX.One.TaskExecution
{
    /// <summary>
    /// The processor states
    /// </summary>
    public enum ProcessorState
    {
        /// <summary>
        /// Means that the processor has an ongoing connection to the TES, but is ready for new jobs
        /// </summary>
        Ready = 0,

        /// <summary>
        /// Means that the processor has an ongoing connection to the TES, but is not ready for new jobs
        /// </summary>
        Idle,

        /// <summary>
        /// Means that the processor is executing a job
        /// </summary>
        Processing,

        /// <summary>
        /// The processor is suspended
        /// </summary>
        Suspended,

        /// <summary>
        /// The processor is in the process of terminating
        /// </summary>
        Terminating,

        /// <summary>
        /// Processor has faulted on a job or has been unable to initialize a job
        /// </summary>
        Faulted,
    }
}
