/*
 * Adapts a ScheduleWorkEntity for Azure table storage. The one-argument constructor keys the row
 * by job id (partition) and task id (row), and both properties read and write through to the
 * wrapped Poco. AzureScheduleWorkMessageSender builds instances this way, with TaskId set to the
 * scheduled work's id.
 */
namespace OBBEBEX.One.Compute.StorageLibrary.Azure.TableEntityAdapters
{
    using System.ComponentModel.DataAnnotations;
    using System.Data.Services.Common;

    using OBBEBEX.One.Compute.StorageLibrary.Azure.Table;
    using OBBEBEX.One.Compute.StorageLibrary.Entities;

    /// <summary>
    /// The schedule work to azure storage table entity adapter.
    /// </summary>
    [DataServiceKey("PartitionKey", "RowKey")]
    public class ScheduleWorkToAzureStorageTableEntityAdapter : PocoToAzureStorageTableEntityAdapter<ScheduleWorkEntity>
    {
        public ScheduleWorkToAzureStorageTableEntityAdapter(ScheduleWorkEntity poco) : base(poco)
        {
            // For example, JobId "j1" and TaskId "t4" give partition "j1" and row "t4".
            PartitionKey = JobId;
            RowKey = TaskId;
        }

        /// <summary>
        /// Keys are taken as given and not derived from the entity.
        /// </summary>
        public ScheduleWorkToAzureStorageTableEntityAdapter(ScheduleWorkEntity poco, string partitionKey, string rowKey) : base(poco, partitionKey, rowKey)
        {
        }

        public ScheduleWorkToAzureStorageTableEntityAdapter()
        {
        }

        public string JobId
        {
            get
            {
                return Poco.JobId;
            }

            set
            {
                Poco.JobId = value;
            }
        }

        public string TaskId
        {
            get
            {
                return Poco.TaskId;
            }

            set
            {
                Poco.TaskId = value;
            }
        }
    }
}
