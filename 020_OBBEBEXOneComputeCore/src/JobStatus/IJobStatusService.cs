/*
 * Declares reads of job status, either listed per user or fetched per job, and a call that adds
 * work to a job.
 */
using System.Collections.Generic;
using OBBEBEX.One.Compute.Core.FlowModel;

namespace OBBEBEX.One.Compute.Core.JobStatus
{
    /// <summary>
    /// Reads the status of jobs.
    /// </summary>
    public interface IJobStatusService
    {
        IEnumerable<JobInfo> GetJobs(string userId);

        JobInfo GetJobStatus(string jobId, string userId = null);

        void AddWorkToJob(Job job, WorkItem work);
    }
}
