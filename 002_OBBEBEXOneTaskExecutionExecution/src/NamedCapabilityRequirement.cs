/*
 * Matches a capability whose Name equals RequiredCapabilityName by ordinal, case-insensitive
 * comparison, so "Render" matches "RENDER".
 */
using System;

namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    public class NamedCapabilityRequirement : CapabilityRequirement
    {
        public string RequiredCapabilityName { get; set; }

        public override bool Matches(ITaskProcessingCapability capability)
        {
            return capability.Name.Equals(RequiredCapabilityName, StringComparison.OrdinalIgnoreCase);
        }
    }
}
