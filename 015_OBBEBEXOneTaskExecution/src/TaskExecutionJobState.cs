namespace OBBEBEX.One.TaskExecution
{
    /// <summary>
    /// The types of states the job object is in between leaving
    /// the job producer and returning to job consumer.
    /// </summary>
    public enum TaskExecutionJobState
    {
        /// <summary>
        /// No state can be archived
        /// </summary>
        None = -1,

        /// <summary>
        /// Job was created
        /// </summary>
        Created = 0,

        /// <summary>
        /// Job is queued for execution
        /// </summary>
        Pending,
        
        /// <summary>
        /// Job is being executed
        /// </summary>
        Executing,

        /// <summary>
        /// Job is suspended
        /// </summary>
        Suspended,

        /// <summary>
        /// Job is completed
        /// </summary>
        Completed,

        /// <summary>
        /// Job is being faulted
        /// </summary>
        Faulting,

        /// <summary>
        /// Job is faulted
        /// </summary>
        Faulted,

        /// <summary>
        /// Job is being aborted
        /// </summary>
        Aborting,

        /// <summary>
        /// Job is aborted
        /// </summary>
        Aborted,

        /// <summary>
        /// Job is in a state that cannot be run or recovered
        /// </summary>
        Invalid,
    }
}
