/*
 * Chooses between the Then and Else tasks by applying the If predicate to the context, and runs
 * the chosen task in a nested scope with the same context; a missing branch task means nothing
 * runs.
 */
using System;

namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    public class ConditionalTask<TData> : ExecutableTaskBase<TData>
    {
        public ConditionalTask()
        {
            If = c => true;
        }

        public Func<TData, bool> If { get; set; }
        public IExecutableTask<TData> Then { get; set; }
        public IExecutableTask<TData>? Else { get; set; }
        protected override void ExecuteTask(IScope scope, TData context)
        {
            // A null If runs neither branch, while the constructor's default predicate always
            // picks Then.
            if (If == null)
            {
                return;
            }

            if (If(context))
            {
                if (Then != null)
                {
                    Then.Execute(scope.NestScope(Then, context), context);
                }
            }
            else
            {
                if (Else != default)
                {
                    Else.Execute(scope.NestScope(Else, context), context);
                }
            }


        }
    }
}
