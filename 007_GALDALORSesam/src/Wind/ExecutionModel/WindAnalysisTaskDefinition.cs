/*
 * Pairs a task name and description with a factory that produces the executable task;
 * WindAnalysisJob reads TaskModel once, when it builds its TaskExecutionJob.
 */
using OBBEBEX.One.TaskExecution.ExecutionModel;
using System;

namespace GALDALOR.Sesam.Wind.ExecutionModel;

/// <summary>
/// Task description
/// </summary>
public class WindAnalysisTaskDefinition
{
    readonly Func<IExecutableTask> taskFactory;

    public WindAnalysisTaskDefinition(string name, string description,
            Func<IExecutableTask> factory)
    {
        Name = name;
        // A null factory is rejected here; TaskModel calls the factory on every read, so each read
        // can yield a separate task.
        taskFactory = factory ?? throw new ArgumentException("Non-null factory is needed");
        Description = description;
    }

    /// <summary>
    /// Task
    /// </summary>
    public IExecutableTask TaskModel => taskFactory();

    /// <summary>
    /// Name of the task definition
    /// </summary>
    public string Name { get; private set; }

    public string Description { get; set; }

    public override string ToString()
    {
        return Name;
    }
}
