using System;
using System.Collections.Generic;
using System.Linq;

using OBBEBEX.One.Compute.Core.Serialization;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using System.Runtime.Serialization;

namespace OBBEBEX.One.Compute.Core.FlowModel
{
  /// <summary>
  /// A single unit of work; it has no descendants and carries its input, optional wrapped work and
  /// file transfers.
  /// </summary>
  [DataContract]
  public class WorkUnit : WorkItem, IWorkUnit, IExecutableWorkContainer
  {
    [DataMember]
    private readonly DataContainer executableWorkContainer;

    [DataMember]
    private string workingDirectory;

    /// <summary>
    /// Gets or sets the time interval in seconds between queries for the status of this task.
    /// </summary>
    /// <value>The default value is 10 seconds.</value>
    /// <remarks>
    /// Use higher values when a single task takes several minutes
    /// or when the queries are using up too much network bandwidth.
    /// </remarks>
    public int StatusUpdateFrequency { get; set; } = 10;

    /// <summary>
    /// Initializes a new instance of the <see cref="WorkUnit"/> class.
    /// </summary>
    public WorkUnit()
    {
      // New units are normal tasks with empty input file and dependency lists, so callers can add
      // items without null checks.
      this.TaskRole = TaskRoles.Normal;
      this.InputFiles = new List<string>();
      this.Dependencies = new List<string>();
    }

    public WorkUnit(object input, ISerializationContext serializationContext = null)
      : this()
    {
      this.Data = new DataContainer(input, serializationContext);
    }

    /// <summary>
    /// Stores both the input and a nested work item; only this constructor sets the executable work
    /// container.
    /// </summary>
    public WorkUnit(object input, WorkItem executableWork, ISerializationContext serializationContext = null)
      : this()
    {
      this.Data = new DataContainer(input, serializationContext);
      this.executableWorkContainer = new DataContainer(executableWork, serializationContext);
    }

    /// <summary>
    /// The alias (a local name) for this task. This must be unique within the job.
    /// </summary>
    /// <value>The Id is used for the working directory and for the filenames of the input and result files.</value>
    public string Alias
    {
      get
      {
        // A job preparation task always uses the fixed alias, so its working directory and file
        // names are the same in every job.
        return this.TaskRole == TaskRoles.JobPreparationTask
          ? "jobpreparation"
          : this.Id;
      }
    }

    /// <summary>
    /// True only when a working directory was set explicitly.
    /// </summary>
    public bool RunsInPlace => this.workingDirectory != null;

    /// <summary>
    /// Gets or sets the working directory.
    /// </summary>
    /// <value>The working directory.</value>
    /// <remarks>
    /// <para>If we do not have full control over the working directory of a work unit, we can set it explicitly.
    /// We set the option when we require special treatment, e.g. to let the OS run the work unit in the application
    /// folder or in a folder which needs to keep its name.</para>
    /// <para>We do not expect that this changes the behavior of any other functionality. It may impact performance.</para>
    /// </remarks>
    public string WorkingDirectory
    {
      // Without an explicit value the alias is used, which is the id for normal tasks.
      get { return this.workingDirectory ?? this.Alias; }
      set { this.workingDirectory = value; }
    }

    /// <summary>
    /// Gets or sets the id assigned by the scheduling system. Used internally.
    /// </summary>
    public string SchedulerId { get; set; }

    [DataMember]
    public List<string> Dependencies { get; set; }

    [DataMember]
    public string Command { get; set; }

    [DataMember]
    public string ExecutablePath { get; set; }

    [DataMember]
    public string Request{ get; set; }

    [DataMember]
    public string ServiceName { get; set; }

    [DataMember]
    public List<string> InputFiles { get; set; }

    [DataMember]
    public FlowModel.DataTransfer.FileTransferSpecification[] InputFileSpecifications { get; set; }

    [DataMember]
    public FlowModel.DataTransfer.FileTransferSpecification[] OutputFileSpecifications { get; set; }

    [DataMember]
    public TaskRoles TaskRole { get; set; }

    [DataMember]
    public string WorkerContractName { get; set; }

    [DataMember]
    public string WorkerAssemblyFileName { get; set; }

    [DataMember]
    private DataContainer Data { get; set; }

    /// <summary>
    /// Gets the work item.
    /// </summary>
    /// <returns></returns>
    public WorkItem GetExecutableWork(ISerializationContext serializationContext = null)
    {
      // Throws unless the unit was built with the constructor that takes executable work.
      return this.executableWorkContainer.Get<WorkItem>(serializationContext);
    }

    /// <summary>
    /// Throws when the unit was built without input, since Data is then null.
    /// </summary>
    public T GetInput<T>(ISerializationContext serializationContext = null) where T : class => this.Data.Get<T>(serializationContext);

    public override IEnumerable<WorkItem> GetDescendants()
    {
      //If this is a simple work unit - there are no sub elements
      yield break;
    }

    /// <summary>
    /// Dependencies are stored by id; a list cleared to null is recreated and an id already present
    /// is skipped, so no duplicates arise.
    /// </summary>
    public void AddDependency(WorkUnit dependency)
    {
      if (this.Dependencies == null)
        this.Dependencies = new List<string>();

      if (this.Dependencies.Contains(dependency.Id))
        return;

      this.Dependencies.Add(dependency.Id);
    }

    public void AddDependencies(params WorkUnit[] dependencies)
    {
      foreach (var dependency in dependencies)
      {
        this.AddDependency(dependency);
      }
    }

    /// <summary>
    /// Throws when the unit has no input data.
    /// </summary>
    public JToken GetContent() => this.Data.Content;
  }
}
