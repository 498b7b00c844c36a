/*
 * Contract for a yes-or-no test evaluated against an execution context.
 */
namespace Weldetec.TaskExecution
{
    public interface IExecutionCondition
    {
        bool IsTrue(IExecutionContext context);
    } // interface
} // ns
