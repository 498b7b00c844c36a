using System.Threading.Tasks;
using OBBEBEX.One.Compute.Core.FlowModel;

namespace OBBEBEX.One.Compute.Core.Scheduling
{
    /// <summary>
    /// Lets running work add more work to its job.
    /// </summary>
    public interface IScheduleWork
    {
        Task ScheduleWorkAsync(IWorkUnit schedulingWork, WorkItem work);
    }
}
