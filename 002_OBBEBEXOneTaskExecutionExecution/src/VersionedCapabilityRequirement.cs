using System;

namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    /// <summary>
    /// RequiredCapability is composed of
    /// 1. A Minimum version
    /// 2. A maximum version
    /// 3. A Capability Name
    /// When there is a match on capability name and a version of the processor (with one provided capability) is between the Min/Max version
    /// then the processor is considered capable of processing the task.
    /// </summary>
    public class VersionedCapabilityRequirement : NamedCapabilityRequirement
    {
        /// <summary>
        /// Maximum version of processor needed.
        /// </summary>
        public Version MaxVersion { get; set; }

        /// <summary>
        /// Minimum version of processor needed.
        /// </summary>
        public Version MinVersion { get; set; }

        public override bool Matches(ITaskProcessingCapability capability)
        {
            // Both bounds are inclusive and the name must match as well. With MinVersion 1.0 and
            // MaxVersion 2.0, version 2.0 matches and 2.1 does not.
            return base.Matches(capability) && (capability.SupportedVersion >= MinVersion && capability.SupportedVersion <= MaxVersion);
        }
    }
}
