using System.Threading.Tasks;
using OBBEBEX.One.Compute.Core.FlowModel;

namespace OBBEBEX.One.Compute.Core.Scheduling
{
    /// <summary>
    /// Submits jobs and hands back a monitor that follows them until they end.
    /// </summary>
    public interface IJobScheduler
    {
        Task<IJobMonitor> SubmitJobAsync(Job job);

        Task<IJobMonitor> BeginMonitorJobAsync(string jobId);

        Task CancelJobAsync(string jobId);
    }
}
