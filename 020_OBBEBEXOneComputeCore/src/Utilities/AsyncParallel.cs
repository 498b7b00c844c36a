using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OBBEBEX.One.Compute.Core.Extensions;

namespace OBBEBEX.One.Compute.Core.Utilities
{
    /// <summary>
    /// This class provides extensions methods for <see cref="IEnumerable{T}"/> to make it easier to perform
    /// multiple long-running <see cref="Task"/>s in parallel.
    /// </summary>
    public static class AsyncParallel
    {
        /// <summary>
        /// Asynchronously iterate in the range from, perform an <see cref="Task"/> for each value, continue when all tasks have finished.
        /// </summary>
        /// <param name="fromIncluded">The lower bound, inclusive.</param>
        /// <param name="toExcluded">The upper bound, exclusive.</param>
        /// <param name="action">An async <see cref="Task"/> to perform for each value.</param>
        /// <param name="degreeOfParallelism">How many tasks to run in parallel at most to avoid to much work on the host machine.</param>
        public static async Task ForAsync(int fromIncluded, int toExcluded, System.Func<int, Task> action, int degreeOfParallelism = 10)
        {
            // Runs at most degreeOfParallelism actions at once and completes when all of them have
            // finished.
            await Enumerable(fromIncluded, toExcluded).ForEachAsync(action, degreeOfParallelism);
        }

        /// <summary>
        /// Lazily yields i0 up to i1 - 1; when i1 is not above i0 it yields nothing, for example
        /// (5, 5) gives an empty range.
        /// </summary>
        internal static IEnumerable<int> Enumerable(int i0, int i1)
        {
            for (int i = i0; i < i1; i++)
            {
                yield return i;
            }
        }
    }
}
