using System.Collections.Generic;
using OBBEBEX.One.Compute.Core.FlowModel;

namespace OBBEBEX.One.Compute.Core.JobStatus
{
    /// <summary>
    /// Records and reads the status of the work items of jobs.
    /// </summary>
    public interface IWorkItemStatusService
    {
        void UpdateWorkItemStatus(WorkItemInfo workItemInfo);

        void UpdateWorkItemStatus(IEnumerable<WorkItemInfo> workItemInfos);

        IEnumerable<WorkItemInfo> GetJobItemInfo(string jobId);

        IEnumerable<WorkItemInfo> GetPartItemInfo(string jobId, string itemId, bool notCompletedOnly = true);

        WorkItemInfo GetWorkItemInfo(string jobId, string itemId);
    }
}
