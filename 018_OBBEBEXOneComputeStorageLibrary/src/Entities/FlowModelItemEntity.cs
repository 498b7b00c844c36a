/*
 * Flattens a flow model work item into a storable entity. The constructor copies the job id, tag,
 * id, batch number and parent id into plain properties. It stores the whole item as
 * Deflate-compressed JSON in WorkItemContent. ExtractWorkItemContentAsJson undoes only the
 * compression and returns JSON text for a caller to deserialize, or an empty string when no
 * content is set.
 */
using System;
using System.IO;
using System.IO.Compression;
using OBBEBEX.One.Compute.Core.FlowModel;
using Newtonsoft.Json;

namespace OBBEBEX.One.Compute.StorageLibrary.Entities
{
    public class FlowModelItemEntity : ICloneable
    {
        public FlowModelItemEntity()
        {
        }

        public FlowModelItemEntity(IFlowModelItem workItem)
        {
            this.JobId = workItem.JobId;
            this.Tag = workItem.Tag;
            this.WorkItemId = workItem.Id;
            this.BatchNumber = workItem.BatchNumber;
            this.ParentId = workItem.ParentId;

            // Serialize workItem object to JSON and compress it.
            string serializedWorkItem = JsonConvert.SerializeObject(
                workItem,
                new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Objects, DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate });

            using (var outputStream = new MemoryStream())
            {
                using (var compressedStream = new DeflateStream(outputStream, CompressionLevel.Optimal))
                {
                    var streamWriter = new StreamWriter(compressedStream);

                    streamWriter.Write(serializedWorkItem);
                    // The writer is never disposed, so this flush is what pushes its buffered text
                    // into the deflate stream before that stream is closed.
                    streamWriter.Flush();
                }

                // Read only after the deflate stream's using block ends, because disposing that
                // stream writes the final compressed block; ToArray still works on the now closed
                // MemoryStream.
                this.WorkItemContent = outputStream.ToArray();
            }
        }

        public string JobId { get; set; }

        public string Tag { get; set; }

        public string WorkItemId { get; set; }

        public string ParentId { get; set; }

        public int BatchNumber { get; set; }

        public byte[] WorkItemContent { get; set; }

        public virtual object Clone()
        {
            // Shallow copy: the clone shares the same WorkItemContent array.
            return this.MemberwiseClone();
        }

        public string ExtractWorkItemContentAsJson()
        {
            if (this.WorkItemContent == null)
            {
                return string.Empty;
            }

            using (var compressedStream = new MemoryStream(this.WorkItemContent))
            using (var decompressedStream = new DeflateStream(compressedStream, CompressionMode.Decompress))
            using (var streamReader = new StreamReader(decompressedStream))
            {
                return streamReader.ReadToEnd();
            }
        }
    }
}
