namespace OBBEBEX.One.Compute.Core.Scheduling
{
    /// <summary>
    /// State of a job, a work item or a file transfer. Stored as its number in the status tables.
    /// Aborted, Faulted and Completed are the terminal states (see IsTerminal). A job is Created when
    /// the platform accepts it, before it is scheduled.
    /// </summary>
    public enum WorkStatus
    {
        None,
        Pending,
        Executing,
        Completed,
        CompletedSuccessfully,
        CompletedWithErrors,
        CompletedWithFailures,
        Failed,
        Faulted,
        Cancelled,
        Aborted,
        Created
    }
}
