/*
 * Sends a ScheduleWorkMessage through the base sender, then records it as a row in the
 * "worktoschedule" table, partitioned by job id and keyed by work id. The row is written only
 * after the queue send has succeeded, so a failed send leaves no row. If the table write fails,
 * the message has already been queued.
 */
namespace OBBEBEX.One.Compute.StorageLibrary.Azure.MessageQueue
{
    using System.Threading.Tasks;

    using OBBEBEX.One.Compute.Core.Messages;
    using OBBEBEX.One.Compute.Core.ServiceContracts;
    using OBBEBEX.One.Compute.StorageLibrary.Azure.Account;
    using OBBEBEX.One.Compute.StorageLibrary.Azure.Table;
    using OBBEBEX.One.Compute.StorageLibrary.Azure.TableEntityAdapters;
    using OBBEBEX.One.Compute.StorageLibrary.Entities;

    public class AzureScheduleWorkMessageSender : AzureMessageSender<ScheduleWorkMessage>
    {
        private readonly AzureStorageTableHelper<ScheduleWorkToAzureStorageTableEntityAdapter> workToScheduleTable;

        public AzureScheduleWorkMessageSender(string connectionString, ILogger logger) : base(connectionString, logger)
        {
            // One table helper per sender instance, built from the same connection string as the
            // queue.
            this.workToScheduleTable = new AzureStorageTableHelper<ScheduleWorkToAzureStorageTableEntityAdapter>("worktoschedule", new AccountInfo(connectionString));
        }

        public override async Task SendMessageAsync(string messageQueue, ScheduleWorkMessage message)
        {
            await base.SendMessageAsync(messageQueue, message);

            // The adapter's one-argument constructor turns JobId and TaskId into the partition and
            // row keys. For example, job "j1" with work "w3" gives partition "j1" and row "w3".
            var entity = new ScheduleWorkToAzureStorageTableEntityAdapter(
                new ScheduleWorkEntity
                {
                    JobId = message.JobId,
                    TaskId = message.Work.Id
                });

            await this.workToScheduleTable.AddAsync(entity);
        }
    }
}
