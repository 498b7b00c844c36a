/*
 * Runs an async action over every item of a sequence while limiting how many actions run at once.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace OBBEBEX.One.Compute.Core.Extensions
{
  public static class EnumerableExtensions
  {
    public static Task ForEachAsync<T>(this IEnumerable<T> source, Func<T, Task> action,
      int degreeOfParallelism = 10)
    {
      // Partitioner splits the source into degreeOfParallelism partitions, and each partition is
      // drained one item at a time inside its own Task.Run. At most that many actions are in
      // flight, 10 by default.
      var workerTasks = Partitioner.Create(source).GetPartitions(degreeOfParallelism).Select(partition => Task.Run(async () =>
        {
          using (partition)
          {
            while (partition.MoveNext())
            {
              await action(partition.Current);
            }
          }
        }));
      
      // The returned task finishes when every partition is done and faults if any action throws.
      return Task.WhenAll(workerTasks);
    }
  }
}
