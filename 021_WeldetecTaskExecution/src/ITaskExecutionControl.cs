/*
 * Job-level control contract: suspend, resume and abort execution behind a settable abort flag,
 * and add, remove, list and query breakpoints addressed by a task id plus a breakpoint id.
 */
using System.Collections.Generic;

namespace Weldetec.TaskExecution
{
    public interface ITaskExecutionControl
    {
        bool IsAborted
        {
            get;
            set;
        }

        void SuspendTaskExecution();

        void ResumeTaskExecution();

        void AbortTaskExecution();

        void AddBreakpoint(string taskId, string breakpointId);

        void RemoveBreakpoint(string taskId, string breakpointId);

        IList<string> Breakpoints
        {
            get;
        }

        bool BreakpointIsSet(string taskId, string breakpointId);
    }
}
