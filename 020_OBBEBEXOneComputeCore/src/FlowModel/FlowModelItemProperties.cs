/*
 * Captures a flow item's identity and position once, as read-only values, for code that only needs
 * the IFlowModelItem view.
 */
namespace OBBEBEX.One.Compute.Core.FlowModel
{
    public class FlowModelItemProperties : IFlowModelItem
    {
        public FlowModelItemProperties(string jobId, string id, string tag, string parentId, int batchNumber)
        {
            this.JobId = jobId;
            Id = id;
            Tag = tag;
            ParentId = parentId;
            BatchNumber = batchNumber;
        }

        public string JobId { get; }

        public string Id { get; }

        public string Tag { get; }

        public string ParentId { get; }

        public int BatchNumber { get; }
    }
}
