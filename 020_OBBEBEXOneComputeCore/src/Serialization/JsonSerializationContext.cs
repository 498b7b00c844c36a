/*
 * A serialization context backed by DataContractJsonSerializer that builds a new serializer for
 * the requested type on each call. The byte-array overload decodes the bytes to a string, and the
 * string overload re-encodes that as UTF-8 before the stream overload reads it. All members are
 * virtual, and GetContentType reports JSON.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace OBBEBEX.One.Compute.Core.Serialization
{
    public class JsonSerializationContext : ISerializationContext
    {
        /// <inheritdoc />
        public virtual T Deserialize<T>(Stream stream)
        {
            Type objType = typeof(T);
            var serializer = new DataContractJsonSerializer(objType);
            T obj = (T)serializer.ReadObject(stream);
            return obj;
        }

        /// <inheritdoc />
        public virtual T Deserialize<T>(byte[] streamContents)
        {
            // StreamReader detects a byte order mark and otherwise reads the bytes as UTF-8.
            StreamReader rdr = new StreamReader(new MemoryStream(streamContents));
            string str = rdr.ReadToEnd();
            return Deserialize<T>(str);
        }

        /// <inheritdoc />
        public virtual T Deserialize<T>(string jsonString)
        {
            byte[] jsonbytes = Encoding.UTF8.GetBytes(jsonString);
            return Deserialize<T>(new MemoryStream(jsonbytes));
        }

        /// <inheritdoc />
        public virtual void Serialize<T>(Stream stream, T obj)
        {
            Type objType = typeof(T);
            var serializer = new DataContractJsonSerializer(objType);
            serializer.WriteObject(stream, obj);
        }

        /// <inheritdoc />
        public virtual string GetContentType()
        {
            return "application/json";
        }
    }
}
