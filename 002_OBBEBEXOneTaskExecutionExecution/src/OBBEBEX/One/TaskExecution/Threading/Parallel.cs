using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace OBBEBEX.One.TaskExecution.Threading;

/// <summary>
/// Splits the work into one contiguous chunk per processor, runs each chunk on a thread-pool thread
/// and blocks until every chunk has finished.
/// </summary>
public static class Parallel
{
    static readonly int ProcessorCount;
    static Parallel()
    {
        ProcessorCount = Environment.ProcessorCount;
    }

    /// <summary>
    /// Executes a function on each element in an IEnumerable collection in parallel.
    /// </summary>
    /// <param name="collection">IEnumerable over some type T.</param>
    /// <param name="body">Method to execute on each element in the enumerable.</param>
    public static void ForEach<T>(IEnumerable<T> collection, Action<T> body)
    {
        int c = ProcessorCount;
        AutoResetEvent threadCompletionEvent = new AutoResetEvent(false);
        int threadCompletionCount = 0;

        T[] data = collection.ToArray();
        int n = data.Length;
        // Chunk size rounds up so the chunks cover every item: 10 items on 4 processors give
        // chunks of 3, covering 0-2, 3-5, 6-8 and 9.
        int nDataPerThread = n / c;

        if (n % c != 0)
        {
            nDataPerThread += 1;
        }


        WaitCallback wc = delegate(object d)
        {
            int start = (int)d;
            for (int i = start; i < start + nDataPerThread; i++)
            {
                // After rounding up, later chunks can start at or past the end; they run nothing
                // but still count as finished.
                if (i >= n) { break; }
                body(data[i]);
            }

            Interlocked.Increment(ref threadCompletionCount);
            threadCompletionEvent.Set();
        };

        for (int i = 0; i < c; i++)
        {
            int start = i * nDataPerThread;
            ThreadPool.QueueUserWorkItem(wc, start);

        }

        // An AutoResetEvent can merge several Sets into one wake-up, so the counter is checked
        // again until every chunk has reported.
        while (threadCompletionCount < c)
        {
            threadCompletionEvent.WaitOne();
        }
    }
    /// <summary>
    /// Splits the indices i0 to n-1 the same way; each chunk signals its own event, and the caller
    /// waits on all of them in turn.
    /// </summary>
    public static void For(int i0, int n, Action<int> body)
    {
        var c = ProcessorCount;
        int threadCompletionCount = 0;

        var nDataPerThread = (n - i0) / c;

        if ((n - i0) % c != 0)
        {
            nDataPerThread += 1;
        }

        var threadCompletionEvents = new ManualResetEvent[c];
        for (var i = 0; i < c; i++)
        {
            threadCompletionEvents[i] = new ManualResetEvent(initialState: false);
        }

        WaitCallback wc = delegate(object d)
        {
            int o = (int)d;
            int start = i0 + o * nDataPerThread;
            for (int i = start; i < start + nDataPerThread; i++)
            {
                if (i >= n) { break; }
                body(i);
            }

            Interlocked.Increment(ref threadCompletionCount);
            threadCompletionEvents[o].Set();
        };

        for (var i = 0; i < c; i++)
        {
            ThreadPool.QueueUserWorkItem(wc, i);

        }

        for (var i = 0; i < c; i++)
        {
            threadCompletionEvents[i].WaitOne();
        }
    }

}
