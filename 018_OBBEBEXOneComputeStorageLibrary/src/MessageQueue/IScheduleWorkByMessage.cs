/*
 * Declares a setter that hands in the sender used for schedule-work messages.
 */
using OBBEBEX.One.Compute.Core.Messages;

namespace OBBEBEX.One.Compute.StorageLibrary.MessageQueue
{
    public interface IScheduleWorkByMessage
    {
        void SetMessageSender(IMessageSender<ScheduleWorkMessage> messageSender);
    }
}
