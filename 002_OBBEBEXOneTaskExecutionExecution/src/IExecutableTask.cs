/*
 * A task executes against an IScope, and the generic variant adds a typed-context overload beside
 * the object one.
 */
namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    public interface IExecutableTask
    {
        void Execute(IScope scope, object context);
    }

    public interface IExecutableTask<TData> : IExecutableTask
    {
        /// <summary>
        /// Implementers of the generic form must still supply the object-context overload from the
        /// base interface.
        /// </summary>
        void Execute(IScope scope, TData context);
    }
}
