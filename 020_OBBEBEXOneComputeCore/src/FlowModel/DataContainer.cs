using System;
using OBBEBEX.One.Compute.Core.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Runtime.Serialization;

namespace OBBEBEX.One.Compute.Core.FlowModel
{
    /// <summary>
    /// Contains enough information to be serialized
    /// and deserialized using any common DataContract serializer or JSON serializer.
    /// </summary>
    [DataContract]
    public class DataContainer
    {
        /// <summary>
        /// The data constructor writes this into Version. Unwrap reads ContentType only when
        /// Version is 0.
        /// </summary>
        private const int CurrentVersion = 1;
        private object data;

        /// <summary>
        /// Default constructor
        /// </summary>
        public DataContainer()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">The data to store in the container</param>
        public DataContainer(object data, ISerializationContext serializationContext = null)
        {
            this.Version = CurrentVersion;
            this.data = data;
            // A null payload leaves Content and ContentType unset, so Get returns null.
            if (data == null)
            {
                return;
            }
            
            Wrap(data, serializationContext);
        }

        [DataMember]
        public int Version { get; private set; }

        [DataMember]
        public JToken Content { get; set; }

        [DataMember]
        public string ContentType { get; set; }

        /// <summary>
        /// Retrieves the stored data extracted into and object of the given type.
        /// </summary>
        public object Get(ISerializationContext serializationContext = null, Type type = null)
        {
            // The first result is cached. Later calls ignore both the context and the requested
            // type.
            return data ?? (data = Unwrap(serializationContext, type));
        }
     
        /// <summary>
        /// Retrieves the stored data extracted into and object of requested type.
        /// </summary>
        /// <typeparam name="T">The type of the output object</typeparam>
        public T Get<T>(ISerializationContext serializationContext = null) where T : class
        {
            // The "as" cast gives null when the stored data is not a T, rather than throwing.
            return this.Get(serializationContext, typeof(T)) as T;
        }

        private void Wrap(object o, ISerializationContext serializationContext = null)
        {
            // The assembly-qualified type name is always recorded, even though only version 0
            // content reads it back.
            ContentType = o.GetType().AssemblyQualifiedName;
            var serializer = serializationContext?.GetJsonSerializer();
            if (serializer != null)
            {
                // A context serializer replaces the default settings below entirely.
                Content = JToken.FromObject(o, serializer);
            }
            else
            {
                // Serialize to json with json.NET
                var jsonSettings = new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.Objects,
                    DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate
                };
                
                // Objects carry embedded type names, and default-valued members are left out of
                // the JSON.
                var serialized = JsonConvert.SerializeObject(o, jsonSettings);
                Content = JToken.Parse(serialized);
            }
        }

        private object Unwrap(ISerializationContext serializationContext, Type type)
        {
            var serializer = serializationContext?.GetJsonSerializer() ?? JsonSerializer.Create(new JsonSerializerSettings()
            {
                TypeNameHandling = TypeNameHandling.Objects,
                DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate
            });         
            
            // Current-version content skips ContentType and is read back as object through the
            // serializer's own type handling.
            if (Version == 0 && !string.IsNullOrEmpty(ContentType))
            {
                var typeFromContent = Type.GetType(ContentType);
                // The stored type wins when it fits the requested type. Otherwise the requested
                // type is used. With no requested type, the call falls through to object.
                if (typeFromContent != null && type != null && type.IsAssignableFrom(typeFromContent))
                {
                    return Content?.ToObject(typeFromContent, serializer);
                }
                else if (type != null)
                {
                    return Content?.ToObject(type, serializer);
                }
            }

            return Content?.ToObject<object>(serializer);
        }
    }
}
