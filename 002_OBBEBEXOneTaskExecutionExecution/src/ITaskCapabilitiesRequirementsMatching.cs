/*
 * Checks a sequence of ITaskProcessingCapability values against requirements and returns a bool.
 */
using System.Collections.Generic;

namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    public interface ITaskCapabilitiesRequirementsMatching
    {
        bool MatchCapabilitiesWithRequirements(IEnumerable<ITaskProcessingCapability> capabilities);
    }
}
