using OBBEBEX.One.Compute.Core.Serialization;

namespace OBBEBEX.One.Compute.Core.FlowModel
{
    /// <summary>
    /// Carries a nested work item to be executed.
    /// </summary>
    public interface IExecutableWorkContainer
    {
        WorkItem GetExecutableWork(ISerializationContext serializationContext = null);
    }
}
