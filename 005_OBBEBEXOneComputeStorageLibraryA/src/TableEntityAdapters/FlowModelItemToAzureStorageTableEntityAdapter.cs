/*
 * Adapts a FlowModelItemEntity for Azure table storage by exposing each of its fields as a
 * property that reads and writes straight through to the wrapped Poco. The one-argument
 * constructor derives the keys from the entity itself: the partition key is the job id and the row
 * key is the work item id. The three-argument constructor takes both keys from the caller instead.
 * The DataServiceKey attribute additionally lists ParentId and BatchNumber as key properties.
 */
namespace OBBEBEX.One.Compute.StorageLibrary.Azure.TableEntityAdapters
{
    using System.ComponentModel.DataAnnotations;
    using System.Data.Services.Common;

    using OBBEBEX.One.Compute.StorageLibrary.Azure.Table;
    using OBBEBEX.One.Compute.StorageLibrary.Entities;

    /// <summary>
    /// The flow model item to azure storage table entity adapter.
    /// </summary>
    [DataServiceKey("PartitionKey", "RowKey", "ParentId", "BatchNumber")]
    public class FlowModelItemToAzureStorageTableEntityAdapter : PocoToAzureStorageTableEntityAdapter<FlowModelItemEntity>
    {
        public FlowModelItemToAzureStorageTableEntityAdapter(FlowModelItemEntity poco) : base(poco)
        {
            // Read through the adapter properties, so they come from the Poco. For example, JobId
            // "j1" and WorkItemId "w7" give partition "j1" and row "w7".
            PartitionKey = JobId;
            RowKey = WorkItemId;
        }

        /// <summary>
        /// Keys are taken as given and not checked against JobId or WorkItemId.
        /// </summary>
        public FlowModelItemToAzureStorageTableEntityAdapter(FlowModelItemEntity poco, string partitionKey, string rowKey) : base(poco, partitionKey, rowKey)
        {
        }

        public FlowModelItemToAzureStorageTableEntityAdapter()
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

        public string Tag
        {
            get
            {
                return Poco.Tag;
            }

            set
            {
                Poco.Tag = value;
            }
        }

        public string WorkItemId
        {
            get
            {
                return Poco.WorkItemId;
            }

            set
            {
                Poco.WorkItemId = value;
            }
        }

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

        public int BatchNumber
        {
            get
            {
                return Poco.BatchNumber;
            }

            set
            {
                Poco.BatchNumber = value;
            }
        }

        public byte[] WorkItemContent
        {
            get
            {
                return Poco.WorkItemContent;
            }

            set
            {
                Poco.WorkItemContent = value;
            }
        }

        /// <summary>
        /// Delegates to the entity, so the JSON extraction is defined there, not in the adapter.
        /// </summary>
        public string ExtractWorkItemContentAsJson()
        {
            return Poco.ExtractWorkItemContentAsJson();
        }

        /// <summary>
        /// Returns the Poco that every property here reads from and writes to.
        /// </summary>
        public FlowModelItemEntity GetItemEntity()
        {
            return Poco;
        }
    }
}
