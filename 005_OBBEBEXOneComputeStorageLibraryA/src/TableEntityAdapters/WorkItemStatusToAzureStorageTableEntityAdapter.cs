/*
 * Adapts a WorkItemStatusEntity for Azure table storage. Each property reads and writes through to
 * the wrapped Poco. The one-argument constructor keys the row by job id (partition) and task id
 * (row), the same pairing used by ScheduleWorkToAzureStorageTableEntityAdapter, while the
 * three-argument constructor accepts explicit keys.
 */
namespace OBBEBEX.One.Compute.StorageLibrary.Azure.TableEntityAdapters
{
    using System.ComponentModel.DataAnnotations;
    using System.Data.Services.Common;

    using OBBEBEX.One.Compute.StorageLibrary.Azure.Table;
    using OBBEBEX.One.Compute.StorageLibrary.Entities;

    /// <summary>
    /// Work item status to a storage table entity adapter.
    /// </summary>
    [DataServiceKey("PartitionKey", "RowKey")]
    public class WorkItemStatusToAzureStorageTableEntityAdapter : PocoToAzureStorageTableEntityAdapter<WorkItemStatusEntity>
    {
        public WorkItemStatusToAzureStorageTableEntityAdapter(WorkItemStatusEntity poco) : base(poco)
        {
            // Read through the adapter properties. For example, JobId "j1" and TaskId "t4" give
            // partition "j1" and row "t4".
            PartitionKey = JobId;
            RowKey = TaskId;
        }

        /// <summary>
        /// Keys are taken as given and not checked against JobId or TaskId.
        /// </summary>
        public WorkItemStatusToAzureStorageTableEntityAdapter(WorkItemStatusEntity poco, string partitionKey, string rowKey) : base(poco, partitionKey, rowKey)
        {
        }

        public WorkItemStatusToAzureStorageTableEntityAdapter()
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

        /// <summary>
        /// ParentId is stored as an ordinary column, not as part of the key, unlike in
        /// FlowModelItemToAzureStorageTableEntityAdapter.
        /// </summary>
        public string ParentId
        {
            get
            {
                return Poco.ParentId;
            }

            set
            {
                Poco.ParentId = value;
            }
        }

        /// <summary>
        /// Kept as a plain int column. Any mapping to named states is left to the entity's users.
        /// </summary>
        public int State
        {
            get
            {
                return Poco.State;
            }

            set
            {
                Poco.State = value;
            }
        }

        public double Progress
        {
            get
            {
                return Poco.Progress;
            }

            set
            {
                Poco.Progress = value;
            }
        }

        public string Message
        {
            get
            {
                return Poco.Message;
            }

            set
            {
                Poco.Message = value;
            }
        }

        /// <summary>
        /// Stored as a long, passed straight through from the entity.
        /// </summary>
        public long TaskDuration
        {
            get
            {
                return Poco.TaskDuration;
            }

            set
            {
                Poco.TaskDuration = value;
            }
        }
    }
}
