/*
 * Adapts WorkItemProperties for Azure table storage, with each property reading and writing
 * through to the wrapped Poco. The constructor that takes a WorkItemProperties uses the job id as
 * the partition key and the work item id as the row key, so all work items of one job share a
 * partition. ResultStorageType is stored as an int and converted to and from the
 * ResultStorageTypes enum on access.
 */
namespace OBBEBEX.One.Compute.StorageLibrary.Azure.TableEntityAdapters
{
    using System.ComponentModel.DataAnnotations;
    using System.Data.Services.Common;

    using OBBEBEX.One.Compute.Core.JobProperties;
    using OBBEBEX.One.Compute.StorageLibrary.Azure.Table;

    [DataServiceKey("PartitionKey", "RowKey")]
    public class WorkItemPropertiesToAzureStorageTableEntityAdapter : PocoToAzureStorageTableEntityAdapter<WorkItemProperties>
    {
        /// <summary>
        /// Need for extraction
        /// </summary>
        public WorkItemPropertiesToAzureStorageTableEntityAdapter()
        {
        }

        public WorkItemPropertiesToAzureStorageTableEntityAdapter(WorkItemProperties workItemProperties) : base(workItemProperties)
        {
            // Read straight from the argument. For example, job "j1" and item "w2" give partition
            // "j1" and row "w2".
            PartitionKey = workItemProperties.JobId;
            RowKey = workItemProperties.Id;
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

        public string Id
        {
            get
            {
                return Poco.Id;
            }

            set
            {
                Poco.Id = value;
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

        /// <summary>
        /// Exposed as an int so the column holds a number. A C# enum cast accepts any int, so a
        /// stored number outside the enum's named values becomes an unnamed ResultStorageTypes
        /// value rather than an error.
        /// </summary>
        public int ResultStorageType
        {
            get
            {
                return (int)Poco.ResultStorageType;
            }

            set
            {
                Poco.ResultStorageType = (ResultStorageTypes)value;
            }
        }

        public string WorkItemDirectory
        {
            get
            {
                return Poco.WorkItemDirectory;
            }

            set
            {
                Poco.WorkItemDirectory = value;
            }
        }

        /// <summary>
        /// Serialized work item properties, kept as a binary column.
        /// </summary>
        public byte[] PropertiesContent
        {
            get
            {
                return Poco.PropertiesContent;
            }

            set
            {
                Poco.PropertiesContent = value;
            }
        }
    }
}
