/*
 * Status snapshot of one work item: ids linking it to its job and parent, progress, a status that
 * is None until set, a message, a duration and nested error entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBBEBEX.One.Compute.Core.Scheduling;


namespace OBBEBEX.One.Compute.Core.FlowModel
{
  public class WorkItemInfo
  {
    public string Id { get; set; }
    public string ParentId { get; set; }
    public string JobId { get; set; }
    public double Progress { get; set; }
    public WorkStatus Status { get; set; } = WorkStatus.None;
    public string Message { get; set; }

    public long WorkDuration { get; set; }

    public List<WorkItemInfo> WorkItemErrorInfo { get; set; }

    /// <summary>
    /// Create a copy of this work item info
    /// </summary>
    /// <returns></returns>
    public WorkItemInfo Clone()
    {
      // Error entries are cloned recursively, so the copy shares no nested WorkItemInfo objects.
      // An empty list becomes null in the copy rather than an empty list.
      List<WorkItemInfo> errorInfoClone = null;
      if (this.WorkItemErrorInfo != null && this.WorkItemErrorInfo.Any())
      {
        errorInfoClone =
          this.WorkItemErrorInfo.Select(ei => ei.Clone()).
            ToList();
      }

      return new WorkItemInfo()
      {
        Id = this.Id,
        JobId = this.JobId,
        ParentId = this.ParentId,
        Message = this.Message,
        Progress = this.Progress,
        Status = this.Status,
        WorkDuration = this.WorkDuration,
        WorkItemErrorInfo = errorInfoClone
      };
    }
  }
}
