namespace OBBEBEX.One.Compute.Core.FlowModel
{
    /// <summary>
    /// When the reduction task of a parallel work runs.
    /// </summary>
    public enum ReductionCondition
    {
    }
}
