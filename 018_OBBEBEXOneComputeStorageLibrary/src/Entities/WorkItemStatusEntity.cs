/*
 * Holds the status of one work item within a job. The state is stored as the integer value of a
 * WorkStatus, so it can be set either from a WorkStatus through UpdateState or from a raw int
 * through the constructor.
 */
using System;
using OBBEBEX.One.Compute.Core.FlowModel;
using OBBEBEX.One.Compute.Core.ServiceContracts;
using OBBEBEX.One.Compute.Core.Scheduling;

namespace OBBEBEX.One.Compute.StorageLibrary.Entities
{
    public class WorkItemStatusEntity : ICloneable, IWorkItemStatusEntity
    {
        public WorkItemStatusEntity()
        {
        }

        public WorkItemStatusEntity(WorkItemInfo workItemInfo)
        {
            this.JobId = workItemInfo.JobId;
            this.TaskId = workItemInfo.Id;
            this.State = (int)workItemInfo.Status;
            this.Progress = workItemInfo.Progress;
            this.Message = workItemInfo.Message;
            this.ParentId = workItemInfo.ParentId;
            // Only this constructor fills TaskDuration; the field-by-field constructor leaves it
            // at 0.
            this.TaskDuration = workItemInfo.WorkDuration;
        }

        public WorkItemStatusEntity(string jobId, string taskId, int state, double progress, string message, string groupId)
        {
            this.JobId = jobId;
            this.TaskId = taskId;
            this.State = state;
            this.Progress = progress;
            this.Message = message;
            // The groupId argument is stored as ParentId.
            this.ParentId = groupId;
        }

        public string JobId { get; set; }

        public string TaskId { get; set; }

        public string ParentId { get; set; }

        public int State { get; set; }

        public double Progress { get; set; }

        public string Message { get; set; }

        public long TaskDuration { get; set; }

        public virtual object Clone()
        {
            // Shallow copy; every member is a string or a value type, so the copy does not change
            // with the original.
            return MemberwiseClone();
        }

        public void UpdateState(WorkStatus state)
        {
            State = (int)state;
        }
    }
}
