/*
 * A task that depends on a set of other tasks, with a completion mode that defaults to All unless
 * given or set.
 */
namespace Weldetec.Framework
{
  using System;
  using System.Collections.Generic;
  using Weldetec.TaskExecution;

  [Serializable]
  public class CompleteDependentTask : Task, ITaskCompletion
  {
    private CompletionType _completionType = CompletionType.All;

    public CompleteDependentTask()
    {
    }

    public CompleteDependentTask(CompletionType completionType)
    {
      _completionType = completionType;
    }

    public CompletionType Type
    {
      get { return _completionType; }
      set { _completionType = value; }
    }

    public void DependsOn(IEnumerable<ITask> tasks, IExecutionContext context)
    {
      // Each task is registered through the inherited single-task DependsOn, in enumeration order.
      foreach (var task in tasks)
        DependsOn(task);
    }
  }
}
