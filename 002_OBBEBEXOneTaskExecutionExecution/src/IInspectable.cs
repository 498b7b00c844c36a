/*
 * Applies a caller-supplied Predicate of T and returns a bool.
 */
using System;

namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    public interface IInspectable<T>
    {
        bool Inspect(Predicate<T> inspector);
    }
}
