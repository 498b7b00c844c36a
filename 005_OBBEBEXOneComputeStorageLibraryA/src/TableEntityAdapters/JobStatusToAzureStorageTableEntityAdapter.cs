/*
 * Adapts a JobStatusEntity for Azure table storage, with each property reading and writing through
 * to the wrapped Poco. The one-argument constructor keys the row by user id (partition) and job id
 * (row), the same pairing used by JobPropertiesToAzureStorageTableEntityAdapter. The
 * three-argument constructor accepts explicit keys instead. Progress, state, compute time and
 * start and completion times are kept as plain columns that can be updated in place.
 */
namespace OBBEBEX.One.Compute.StorageLibrary.Azure.TableEntityAdapters
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Data.Services.Common;

    using OBBEBEX.One.Compute.StorageLibrary.Azure.Table;
    using OBBEBEX.One.Compute.StorageLibrary.Entities;

    [DataServiceKey("PartitionKey", "RowKey")]
    public class JobStatusToAzureStorageTableEntityAdapter : PocoToAzureStorageTableEntityAdapter<JobStatusEntity>
    {
        public JobStatusToAzureStorageTableEntityAdapter(JobStatusEntity poco) : base(poco)
        {
            // Both keys are read through the adapter properties, so they reflect the Poco's values
            // at construction. Changing UserId or JobId later does not move the keys.
            PartitionKey = UserId;
            RowKey = JobId;
        }

        /// <summary>
        /// Keys are taken as given, for example when rebuilding a row whose keys are already known,
        /// and are not checked against UserId or JobId.
        /// </summary>
        public JobStatusToAzureStorageTableEntityAdapter(JobStatusEntity poco, string partitionKey, string rowKey) : base(poco, partitionKey, rowKey)
        {
        }

        public JobStatusToAzureStorageTableEntityAdapter()
        {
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

        /// <summary>
        /// A double on the entity, stored unchanged. This adapter applies no range check.
        /// </summary>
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

        public string JobName
        {
            get
            {
                return Poco.JobName;
            }

            set
            {
                Poco.JobName = value;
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
        /// Kept as a long, so large accumulated totals fit without overflow at int range.
        /// </summary>
        public long TotalComputeSeconds
        {
            get
            {
                return Poco.TotalComputeSeconds;
            }

            set
            {
                Poco.TotalComputeSeconds = value;
            }
        }

        public DateTime StartTime
        {
            get
            {
                return Poco.StartTime;
            }

            set
            {
                Poco.StartTime = value;
            }
        }

        public DateTime CompletionTime
        {
            get
            {
                return Poco.CompletionTime;
            }

            set
            {
                Poco.CompletionTime = value;
            }
        }
    }
}
