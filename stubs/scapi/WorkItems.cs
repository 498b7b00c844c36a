// Part of the scapi stand-in (see Program.cs): the work items of this service process.
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;

namespace Scapi;

/// <summary>
/// Work items by id; ids are numbered from "1" in the order the analyses arrive.
/// </summary>
public class WorkItems
{
    private readonly ConcurrentDictionary<string, WorkItem> items = new ConcurrentDictionary<string, WorkItem>();
    private int lastId;

    public WorkItem Add()
    {
        var id = Interlocked.Increment(ref lastId).ToString(CultureInfo.InvariantCulture);
        var item = new WorkItem(id);
        items[id] = item;
        return item;
    }

    public WorkItem Find(string id) => items.TryGetValue(id ?? string.Empty, out var item) ? item : null;
}
