using OBBEBEX.One.Compute.Core.FlowModel;
using OBBEBEX.One.Compute.Core.Messages;
using OBBEBEX.One.Compute.Core.Scheduling;
using System.Composition;
using System.Threading.Tasks;

namespace OBBEBEX.One.Compute.StorageLibrary.MessageQueue
{
    /// <summary>
    /// IScheduleWork implementation for the message queue. A message queue based implementation took over
    /// after implementation by a service bus message queue in order to make the structure transparent but still
    /// fast and scalable.
    /// </summary>
    [Export(typeof(IScheduleWork))]
    public class ScheduleWork : IScheduleWork, IScheduleWorkByMessage
    {
        private IMessageSender<ScheduleWorkMessage> messageSender;

        public async Task ScheduleWorkAsync(IWorkUnit schedulingWork, WorkItem work)
        {
            // Stamps the work item with the scheduling unit's job and parent before queuing. Any
            // values the item already carried are overwritten.
            work.JobId = schedulingWork.JobId;
            work.ParentId = schedulingWork.ParentId;
            var message = new ScheduleWorkMessage { JobId = schedulingWork.JobId, Work = work };
            // SetMessageSender must be called before scheduling. Messages go to the
            // "worktoschedule" queue.
            await this.messageSender.SendMessageAsync("worktoschedule", message);
        }

        public void SetMessageSender(IMessageSender<ScheduleWorkMessage> newMessageSender)
        {
            this.messageSender = newMessageSender;
        }
    }
}
