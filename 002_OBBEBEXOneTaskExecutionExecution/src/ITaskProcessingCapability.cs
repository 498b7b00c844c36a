/*
 * Describes a capability by a name and a System.Version value.
 */
using System;

namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    public interface ITaskProcessingCapability
    {
        string Name { get; }

        Version SupportedVersion { get; }
    }
}
