using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace OBBEBEX.One.Compute.Core.FlowModel
{
  /// <summary>
  /// Work whose items run one after another; every constructor starts with SameInput as the data
  /// flow between steps.
  /// </summary>
  [DataContract]
  public class SequentialWork : CompositeWork
  {

    /// <summary>
    /// Initializes a new instance of the <see cref="SequentialWork"/> class.
    /// </summary>
    public SequentialWork()
      : base(false)
    {
      this.DataFlowOptions = ExecutableWorkDataFlowOptions.SameInput;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SequentialWork"/> class.
    /// </summary>
    /// <param name="workItems">The executable work units.</param>
    public SequentialWork(IEnumerable<WorkItem> workItems)
      : base(false, workItems)
    {
      this.DataFlowOptions = ExecutableWorkDataFlowOptions.SameInput;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SequentialWork"/> class.
    /// </summary>
    /// <param name="workItems">The individual tasks of the work.</param>
    public SequentialWork(params WorkItem[] workItems)
      : base(false, workItems)
    {
      this.DataFlowOptions = ExecutableWorkDataFlowOptions.SameInput;
    }

    /// <summary>
    /// Gets the data flow option from this step to the next one.
    /// </summary>
    [DataMember]
    public ExecutableWorkDataFlowOptions DataFlowOptions { get; set; }

    /// <summary>
    /// How output of one step reaches the next: the same input for all, the split items of a
    /// collection, or each output fed to the next step.
    /// </summary>
    public enum ExecutableWorkDataFlowOptions
    {
      SameInput,
      SplitCollection,
      Pipeline
    }
  }
}
