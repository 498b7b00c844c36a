/*
 * Serializable scheduling settings whose defaults are zero task retries, work-unit batches of one,
 * and FailOnError as the failure strategy.
 */
using System.Runtime.Serialization;

namespace OBBEBEX.One.Compute.Core.FlowModel
{
  [DataContract]
  public class SchedulingOptions
  {
    [DataMember]
    public int MaxTaskRetryCount { get; set; }
    [DataMember]
    public int WorkUnitBatchSize { get; set; } = 1;

    [DataMember] public FailureStrategy FailureStrategy { get; set; } = FailureStrategy.FailOnError;
  }
}
