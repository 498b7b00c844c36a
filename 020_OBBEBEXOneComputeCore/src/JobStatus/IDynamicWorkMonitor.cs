using System.Threading.Tasks;
using OBBEBEX.One.Compute.Core.FlowModel;
using OBBEBEX.One.Compute.Core.Scheduling;

namespace OBBEBEX.One.Compute.Core.JobStatus
{
    /// <summary>
    /// Follows work that a job schedules while it runs.
    /// </summary>
    public interface IDynamicWorkMonitor
    {
        void AddWorkTask(string workId, Task<WorkStatus> dynamicWorkTask);

        WorkStatus WaitForDynamicWorkToComplete(Job job, WorkStatus state);
    }
}
