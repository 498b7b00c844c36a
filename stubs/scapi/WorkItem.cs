// Part of the scapi stand-in (see Program.cs): one analysis run as a piece of work.
using MELVENIX.Sesam.Core.API.Fatigue.Grpc;
using MELVENIX.Sesam.Core.Workflow.Contracts;

namespace Scapi;

/// <summary>
/// Status, progress (0 to 1) and message of one work item, read and changed from several threads.
/// </summary>
public class WorkItem
{
    private readonly object sync = new object();
    private WorkStatus status = WorkStatus.Pending;
    private double progress;
    private string message = "Queued.";

    public WorkItem(string id)
    {
        Id = id;
    }

    public string Id { get; }

    public double Progress
    {
        get
        {
            lock (sync)
            {
                return progress;
            }
        }
    }

    public void Update(WorkStatus newStatus, double newProgress, string newMessage)
    {
        lock (sync)
        {
            status = newStatus;
            progress = newProgress;
            message = newMessage;
        }
    }

    public WorkStatusResponse ToResponse()
    {
        lock (sync)
        {
            return new WorkStatusResponse
            {
                WorkId = Id,
                StatusCode = (int)status,
                TotalProgress = progress,
                Message = message,
            };
        }
    }
}
