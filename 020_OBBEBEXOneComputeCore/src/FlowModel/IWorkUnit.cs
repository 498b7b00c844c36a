using OBBEBEX.One.Compute.Core.Serialization;

namespace OBBEBEX.One.Compute.Core.FlowModel
{
    /// <summary>
    /// A unit of work as a worker sees it: where it belongs and its input.
    /// </summary>
    public interface IWorkUnit
    {
        string JobId { get; }

        string ParentId { get; }

        T GetInput<T>(ISerializationContext serializationContext = null) where T : class;
    }
}
