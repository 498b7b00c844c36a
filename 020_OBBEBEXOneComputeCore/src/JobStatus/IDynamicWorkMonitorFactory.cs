/*
 * Declares a factory that makes new dynamic work monitors on demand.
 */
namespace OBBEBEX.One.Compute.Core.JobStatus
{
    public interface IDynamicWorkMonitorFactory
    {
        IDynamicWorkMonitor Create();
    }
}
