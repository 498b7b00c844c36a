/*
 * Gives derived storage services two JSON helpers: a static reader that turns JSON text into a
 * flow model item, and a serializer factory that applies the binder given at construction, if any.
 */
using OBBEBEX.One.Compute.Core.FlowModel;
using OBBEBEX.One.Compute.Core.ServiceContracts;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace OBBEBEX.One.Compute.StorageLibrary.Services
{
    public abstract class StorageFlowModelService
    {
        private readonly ISerializationBinder serializationBinder;

        protected StorageFlowModelService(ISerializationBinder serializationBinder = null)
        {
            // May be null, in which case GetSerializer builds a serializer with no custom binder.
            this.serializationBinder = serializationBinder;
        }

        protected static TFlowModelItem DeserializeObjectFromJson<TFlowModelItem>(string workItemJson, JsonSerializerSettings serializerSettings = null)
        {
            // Used only when the caller passes no settings; these read type names on every object
            // through FlowModelSerializationBinder and fill members absent from the JSON with
            // their declared default values.
            JsonSerializerSettings CreateDefaultSerializerSettings() => new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Objects, DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate, SerializationBinder = new FlowModelSerializationBinder() };

            // Being static, this never sees the instance binder.
            return JsonConvert.DeserializeObject<TFlowModelItem>(workItemJson, serializerSettings ?? CreateDefaultSerializerSettings());
        }

        protected JsonSerializer GetSerializer()
        {
            if (serializationBinder != null)
            {
                // Auto writes type names only where a value's runtime type differs from its
                // declared type.
                return new JsonSerializer
                {
                    TypeNameHandling = TypeNameHandling.Auto,
                    SerializationBinder = serializationBinder
                };
            }

            return new JsonSerializer
            {
                TypeNameHandling = TypeNameHandling.Auto
            };
        }
    }
}
