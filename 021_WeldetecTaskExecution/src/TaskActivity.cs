/*
 * Base types for work that tasks run. Before its step runs, each activity polls the execution
 * context for abort and then suspension. Atomic activities poll again afterwards. The checks act
 * only when the context implements ITaskContextCoordination; any other context skips them.
 * Subclasses supply ExecuteActivity or PreExecute and PostExecute.
 */
namespace Weldetec.TaskExecution
{
  using System;
  using Weldetec.Framework;

  public abstract class TaskActivity : PersistentItem, ITaskActivity
  {
    protected TaskActivity()
    {
    }

    protected void CheckIfSuspendedOrAborted(IExecutionContext context)
    {
      var ptset = context as ITaskContextCoordination;
      if (ptset != null)
      {
        // Abort is tested before suspension.
        ptset.ExitIfJobIsAborted();
        ptset.WaitIfJobIsSuspended();
      }
    }
  }

  public abstract class AtomicTaskActivity : TaskActivity, IAtomicTaskActivity
  {
    protected AtomicTaskActivity()
    {
    }

    public virtual Boolean CanExecute(IExecutionContext context)
    {
      return true;
    }

    public void Execute(ITask spawningTask, IExecutionContext context)
    {
      // Polling on both sides lets an abort or suspension raised while the activity ran be seen
      // before Execute returns.
      CheckIfSuspendedOrAborted(context);
      ExecuteActivity(spawningTask, context);
      CheckIfSuspendedOrAborted(context);
    }

    protected abstract void ExecuteActivity(ITask spawningTask, IExecutionContext context);
  }

  public abstract class CompositeActivity : TaskActivity, ICompositeTaskActivity
  {
    protected CompositeActivity()
    {
    }

    public void BeforeExecute(ITask spawningTask, IExecutionContext context)
    {
      // Composite activities poll only before their Pre and Post steps, not after them. The child
      // hooks below do nothing unless overridden.
      CheckIfSuspendedOrAborted(context);
      PreExecute(spawningTask, context);
    }

    protected abstract void PreExecute(ITask spawningTask, IExecutionContext context);

    public void AfterExecute(ITask spawningTask, IExecutionContext context)
    {
      CheckIfSuspendedOrAborted(context);
      PostExecute(spawningTask, context);
    }

    protected abstract void PostExecute(ITask spawningTask, IExecutionContext context);

    public virtual void PreProcessChildTask(ITask spawningTask, ITask childTask,
      IExecutionContext currentActivityContext, IExecutionContext childActivityContext)
    {
    }

    public virtual void PostProcessChildTask(ITask spawningTask, ITask childTask,
      IExecutionContext currentActivityContext, IExecutionContext childActivityContext)
    {
    }
  }

  public class AbortedTaskExecutionException : Exception
  {
    public AbortedTaskExecutionException(string msg, ITask abortedTask) : base(msg)
    {
      AbortedTask = abortedTask;
    }

    public AbortedTaskExecutionException(string msg, ITask abortedTask, Exception innerException) : base(msg, innerException)
    {
      AbortedTask = abortedTask;
    }

    /// <summary>
    /// This constructor leaves AbortedTask null.
    /// </summary>
    internal AbortedTaskExecutionException(string msg) : base(msg)
    {
    }

    public ITask AbortedTask { get; private set; }
  }
}
