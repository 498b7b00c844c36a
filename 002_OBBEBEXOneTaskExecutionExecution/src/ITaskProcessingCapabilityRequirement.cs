/*
 * Tests a single ITaskProcessingCapability and returns whether it matches.
 */
namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    public interface ITaskProcessingCapabilityRequirement
    {
        bool Matches(ITaskProcessingCapability capability);
    }
}
