using System;
using OBBEBEX.One.Compute.Core.FlowModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace OBBEBEX.One.Compute.StorageLibrary.Services
{
    /// <summary>
    /// Binds only types of the flow model assembly, the ones stored work items and results are
    /// written with, so a type name in the JSON cannot create any other type.
    /// </summary>
    public class FlowModelSerializationBinder : DefaultSerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (assemblyName != typeof(IFlowModelItem).Assembly.GetName().Name)
                throw new JsonSerializationException($"Type '{typeName}, {assemblyName}' is not a flow model type.");

            return base.BindToType(assemblyName, typeName);
        }
    }
}
