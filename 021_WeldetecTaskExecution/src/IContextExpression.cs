/*
 * Contract for an object that computes a value from an execution context.
 */
namespace Weldetec.TaskExecution
{
    public interface IContextExpression
    {
        object Evaluate(IExecutionContext context);
    } // interface
} // ns
