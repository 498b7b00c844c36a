/*
 * Completion setting of None, One or All, plus a call registering, within a context, the tasks it
 * depends on.
 */
using System.Collections.Generic;

namespace Weldetec.TaskExecution
{
    public interface ITaskCompletion
    {
        CompletionType Type
        {
            get;
            set;
        }

        void DependsOn(IEnumerable<ITask> tasks, IExecutionContext context);

    } // interface

} // ns
