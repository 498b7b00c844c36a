namespace MELVENIX.Sesam.Core.Workflow.Contracts;

/// <summary>
/// The state of a work item; sent over the service contract as its integer value.
/// </summary>
public enum WorkStatus
{
    None = 0,
    Pending = 1,
    Executing = 2,
    Completed = 3,
    Faulted = 4,
}
