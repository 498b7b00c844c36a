namespace OBBEBEX.One.Compute.Core.FlowModel
{
    /// <summary>
    /// The result of a work unit, as handed to the workers that depend on it.
    /// </summary>
    public interface IResult
    {
    }
}
