/*
 * Abstract base whose subclasses decide, through Matches, whether a capability satisfies them.
 */
namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    public abstract class CapabilityRequirement : ITaskProcessingCapabilityRequirement
    {
        public abstract bool Matches(ITaskProcessingCapability capability);
    }
}
