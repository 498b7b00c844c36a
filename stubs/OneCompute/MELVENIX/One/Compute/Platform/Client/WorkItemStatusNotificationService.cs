// Part of the OneCompute platform stand-in (see OneComputePlatform.cs): what a worker reports while
// it runs a work unit.
using OBBEBEX.One.Compute.Core.Extensions;
using OBBEBEX.One.Compute.Core.FlowModel;
using OBBEBEX.One.Compute.Core.Worker;

namespace MELVENIX.One.Compute.Platform.Client
{
    /// <summary>
    /// Puts the progress and message a worker reports on its work item, and so on the job's
    /// progress, until the work item has ended.
    /// </summary>
    internal class WorkItemStatusNotificationService : IWorkerExecutionStatusNotificationService
    {
        private readonly OneComputePlatform.JobRecord record;
        private readonly WorkItemInfo workItem;

        public WorkItemStatusNotificationService(OneComputePlatform.JobRecord record, WorkItemInfo workItem)
        {
            this.record = record;
            this.workItem = workItem;
        }

        public void UpdateProgress(double progress, string message)
        {
            lock (record)
            {
                if (workItem.Status.IsTerminal())
                {
                    return;
                }

                workItem.Progress = progress;
                workItem.Message = message;
                record.UpdateProgress();
            }
        }
    }
}
