/*
 * Base for flow objects that carry a free-form property bag stored as a JObject. Properties and
 * the string indexer both read and write that same JObject. PropertiesContent exposes the bag as
 * Deflate-compressed JSON. The compressed form is built lazily and cached. Assigning it
 * decompresses and parses the bytes into a new JObject and container.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization;

namespace OBBEBEX.One.Compute.Core.FlowModel
{
    [DataContract]
    public abstract class FlowModelObject
    {
        /// <summary>
        /// This is the only serialized form of the bag; the container and the compressed cache are
        /// rebuilt from it.
        /// </summary>
        [DataMember]
        private JObject properties;
        private byte[] propertiesContent;

        protected FlowModelObject() : this(new JObject())
        {
        }

        protected FlowModelObject(JObject properties)
        {
            this.properties = properties;
            this.Properties = new PropertyContainer(this.properties);
        }

        [DataMember]
        public int BatchNumber { get; set; }

        public IPropertyContainer Properties { get; private set; }
        public byte[] PropertiesContent
        {
            // The cache fills on first read; a later change to the properties leaves the cached
            // bytes in place until propertiesContent is cleared.
            get => propertiesContent ?? (propertiesContent = this.GetWorkItemPropertiesAsContent());
            set
            {
                propertiesContent = value; 
                // The bytes are stored first because the extraction reads them back through the
                // getter, which returns them as-is because they are non-null.
                UpdateProperties(ExtractWorkItemPropertiesAsJson());
            }
        }

        public string this[string property]
        {
            get
            {
                if (!properties.ContainsKey(property))
                    return null;
                return properties[property]?.ToString();
            }
            // Clearing the cache makes the next PropertiesContent read recompress the updated bag.
            set { properties[property] = value; propertiesContent = null; }
        }

        [OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            // Properties is not a data member, so after deserialization it is re-wrapped around
            // the restored JObject.
            this.Properties = new PropertyContainer(this.properties);
        }

        internal JObject GetProperties()
        {
            return this.properties;
        }

        protected void UpdateProperties(string json)
        {
            if (json == null)
            {
                json = string.Empty;
            }

            properties = JsonConvert.DeserializeObject<JObject>(json);
            this.Properties = new PropertyContainer(this.properties);
        }

        protected void UpdateProperties(FlowModelObject flowModelObject)
        {
            // The other object's JObject and container are shared, not copied, so later edits on
            // either object show up in both. Reading PropertiesContent forces the other object to
            // build its compressed cache.
            this.properties = flowModelObject.properties;
            this.Properties = flowModelObject.Properties;
            this.propertiesContent = flowModelObject.PropertiesContent;
        }

        private string ExtractWorkItemPropertiesAsJson()
        {
            if (this.PropertiesContent == null)
                return string.Empty;

            using (var memoryStreamPayload = new MemoryStream(this.PropertiesContent))
            {
                using (var decompressStreamPayload = new DeflateStream(memoryStreamPayload, CompressionMode.Decompress))
                using (var reader = new StreamReader(decompressStreamPayload))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        private byte[] GetWorkItemPropertiesAsContent()
        {
            var json = this.GetProperties()?.ToString();
            if (json == null)
                return Array.Empty<byte>();

            using (var memoryStreamPayload = new MemoryStream())
            {
                // The inner using closes the DeflateStream before ToArray, which makes it write
                // its final block; reading the buffer inside the block could return truncated
                // data.
                using (var compressStreamPayload = new DeflateStream(memoryStreamPayload, CompressionLevel.Optimal))
                using (var writer = new StreamWriter(compressStreamPayload))
                {
                    writer.Write(json);
                    writer.Flush();
                }

                return memoryStreamPayload.ToArray();
            }
        }
    }
}
