/*
 * Records which service a job should be bound to, by service name unless changed, and gathers the
 * capabilities its tasks require. The internal Job link must be set before serialization for
 * anything to be gathered. When it is set, the data-contract OnSerializing hook inspects the job's
 * executable task. It records each distinct non-null RequiredCapability of every
 * ExecutableTaskBase the inspection reports.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using OBBEBEX.One.TaskExecution.ExecutionModel;

namespace OBBEBEX.One.TaskExecution
{
  [DataContract]
  public class JobProcessingProfile
  {
    /// <summary>
    /// Filled only by OnSerializing; the field itself is not a data member.
    /// </summary>
    List<ITaskProcessingCapabilityRequirement> _capabilityRequirements = null;

    internal JobProcessingProfile()
    {
      ServiceBindingMethod = ServiceBindingMethod.BindByServiceName;
      _capabilityRequirements = new List<ITaskProcessingCapabilityRequirement>();
    }

    internal TaskExecutionJob Job { get; set; }

    [DataMember]
    public ServiceBindingMethod ServiceBindingMethod { get; set; }

    [DataMember]
    public string ServiceName { get; set; }

    public IEnumerable<ITaskProcessingCapabilityRequirement> ProcessingRequirements
    {
      get { return _capabilityRequirements; }
    }

    [OnSerializing]
    void OnSerializing(StreamingContext streamingContext)
    {
      // Analyze the underlying task for task requirements

      if (Job == null)
        return;

      // Tasks that do not implement IInspectable<IExecutableTask> contribute no requirements.
      IExecutableTask task = Job.ExecutableTask;
      if (task != null && task is IInspectable<IExecutableTask>)
      {
        (task as IInspectable<IExecutableTask>).Inspect(
        t =>
        {
          // Build required capabilities
          if (t is ExecutableTaskBase)
          {
            ExecutableTaskBase executable = t as ExecutableTaskBase;
            if (executable.RequiredCapability != null)
            {
              // Contains uses the requirement's Equals, so a capability seen on several tasks, or
              // again on a later serialization, is stored once.
              if (!_capabilityRequirements.Contains(executable.RequiredCapability))
              {
                _capabilityRequirements.Add(executable.RequiredCapability);
              }
            }
          }
          return true;
        });
      }
    }
  }
}
