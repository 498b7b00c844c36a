/*
 * An exception that keeps the failing task and its scope alongside the message and inner
 * exception; both are set only by the constructor.
 */
using System;

namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    public class TaskException : Exception
    {
        public TaskException(IExecutableTask task, IScope scope, string msg, Exception innerException) : base(msg, innerException)
        {
            this.Task = task;
            this.Scope = scope;
        }
        public IExecutableTask Task { get; private set; }
        public IScope Scope { get; private set; }
    }
}
