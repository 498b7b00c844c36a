/*
 * Writes an object to a stream as UTF-8 JSON with Newtonsoft.Json, using the given settings or the
 * defaults.
 */
using System.IO;
using System.Text;
using Newtonsoft.Json;
namespace OBBEBEX.One.Compute.Core.Utilities
{

    public static class StreamHelper
    {
        public static void Serialize(object @object, Stream stream, bool leaveOpen = false, JsonSerializerSettings serializerSettings = null)
        {
            // Disposing the writer flushes it and closes the stream unless leaveOpen is true.
            using (var writer = new StreamWriter(stream, Encoding.UTF8, 1024, leaveOpen))
            {
                var serializer = JsonSerializer.Create(serializerSettings);
                serializer.Serialize(writer, @object);
            }
        }
    }
}
