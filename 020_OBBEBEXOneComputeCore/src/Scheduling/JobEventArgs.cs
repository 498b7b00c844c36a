/*
 * Event data for a job's status or progress, created only through two factory methods. Progress
 * events always carry the Executing status, while status events derive their progress from the
 * status.
 */
using System;
using OBBEBEX.One.Compute.Core.Extensions;

namespace OBBEBEX.One.Compute.Core.Scheduling
{
    public class JobEventArgs : EventArgs
    {
        JobEventArgs(string jobId, WorkStatus workStatus, double progress, string message)
        {
            JobId = jobId;
            WorkStatus = workStatus;
            Progress = progress;
            Message = message;
        }

        public string JobId { get; }
        public WorkStatus WorkStatus { get; }
        public double Progress { get; }
        public string Message { get; }

        public static JobEventArgs CreateProgressChangedEvent(string jobId, double progress, string message = null)
        {
            return new JobEventArgs(jobId, WorkStatus.Executing, progress, message);
        }

        public static JobEventArgs CreateStatusChangedEvent(string jobId, WorkStatus workStatus, string message = null)
        {
            // Progress is 1 for a terminal status and 0 otherwise, so a non-terminal status always
            // reports 0 whatever the job's real progress.
            var progress = workStatus.IsTerminal() ? 1 : 0;
            return new JobEventArgs(jobId, workStatus, progress, message);
        }
    }
}
