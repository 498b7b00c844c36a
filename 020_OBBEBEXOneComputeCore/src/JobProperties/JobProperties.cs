/*
 * A serializable snapshot of a job's identifying fields. It is built from a Job by copying the
 * user, job id, client reference, name, service, pool, environment and tags, and by stamping the
 * UTC creation time, while the base FlowModelObject is given the job's properties.
 * JobPropertiesSegment pairs an array of these snapshots with a continuation token string.
 */
using System;
using System.Runtime.Serialization;
using OBBEBEX.One.Compute.Core.FlowModel;

namespace OBBEBEX.One.Compute.Core.JobProperties
{
    [DataContract]
    public class JobProperties : FlowModelObject
    {
        public JobProperties()
        {
        }

        public JobProperties(Job job) : base(job.GetProperties())
        {
            // The timestamp records when this snapshot was made, not anything read from the job.
            CreationTimestamp = DateTime.UtcNow;
            UserId = job.UserId;
            JobId = job.JobId;
            ClientReference = job.ClientReference;
            Name = job.Name;
            ServiceName = job.ServiceName;
            PoolId = job.PoolId;
            // EnvironmentId is read through the job's indexer by key rather than from a typed
            // property.
            EnvironmentId = job["EnvironmentId"];
            Tags = job.Tags;
        }

        [DataMember]
        public DateTime CreationTimestamp { get; set; }

        [DataMember]
        public string UserId { get; set; }

        [DataMember]
        public string JobId { get; set; }

        [DataMember]
        public string ClientReference { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string ServiceName { get; set; }

        [DataMember]
        public string PoolId { get; set; }

        [DataMember]
        public string EnvironmentId { get; set; }

        [DataMember]
        public string Tags { get; set; }
    }

    public class JobPropertiesSegment
    {
        public JobProperties[] JobProperties { get; set; }
        public string ContinuationToken { get; set; }
    }
}
