/*
 * Event data for one work item of a job, holding its ids, status, progress and message. Instances
 * come only from two factories. Progress events are tagged Executing with the given progress, and
 * status events get progress 1 when the status is terminal and 0 otherwise.
 */
using System;
using OBBEBEX.One.Compute.Core.Extensions;

namespace OBBEBEX.One.Compute.Core.Scheduling
{
    public class WorkItemEventArgs : EventArgs
    {
        WorkItemEventArgs(string jobId, string workItemId, WorkStatus workStatus, double progress, string message)
        {
            JobId = jobId;
            WorkItemId = workItemId;
            WorkStatus = workStatus;
            Progress = progress;
            Message = message;
        }

        public string JobId { get; }
        public string WorkItemId { get; }
        public WorkStatus WorkStatus { get; }
        public double Progress { get; }
        public string Message { get; }

        public static WorkItemEventArgs CreateProgressChangedEvent(string jobId, string workItemId, double progress, string message = null)
        {
            return new WorkItemEventArgs(jobId, workItemId, WorkStatus.Executing, progress, message);
        }

        public static WorkItemEventArgs CreateStatusChangedEvent(string jobId, string workItemId, WorkStatus workStatus, string message = null)
        {
            // For example, any non-terminal status gives progress 0, whatever the item's actual
            // progress was.
            var progress = workStatus.IsTerminal() ? 1 : 0;
            return new WorkItemEventArgs(jobId, workItemId, workStatus, progress, message);
        }
    }
}
