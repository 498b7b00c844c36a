/*
 * Extensions on IJobScheduler that combine submitting or cancelling a job with waiting for its
 * WorkStatus through the job monitor the scheduler returns. The overloads without a token pass
 * CancellationToken.None, so they wait until the job ends.
 */
using System.Threading;
using System.Threading.Tasks;
using OBBEBEX.One.Compute.Core.FlowModel;

namespace OBBEBEX.One.Compute.Core.Scheduling
{
    public static class JobSchedulerExtensions
    {
        public static async Task<WorkStatus> SubmitJobAndWaitForTerminationAsync(this IJobScheduler jobScheduler, Job job)
        {
            return await SubmitJobAndWaitForTerminationAsync(jobScheduler, job, CancellationToken.None);
        }

        public static async Task<WorkStatus> SubmitJobAndWaitForTerminationAsync(this IJobScheduler jobScheduler, Job job, CancellationToken cancellationToken)
        {
            // SubmitJobAsync yields a monitor, and that monitor's AwaitJobTerminationAsync is then
            // awaited with the caller's token to get the status.
            return await (await jobScheduler.SubmitJobAsync(job)).AwaitJobTerminationAsync(cancellationToken);
        }

        public static async Task<WorkStatus> CancelJobAndWaitForTerminationAsync(this IJobScheduler jobScheduler, string jobId)
        {
            return await CancelJobAndWaitForTerminationAsync(jobScheduler, jobId, CancellationToken.None);
        }

        public static async Task<WorkStatus> CancelJobAndWaitForTerminationAsync(this IJobScheduler jobScheduler, string jobId, CancellationToken cancellationToken)
        {
            // Sends the cancel request, then monitors the job and waits until it ends.
            await jobScheduler.CancelJobAsync(jobId);
            // BeginMonitorJobAsync starts a fresh monitor for the id after the cancel request has
            // been sent.
            return await (await jobScheduler.BeginMonitorJobAsync(jobId)).AwaitJobTerminationAsync(cancellationToken);
        }
    }
}
