namespace MELVENIX.Sesam.Core.Workflow.Contracts;

/// <summary>
/// The status of one work item as the service reports it; Progress runs from 0 to 1.
/// </summary>
public class WorkProgressInfo
{
    public string WorkItemId { get; set; }

    public WorkStatus Status { get; set; }

    public double Progress { get; set; }

    public string Message { get; set; }
}
