/*
 * Polls the platform client for a job's status and its work items' info, and turns each poll into
 * events for subscribers. BeginMonitorJob runs the polling loop in the background. Each round
 * requests both infos at once, raises work item events and then job events, and stops once the job
 * reaches a terminal status or the token is cancelled. The monitor subscribes itself to
 * JobStatusChanged, so a terminal job event stores the status and sets a shared ManualResetEvent,
 * which AwaitJobTerminationAsync waits on.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using OBBEBEX.One.Compute.Core.Extensions;
using OBBEBEX.One.Compute.Core.FlowModel;
using OBBEBEX.One.Compute.Core.Scheduling;

namespace OBBEBEX.One.Compute.Core.PlatformClient
{
    /// <summary>
    /// <para>
    /// Sends events to registered event handlers notifying on the status and progress of jobs and work items.
    /// </para>
    /// </summary>
    public class JobMonitor : IJobMonitor
    {
        /// <inheritdoc />
        public event EventHandler<JobEventArgs> JobStatusChanged;

        /// <inheritdoc />
        public event EventHandler<JobEventArgs> JobProgressChanged;

        /// <inheritdoc />
        public event EventHandler<WorkItemEventArgs> WorkItemStatusChanged;

        /// <inheritdoc />
        public event EventHandler<WorkItemEventArgs> WorkItemProgressChanged;

        /// <inheritdoc />
        public int PollingIntervalSeconds { get; set; }

        readonly IOneComputePlatformClient platformClient;
        /// <summary>
        /// Set when a terminal job status event is seen and never reset, so one instance reports
        /// the termination of a single job.
        /// </summary>
        readonly ManualResetEvent jobTerminationEvent;
        /// <summary>
        /// Last status seen by JobStatusChangedHandler; it stays None until a job status event
        /// arrives.
        /// </summary>
        WorkStatus jobStatus = WorkStatus.None;

        public JobMonitor(int pollingIntervalSeconds, IOneComputePlatformClient platformClient)
        {
            PollingIntervalSeconds = pollingIntervalSeconds;
            this.platformClient = platformClient;
            jobTerminationEvent = new ManualResetEvent(false);

            JobStatusChanged += JobStatusChangedHandler;
        }

        /// <inheritdoc />
        public async Task<WorkStatus> AwaitJobTerminationAsync(CancellationToken cancellationToken = default)
        {
            // A monitor that has already seen a terminal status returns it without waiting.
            if (jobStatus.IsTerminal())
            {
                return jobStatus;
            }

            // Blocks the calling thread in one-second waits on the termination event and checks
            // the token between waits; on cancellation the current, possibly non-terminal, status
            // is returned.
            while (!cancellationToken.IsCancellationRequested && !jobTerminationEvent.WaitOne(1000))
            {
            }

            await Task.CompletedTask;
            return jobStatus;
        }

        /// <inheritdoc />
        public async void BeginMonitorJob(string jobId, CancellationToken cancellationToken)
        {
            // An initial one-second pause before the first poll; this delay does not observe the
            // token.
            await Task.Delay(TimeSpan.FromSeconds(1));

            while (!cancellationToken.IsCancellationRequested)
            {
                try
                {
                    // Both requests start before either is awaited, so they run concurrently.
                    var jobInfoTask = platformClient.GetJobStatusAsync(jobId);
                    var workItemInfoTask = platformClient.GetWorkItemInfoAsync(jobId);
                    JobInfo jobInfo = null;

                    try
                    {
                        jobInfo = await jobInfoTask;
                    }
                    catch (Exception)
                    {
                        // Job might not exist yet, wait.
                    }

                    if (jobInfo == null)
                    {
                        // The delay is in milliseconds, so 5 seconds gives 5000. If the token is
                        // cancelled here, the exception is logged by the outer catch and the loop
                        // ends at the next delay.
                        await Task.Delay(PollingIntervalSeconds * 1000, cancellationToken);
                        continue;
                    }

                    // This local shadows the field; the field changes only through
                    // JobStatusChangedHandler when a job status event is raised.
                    var jobStatus = jobInfo.Status;
                    var jobIsTerminated = jobStatus.IsTerminal();
                    var workItemInfos = await workItemInfoTask;
                    
                    // A null work item list skips the whole round without raising any events, not
                    // even job events.
                    if (workItemInfos == null)
                    {
                        await Task.Delay(PollingIntervalSeconds * 1000, cancellationToken);
                        continue;
                    }

                    // Work item events are raised before job events, so subscribers see the items'
                    // state before the job's terminal status.
                    ProcessWorkItemEvents(workItemInfos);

                    ProcessJobEvents(jobInfo);

                    // The terminal check uses the status read at the start of this round, after
                    // that round's events have been raised.
                    if (jobIsTerminated)
                    {
                        break; // We are done monitoring this job
                    }

                    jobInfo = null;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex);
                    // Any other failure is logged and polling goes on after the usual interval.
                }

                try
                {
                    await Task.Delay(PollingIntervalSeconds * 1000, cancellationToken);
                }
                catch (OperationCanceledException)
                {
                    break;
                }
            }
        }

        private void ProcessWorkItemEvents(IEnumerable<WorkItemInfo> workItemInfos)
        {
            foreach (var wi in workItemInfos)
            {
                // Every item is reported again on each poll, with no memory of earlier rounds. A
                // terminal item raises a status event only when it has a handler; otherwise, and
                // for every non-terminal item, a progress event is raised.
                if (wi.Status.IsTerminal() && WorkItemStatusChanged != null)
                {
                    WorkItemStatusChanged(platformClient,
                        WorkItemEventArgs.CreateStatusChangedEvent(wi.JobId, wi.Id, wi.Status, wi.Message));
                }
                else
                {
                    WorkItemProgressChanged?.Invoke(platformClient,
                        WorkItemEventArgs.CreateProgressChangedEvent(wi.JobId, wi.Id, wi.Progress, wi.Message));
                }
            }
        }

        private void ProcessJobEvents(JobInfo jobInfo)
        {
            // A terminal job first raises the status event, which releases waiters through
            // JobStatusChangedHandler, and a progress event follows in every case.
            if (jobInfo.Status.IsTerminal())
            {
                JobStatusChanged?.Invoke(platformClient,
                    JobEventArgs.CreateStatusChangedEvent(jobInfo.JobId, jobInfo.Status, jobInfo.Message));
            }

            JobProgressChanged?.Invoke(platformClient, JobEventArgs.CreateProgressChangedEvent(jobInfo.JobId, jobInfo.Progress, jobInfo.Message));
        }

        void JobStatusChangedHandler(object sender, JobEventArgs e)
        {
            jobStatus = e.WorkStatus;
            if (e.WorkStatus.IsTerminal())
            {
                jobTerminationEvent.Set();
            }
        }
    }
}
