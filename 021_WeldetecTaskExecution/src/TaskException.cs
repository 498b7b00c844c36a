/*
 * Exception that carries the task and execution context it concerns alongside the message and
 * inner exception; both are set once in the constructor and are read-only outside the class.
 */
using System;

namespace Weldetec.TaskExecution
{
    public class TaskException : Exception
    {
        public TaskException(ITask task, IExecutionContext context, string msg, Exception innerException)
            : base(msg, innerException)
        {
            Task = task;
            Context = context;
        }


        public ITask Task
        {
            get;
            private set;
        }
        
        public IExecutionContext Context
        {
            get;
            private set;
        }
    } // class

} // ns
