/*
 * Base exception for task execution failures; ExecutionEvent holds the related event when set.
 */
using System;
using Weldetec.TaskExecution;

namespace OBBEBEX.One.TaskExecution
{
  public class TaskExecutionException : ApplicationException
  {
    public TaskExecutionException(string msg)
      : base(msg)
    {
    }

    public TaskExecutionEvent ExecutionEvent { get; set; }
  }
}
