/*
 * Looks up items by a Predicate of T, returning either the first match or all matches.
 */
using System;
using System.Collections.Generic;

namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    public interface ISearchable<T>
    {
        T FindFirst(Predicate<T> condition);

        IEnumerable<T> FindAll(Predicate<T> condition);
    }
}
