/*
 * Pairs a job id with a task id; Clone returns a memberwise copy.
 */
using System;

namespace OBBEBEX.One.Compute.StorageLibrary.Entities
{
    public class ScheduleWorkEntity : ICloneable
    {
        public string JobId { get; set; }

        public string TaskId { get; set; }

        public virtual object Clone()
        {
            return MemberwiseClone();
        }
    }
}
