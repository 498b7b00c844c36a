using System.Collections.Generic;
using System.Threading.Tasks;
using OBBEBEX.One.Compute.Core.FlowModel;

namespace OBBEBEX.One.Compute.Core.PlatformClient
{
    /// <summary>
    /// Client of the compute platform, as the job monitor polls it.
    /// </summary>
    public interface IOneComputePlatformClient : IJobSchedulingClient
    {
        Task<JobInfo> GetJobStatusAsync(string jobId);

        Task<IEnumerable<WorkItemInfo>> GetWorkItemInfoAsync(string jobId);

        Task<JobProperties.JobProperties> GetJobPropertiesAsync(string jobId);
    }
}
