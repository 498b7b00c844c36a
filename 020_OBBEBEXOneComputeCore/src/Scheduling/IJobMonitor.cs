/*
 * Contract for a job monitor: a polling interval, job and work item status and progress events, a
 * call to start monitoring a job by id, and an awaitable that yields the job's status.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace OBBEBEX.One.Compute.Core.Scheduling
{
    public interface IJobMonitor
    {
        int PollingIntervalSeconds { get; set; }

        event EventHandler<JobEventArgs> JobStatusChanged;
        event EventHandler<JobEventArgs> JobProgressChanged;
        event EventHandler<WorkItemEventArgs> WorkItemStatusChanged;
        event EventHandler<WorkItemEventArgs> WorkItemProgressChanged;

        Task<WorkStatus> AwaitJobTerminationAsync(CancellationToken cancellationToken = default);

        void BeginMonitorJob(string jobId, CancellationToken cancellationToken);
    }
}
