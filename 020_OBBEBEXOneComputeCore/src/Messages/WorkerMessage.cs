using System.Runtime.Serialization;
using OBBEBEX.One.Compute.Core.FlowModel;

namespace OBBEBEX.One.Compute.Core.Messages
{
    /// <summary>
    /// Represents the message to be sent over the worker message queue.
    /// </summary>
    /// <remarks>
    /// It is important that the message can be completely restored using the properties.
    /// If this changes then a change is required to the <see cref="WorkItem"/> class to preserve 
    /// the state. Only <see cref="string"/>, primitive, <see cref="System.Uri"/> and <see cref="System.Threading.Tasks.Task"/>
    /// types are supported at this moment.
    /// </remarks>
    [DataContract]
    public class WorkerMessage
    {
        /// <summary>
        /// The message must be fully restorable from these members, so a new member needs a
        /// matching data member.
        /// </summary>
        [DataMember]
        public string JobId { get; set; }

        [DataMember]
        public WorkItem Work { get; set; }
    }
}
