/*
 * Serializable result record holding its own GUID id, job and parent ids, a tag and a batch
 * number. A private DataContainer holds the application payload.
 */
#nullable enable
using System;
using System.Runtime.Serialization;

using OBBEBEX.One.Compute.Core.Serialization;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace OBBEBEX.One.Compute.Core.FlowModel
{
    [DataContract]
    public class Result : IResult, IFlowModelItem
    {
        public Result()
        {
            // Each new result gets its own GUID string, and WorkItemId returns this same value.
            Id = Guid.NewGuid().ToString();
        }

        public Result(object? applicationResult)
            : this()
        {
            Data = new DataContainer(applicationResult);
        }

        [DataMember]
        public string? JobId { get; set; }

        [DataMember]
        public string? Tag { get; set; }

        public string? WorkItemId => Id;


        /// <summary>
        /// Gets the GUID assigned to the result.
        /// </summary>
        [DataMember, JsonProperty("id")]
        public string Id { get; set; }

        [DataMember]
        public string? ParentId { get; set; }

        [DataMember]
        public int BatchNumber { get; set; }

        /// <summary>
        /// Stays null when the parameterless constructor is used.
        /// </summary>
        [DataMember]
        private DataContainer? Data { get; set; }

        /// <summary>
        /// Returns null when no payload was set.
        /// </summary>
        public T? GetResult<T>(ISerializationContext? serializationContext = null) where T : class => Data?.Get<T>(serializationContext);

        /// <summary>
        /// Needs a payload: when Data is null, reading Content throws.
        /// </summary>
        public JToken GetContent() => Data!.Content;

    }
}
