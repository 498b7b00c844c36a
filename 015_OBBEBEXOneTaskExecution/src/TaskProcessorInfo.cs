/*
 * Data-contract record of a task processor's id, state and state description.
 */
using System.Runtime.Serialization;

namespace OBBEBEX.One.TaskExecution
{
  [DataContract]
  public class TaskProcessorInfo
  {
    [DataMember] public string ProcessorId;
    [DataMember] public TaskProcessorState State;
    [DataMember] public string StateInfo;
  }
}
