/*
 * Declares storage of job and work item properties: saving from Job and WorkItem objects,
 * updating, querying by table filter or user id either whole or in segments, and deleting by job
 * id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using OBBEBEX.One.Compute.Core.FlowModel;

namespace OBBEBEX.One.Compute.Core.JobProperties
{
    /// <summary>
    /// Stores the properties of jobs and of their work items.
    /// </summary>
    public interface IJobPropertiesService
    {
        Task SaveJobPropertiesAsync(Job job);

        Task SaveWorkItemProperties(WorkItem workItem);

        Task UpdateJobPropertiesAsync(JobProperties jobProperties);

        Task<IEnumerable<JobProperties>> GetJobPropertiesUsingTableFilterAsync(string tableFilter);

        /// <summary>
        /// The returned string pairs with the continuationToken parameter, so it can be passed back
        /// to fetch the next segment.
        /// </summary>
        Task<(IEnumerable<JobProperties>, string)> GetJobPropertiesUsingTableFilterInSegmentsAsync(string tableFilter, string continuationToken = null);

        Task<IEnumerable<JobProperties>> GetJobPropertiesForUserAsync(string userId);

        Task<(IEnumerable<JobProperties>, string)> GetJobPropertiesForUserInSegmentsAsync(string userId, string continuationToken = null);

        (IEnumerable<JobProperties>, string) GetJobPropertiesForUserInSegments(string userId, string continuationToken = null);

        Task<JobProperties> GetJobPropertiesAsync(string jobId);

        Task<IEnumerable<WorkItemProperties>> GetWorkItemProperties(string jobId);

        /// <summary>
        /// This overload narrows the lookup to a single work item of the job.
        /// </summary>
        Task<WorkItemProperties> GetWorkItemProperties(string jobId, string workItemId);

        Task DeleteJobPropertiesAsync(string jobId);
    }
}
