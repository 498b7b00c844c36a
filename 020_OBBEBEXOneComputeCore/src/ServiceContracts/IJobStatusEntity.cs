using OBBEBEX.One.Compute.Core.Scheduling;

namespace OBBEBEX.One.Compute.Core.ServiceContracts
{
    /// <summary>
    /// Stored status record of a job.
    /// </summary>
    public interface IJobStatusEntity
    {
        void UpdateState(WorkStatus state);
    }
}
