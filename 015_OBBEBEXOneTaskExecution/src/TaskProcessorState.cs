namespace OBBEBEX.One.TaskExecution
{
    /// <summary>
    /// Task processor states
    /// </summary>
    public enum TaskProcessorState
    {
        /// <summary>
        /// Idle is zero and is the default for an unset value.
        /// </summary>
        Idle = 0,
        Initializing,
        Initialized,
        Executing,
        Completed,
        Faulted,
    }
}
