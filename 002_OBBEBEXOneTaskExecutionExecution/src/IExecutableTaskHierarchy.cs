/*
 * Exposes the root task and the parent task of a task tree.
 */
namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    public interface IExecutableTaskHierarchy
    {
        IExecutableTask RootExecutableTask { get; }

        IExecutableTask ParentExecutableTask { get; }
    }
}
