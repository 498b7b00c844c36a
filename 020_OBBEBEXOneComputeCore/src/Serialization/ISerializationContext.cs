using System.IO;
using Newtonsoft.Json;

namespace OBBEBEX.One.Compute.Core.Serialization
{
    /// <summary>
    /// Serializes and deserializes the data carried by flow model objects.
    /// </summary>
    public interface ISerializationContext
    {
        T Deserialize<T>(Stream stream);

        T Deserialize<T>(byte[] streamContents);

        T Deserialize<T>(string jsonString);

        void Serialize<T>(Stream stream, T obj);

        string GetContentType();

        /// <summary>
        /// The Json.NET serializer that data containers use; null lets them use their own default
        /// settings.
        /// </summary>
        JsonSerializer GetJsonSerializer() => null;
    }
}
