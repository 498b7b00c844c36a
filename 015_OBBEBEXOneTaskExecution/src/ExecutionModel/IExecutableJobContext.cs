/*
 * Exposes a context's job and the monitor-and-control connection derived from it.
 */
using OBBEBEX.One.TaskExecution;

namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    public interface IExecutableJobContext
    { 
        TaskExecutionJob Job { get; set; }
        ITaskExecutionMonitorAndControl Connection  { get; }
    }
}
