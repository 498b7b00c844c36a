/*
 * Names a service and lists the processing capabilities it offers, each a name paired with a
 * Version. Only the capability list is a data member. AddCapability keeps that list free of
 * duplicate name and version pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using OBBEBEX.One.TaskExecution.ExecutionModel;

namespace OBBEBEX.One.TaskExecution
{
  [DataContract]
  public class ServiceProfile
  {
    [DataMember]
    List<ProcessingCapability> _capabilities = null;

    internal ServiceProfile()
    {
      _capabilities = new List<ProcessingCapability>();
    }

    public string Name { get; set; }

    public IEnumerable<ITaskProcessingCapability> Capabilities
    {
      get { return _capabilities.Cast<ITaskProcessingCapability>(); }
    }

    public void AddCapability(string name, Version version)
    {
      // Version's == compares values, so adding "X" with 1.0 twice stores one entry; two null
      // versions also count as equal.
      bool found = _capabilities.Exists(c => c.Name == name && c.SupportedVersion == version);
      if (!found)
        _capabilities.Add(new ProcessingCapability(name, version));
    }

    public class ProcessingCapability : ITaskProcessingCapability
    {
      public ProcessingCapability()
      {
      }

      public ProcessingCapability(string name, Version version)
      {
        Name = name;
        SupportedVersion = version;
      }

      public string Name { get; set; }

      public Version SupportedVersion { get; private set; }

      /// <summary>
      /// Equality accepts any ITaskProcessingCapability, so a requirement of another type matches
      /// when its Name and SupportedVersion agree.
      /// </summary>
      public override bool Equals(object obj)
      {
        if (!(obj is ITaskProcessingCapability))
          return false;

        ITaskProcessingCapability capability = obj as ITaskProcessingCapability;
        return Name == capability.Name && SupportedVersion == capability.SupportedVersion;
      }
    }
  }
}
