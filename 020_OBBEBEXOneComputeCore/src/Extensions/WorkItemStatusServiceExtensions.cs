/*
 * Wrappers that build status records and pass them to the job and work-item status services. Job
 * updates go through IJobStatusPublisher only, so a service that does not also implement it drops
 * them without error. The jobId overload reads the stored entry first and then overwrites its
 * message, progress, status and completion time.
 */
using System;
using System.Linq;
using OBBEBEX.One.Compute.Core.FlowModel;
using OBBEBEX.One.Compute.Core.JobStatus;
using OBBEBEX.One.Compute.Core.Scheduling;
using OBBEBEX.One.Compute.Core.Utilities;


namespace OBBEBEX.One.Compute.Core.Extensions
{
  public static class WorkItemStatusServiceExtensions
  {
    /// <summary>
    /// Packs the loose values into a new WorkItemInfo. WorkDuration and WorkItemErrorInfo keep
    /// their defaults.
    /// </summary>
    public static void UpdateWorkItemStatus(this IWorkItemStatusService statusService, string jobId, string itemId, string parentItemId, WorkStatus state, double progress, string message = null)
    {
      var infoEntry = new WorkItemInfo()
      {
        Id = itemId,
        JobId = jobId,
        ParentId = parentItemId,
        Message = message,
        Progress = progress,
        Status = state
      };

      statusService.UpdateWorkItemStatus(infoEntry);
    }

    /// <summary>
    /// Builds a fresh JobInfo from the job and reads the environment id through the job indexer key
    /// "EnvironmentId". CompletionTime is set to the current UTC time whatever the status is.
    /// </summary>
    public static void UpdateJobStatus(this IJobStatusService statusService, Job job, WorkStatus status, double progress, string message = null)
    {
      (statusService as IJobStatusPublisher)?.UpdateJobStatus(new JobInfo
      {
        JobId = job.JobId,
        UserId = job.UserId,
        PoolId = job.PoolId,
        EnvironmentId = job["EnvironmentId"],
        ServiceName = job.ServiceName,
        JobName = job.Name,
        ClientReference = job.ClientReference,
        Message = message,
        Progress = progress,
        Status = status,
        CompletionTime = DateTime.UtcNow
      });
    }

    public static void UpdateJobStatus(this IJobStatusService statusService, string jobId, WorkStatus status, double progress, string message = null)
    {
      // Looks the entry up with a null user id. If no entry is found it throws ArgumentException
      // and creates nothing.
      var jobInfoEntry = statusService.GetJobStatus(jobId, null);
      if (jobInfoEntry == null)
      {
        throw new ArgumentException("Invalid Job ID.", nameof(jobId));
      }

      jobInfoEntry.Message = message;
      jobInfoEntry.Progress = progress;
      jobInfoEntry.Status = status;
      jobInfoEntry.CompletionTime = DateTime.UtcNow;

      (statusService as IJobStatusPublisher)?.UpdateJobStatus(jobInfoEntry);
    }
    /// <summary>
    /// Get the status of a particular job
    /// </summary>
    /// <param name="statusService">JobStatus service</param>
    /// <param name="job">The job object</param>
    /// <returns>The job progress entry or null if nothing was found</returns>
    public static JobInfo GetJobStatus(this IJobStatusService statusService, Job job)
    {
      // Queries by both the job id and the job's user id.
      return statusService.GetJobStatus(job.JobId, job.UserId);
    }

    public static long AggregateJobDuration(this IWorkItemStatusService statusService, string jobId)
    {
      // Adds up WorkDuration over every work-item record of the job. A job with no records gives
      // 0.
      return statusService.GetJobItemInfo(jobId).Sum(wi => wi.WorkDuration);
    }
  }
}
