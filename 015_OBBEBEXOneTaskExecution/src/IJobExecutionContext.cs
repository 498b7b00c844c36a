using Weldetec.TaskExecution;

namespace OBBEBEX.One.TaskExecution
{
    /// <summary>
    /// Implemented by contexts executing jobs synchronously by ExecuteJob
    /// </summary>
    public interface IJobExecutionContext : IExecutionContext
    {
        /// <summary>
        /// Set by the executor before the job runs, so that Connection can be derived from it.
        /// </summary>
        TaskExecutionJob Job { get; set; }
        /// <summary>
        /// May be null while Job is unset.
        /// </summary>
        ITaskExecutionMonitorAndControl Connection { get; }
    }
}
