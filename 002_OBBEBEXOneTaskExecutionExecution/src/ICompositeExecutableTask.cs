/*
 * Exposes sub tasks, which the base class walks for capability matching, inspection and search.
 */
namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    using System.Collections.Generic;

    using Weldetec.TaskExecution;

    public interface ICompositeExecutableTask
    {
        IList<IExecutableTask> SubTasks { get; }
    }
}
