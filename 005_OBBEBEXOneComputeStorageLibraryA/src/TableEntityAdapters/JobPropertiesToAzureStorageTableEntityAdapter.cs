/*
 * Adapts JobProperties for Azure table storage, with each property reading and writing straight
 * through to the wrapped Poco. The constructor that takes a JobProperties keys the row by user:
 * the partition key is the user id and the row key is the job id, so all jobs of one user share a
 * partition. The parameterless constructor sets no keys.
 */
namespace OBBEBEX.One.Compute.StorageLibrary.Azure.TableEntityAdapters
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Data.Services.Common;

    using OBBEBEX.One.Compute.Core.JobProperties;
    using OBBEBEX.One.Compute.StorageLibrary.Azure.Table;

    [DataServiceKey("PartitionKey", "RowKey")]
    public class JobPropertiesToAzureStorageTableEntityAdapter : PocoToAzureStorageTableEntityAdapter<JobProperties>
    {
        /// <summary>
        /// Need for extraction
        /// </summary>
        public JobPropertiesToAzureStorageTableEntityAdapter()
        {
        }

        /// <summary>
        /// The keys are read from the argument rather than through the adapter properties. For
        /// example, user "u1" and job "j9" give partition "u1" and row "j9".
        /// </summary>
        public JobPropertiesToAzureStorageTableEntityAdapter(JobProperties jobProperties) : base(jobProperties)
        {
            PartitionKey = jobProperties.UserId;
            RowKey = jobProperties.JobId;
            // Assigns through the property setter, which writes back into the same Poco.
            CreationTimestamp = jobProperties.CreationTimestamp;
        }

        /// <summary>
        /// Reads from and writes to the wrapped object, so assigning it here also changes the
        /// JobProperties instance that was passed in.
        /// </summary>
        public DateTime CreationTimestamp
        {
            get
            {
                return Poco.CreationTimestamp;
            }

            set
            {
                Poco.CreationTimestamp = value;
            }
        }

        public string UserId
        {
            get
            {
                return Poco.UserId;
            }

            set
            {
                Poco.UserId = value;
            }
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

        public string ClientReference
        {
            get
            {
                return Poco.ClientReference;
            }

            set
            {
                Poco.ClientReference = value;
            }
        }

        public string Name
        {
            get
            {
                return Poco.Name;
            }

            set
            {
                Poco.Name = value;
            }
        }

        public string ServiceName
        {
            get
            {
                return Poco.ServiceName;
            }

            set
            {
                Poco.ServiceName = value;
            }
        }

        public string PoolId
        {
            get
            {
                return Poco.PoolId;
            }

            set
            {
                Poco.PoolId = value;
            }
        }

        public string EnvironmentId
        {
            get
            {
                return Poco.EnvironmentId;
            }

            set
            {
                Poco.EnvironmentId = value;
            }
        }

        /// <summary>
        /// Serialized job properties, stored as a binary column next to the plain fields.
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

        /// <summary>
        /// A single string, so any list of tags has to be encoded into one value by the caller.
        /// </summary>
        public string Tags
        {
            get
            {
                return Poco.Tags;
            }

            set
            {
                Poco.Tags = value;
            }
        }
    }
}
