/*
 * Holds the status record of one job: identifying fields copied from a Job, progress, accumulated
 * compute seconds, a message, and the state as the integer value of a WorkStatus. Both
 * constructors stamp the start and completion times with the current UTC time and clear the
 * message. The time getters always hand back UTC.
 */
using System;
using OBBEBEX.One.Compute.Core.FlowModel;
using OBBEBEX.One.Compute.Core.ServiceContracts;
using OBBEBEX.One.Compute.Core.Scheduling;

namespace OBBEBEX.One.Compute.StorageLibrary.Entities
{
    public class JobStatusEntity : ICloneable, IJobStatusEntity
    {
        private DateTime startTime;
        private DateTime completionTime;

        public JobStatusEntity()
        {
            this.InitialiseTimeAndMessage();
        }

        public JobStatusEntity(Job job)
        {
            this.UserId = job.UserId;
            this.JobId = job.JobId;
            this.ServiceName = job.ServiceName;
            this.JobName = job.Name;
            this.ClientReference = job.ClientReference;
            this.PoolId = job.PoolId;
            // The cast to FlowModelObject reads EnvironmentId through its indexer; a job that is
            // not a FlowModelObject throws InvalidCastException here.
            this.EnvironmentId = ((FlowModelObject)job)["EnvironmentId"];
            this.InitialiseTimeAndMessage();
        }

        public string UserId { get; set; }

        public string JobId { get; set; }

        public double Progress { get; set; }

        public string ServiceName { get; set; }

        public string PoolId { get; set; }

        public string EnvironmentId { get; set; }

        public string ClientReference { get; set; }

        /// <summary>
        /// The name of job.
        /// </summary>
        public string JobName { get; set; }

        public DateTime StartTime
        {
            get
            {
                // The stored value is kept as given and converted on read. A Utc value comes back
                // unchanged, while a Local or Unspecified one is shifted by the machine's offset,
                // so 12:00 local at UTC+2 reads as 10:00 UTC.
                return this.startTime.ToUniversalTime();
            }

            set
            {
                this.startTime = value;
            }
        }

        public DateTime CompletionTime
        {
            get
            {
                return this.completionTime.ToUniversalTime();
            }

            set
            {
                this.completionTime = value;
            }
        }

        public long TotalComputeSeconds { get; set; }

        public string Message { get; set; }

        public int State { get; set; }

        public void UpdateState(WorkStatus state)
        {
            State = (int)state;
        }

        public virtual object Clone()
        {
            return this.MemberwiseClone();
        }

        private void InitialiseTimeAndMessage()
        {
            this.StartTime = this.CompletionTime = DateTime.UtcNow;
            this.Message = string.Empty;
        }
    }
}
