/*
 * Runs one task for each item a selector yields from the data, sequentially by default or in
 * parallel, with each item in its own nested scope. It then hands the data and the items to an
 * optional Finally action.
 */
namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;

    using Weldetec.TaskExecution;

    using OBBEBEX.One.TaskExecution.Threading;

    using Parallel = OBBEBEX.One.TaskExecution.Threading.Parallel;

    public class Foreach<TData, TIteration> : ExecutableTaskBase<TData>
    {
        public Foreach()
        {
            RunSequentially = true;
        }

        public bool RunSequentially { get; set; }

        public Func<TData, IEnumerable<TIteration>> In { get; set; }

        public Action<TData, IEnumerable<TIteration>> Finally { get; set; }

        public IExecutableTask<TIteration> Do { get; set; }

        protected override void ExecuteTask(IScope scope, TData data)
        {
            // Without a selector nothing runs, Finally included.
            if (this.In == null)
                return;
            var iterations = In(data);
            if (RunSequentially)
                foreach (var item in iterations)
                {
                    IScope newScope = scope.NestScope(Do, item);
                    Do.Execute(newScope, item);
                }
            else
                Parallel.ForEach(iterations.Select(d => scope.NestScope(Do, d)), (s) => ((IExecutableTask)Do).Execute(s, s.Context));

            // Finally receives the same enumerable that In returned, so a lazily produced sequence
            // is enumerated again.
            if (Finally != null)
                Finally(data, iterations);
        }
    }
}
