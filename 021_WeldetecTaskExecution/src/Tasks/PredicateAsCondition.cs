/*
 * Adapts a Predicate over an execution context to the IExecutionCondition interface, so any
 * delegate test can serve as a condition.
 */
using System;

namespace Weldetec.TaskExecution.Tasks
{
    public class PredicateAsCondition : IExecutionCondition
    {
        public Predicate<IExecutionContext> Predicate { get; private set; }

        public PredicateAsCondition(Predicate<IExecutionContext> predicate)
        {
            Predicate = predicate;
        }

        public bool IsTrue(IExecutionContext context)
        {
            // With a null predicate the condition is simply false rather than throwing; otherwise
            // the predicate's own result is returned.
            bool result = false;
            if (Predicate != null)
            {
                result = Predicate(context);
            }
            return result;
        }
    }
}
