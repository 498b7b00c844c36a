/*
 * Describes where work runs: an OS family and whether it runs in a container.
 */
namespace OBBEBEX.One.Compute.Core.Scheduling
{
    public class ExecutionEnvironmentInfo
    {
        public OsFamilies OsFamily { get; set; }
        public bool IsContainerized { get; set; }
    }
}
