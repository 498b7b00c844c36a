/*
 * A data contract that carries one WorkItem together with the id of the job it belongs to.
 */
using System.Runtime.Serialization;
using OBBEBEX.One.Compute.Core.FlowModel;

namespace OBBEBEX.One.Compute.Core.Messages
{
    [DataContract]
    public class ScheduleWorkMessage
    {
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public WorkItem Work { get; set; }
    }
}
