/*
 * Pairs a work item id with the URI of its storage container.
 */
namespace OBBEBEX.One.Compute.Core.FlowModel
{
  public class WorkItemStorageInfo
  {
    public string WorkItemId { get; set; }
    public string ContainerUri { get; set; }
  }
}
