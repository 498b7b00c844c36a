namespace OBBEBEX.One.Compute.Core.FlowModel
{
    /// <summary>
    /// The keys under which a flow model item is stored: its job, its own id, its parent and batch.
    /// </summary>
    public interface IFlowModelItem
    {
        string JobId { get; }

        string Id { get; }

        string Tag { get; }

        string ParentId { get; }

        int BatchNumber { get; }
    }
}
