using OBBEBEX.One.Compute.Core.Scheduling;

namespace OBBEBEX.One.Compute.Core.ServiceContracts
{
    /// <summary>
    /// Stored status record of a work item.
    /// </summary>
    public interface IWorkItemStatusEntity
    {
        void UpdateState(WorkStatus state);
    }
}
