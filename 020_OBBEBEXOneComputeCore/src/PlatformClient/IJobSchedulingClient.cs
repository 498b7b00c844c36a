using System.Collections.Generic;
using System.Threading.Tasks;
using OBBEBEX.One.Compute.Core.FlowModel;
using OBBEBEX.One.Compute.Core.JobProperties;

namespace OBBEBEX.One.Compute.Core.PlatformClient
{
    /// <summary>
    /// The part of the compute platform that lists the signed-in user's jobs with their properties.
    /// </summary>
    public interface IJobSchedulingClient
    {
        Task<IEnumerable<JobInfo>> GetJobsAsync();

        /// <summary>
        /// One page of the user's job properties; an empty token asks for the first page, and an
        /// empty token in the answer means there are no more pages.
        /// </summary>
        Task<JobPropertiesSegment> GetJobPropertiesInSegmentsAsync(string continuationToken);
    }
}
