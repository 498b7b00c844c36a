using OBBEBEX.One.Compute.Core.FlowModel;

namespace OBBEBEX.One.Compute.Core.JobStatus
{
    /// <summary>
    /// Writes job status records as jobs are created, resumed, updated and deleted.
    /// </summary>
    public interface IJobStatusPublisher
    {
        void HandleJobCreatedEvent(Job job);

        void HandleResumeJobOrchestrationEvent(Job job);

        void HandleJobDeletedEvent(Job job);

        void UpdateJobStatus(JobInfo jobInfo);
    }
}
