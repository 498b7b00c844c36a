/*
 * Fixes the wrapper's inner context to BasicTaskExecutionContext so subclasses need no type
 * argument.
 */
using Weldetec.TaskExecution;

namespace OBBEBEX.One.TaskExecution
{
    public abstract class TaskExecutionContextBase : TaskExecutionContextBase<BasicTaskExecutionContext>
    {
    }
}
