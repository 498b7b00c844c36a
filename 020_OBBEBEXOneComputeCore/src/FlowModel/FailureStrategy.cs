namespace OBBEBEX.One.Compute.Core.FlowModel
{
    /// <summary>
    /// How the scheduler treats a failing work item.
    /// </summary>
    public enum FailureStrategy
    {
        FailOnError
    }
}
