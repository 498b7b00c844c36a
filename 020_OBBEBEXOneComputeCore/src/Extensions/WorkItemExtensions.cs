using System.Collections.Generic;
using System.Linq;

using OBBEBEX.One.Compute.Core.FlowModel;

using OBBEBEX.One.Compute.Core.Scheduling;

namespace OBBEBEX.One.Compute.Core.Extensions
{
  public static class WorkItemExtensions
  {
    /// <summary>
    /// Shared empty result for GetAncestors when no path exists.
    /// </summary>
    private static readonly CompositeWork[] EmptyCollection = new CompositeWork[0];
    /// <summary>
    /// Gets the relative weight of a work item in relation to an ancestor.
    /// </summary>
    /// <param name="workItem">The work item.</param>
    /// <param name="rootItem">The ancestor.</param>
    /// <returns></returns>
    /// <remarks>Work items that are not descendants of the ancestor will have a weight of 1.</remarks>
    public static double GetRelativeWeight(this WorkItem workItem, WorkItem rootItem)
    {
      // Each ancestor splits its weight evenly among its children; for example under a parent of 4
      // items inside a root of 2, the weight is 1/2 * 1/4 = 0.125.
      var ancestors = GetAncestors(workItem, rootItem).ToArray();
      var weight = 1d;
      foreach (var ancestor in ancestors)
      {
        var count = ancestor.GetDescendants().Count();
        weight /= count;
      }
      return weight;
    }
    /// <summary>
    /// Gets the ancestors of a work item.
    /// </summary>
    /// <param name="workItem">The work item.</param>
    /// <param name="ancestor">The ancestor.</param>
    /// <returns>The ancestors of <paramref name="workItem"/> up to <paramref name="ancestor"/>, or no items if <paramref name="workItem"/> is not a descendant of <paramref name="ancestor"/>.</returns>
    public static IEnumerable<CompositeWork> GetAncestors(this WorkItem workItem, WorkItem ancestor)
    {
      var stack = new Stack<CompositeWork>();
      // The path is found depth first; the stack holds the ancestors from the outermost to the
      // direct parent.
      return FindPath(ancestor, workItem, stack) ? stack.ToList() : EmptyCollection;
    }

    /// <summary>
    /// Gets all the work units than <paramref name="workUnit"/> depends on, directly or indirectly.
    /// </summary>
    /// <param name="workUnit">The work unit.</param>
    /// <returns></returns>
    /// <exception cref="System.InvalidOperationException"></exception>
    public static IEnumerable<WorkUnit> GetDependencies(this WorkUnit workUnit)
    {
      var graph = workUnit.GetParent() as FlowGraph;
      // Returns nothing when there are no dependencies; a unit outside a flow graph that lists
      // dependencies throws below.
      if (workUnit.Dependencies == null ||(graph == null && workUnit.Dependencies.Count == 0))
      {
        return System.Array.Empty<WorkUnit>();
      }
      if (graph == null)
      {
        throw new System.InvalidOperationException($"Dependencies can not be resolved because WorkUnit {workUnit} is not part of a {nameof(FlowGraph)}");
      }
      // Ids that the graph cannot resolve are dropped silently.
      return workUnit.Dependencies.Select(d => graph.GetWorkUnit(d)).Where(d => d != null);
    }

    private static bool FindPath(WorkItem item, WorkItem targetItem, Stack<CompositeWork> path)
    {
      // Uses Equals, so an item counts as its own end point and gets no ancestors.
      if (item.Equals(targetItem))
      {
        return true;
      }
      if (item is CompositeWork ew)
      {
        path.Push(ew);
        if (ew.WorkItems.Any(subItem => FindPath(subItem, targetItem, path)))
        {
          return true;
        }
        // Backtracks when no child of this composite leads to the target.
        path.Pop();
      }
      return false;
    }

    /// <summary>
    /// Indicates if this state is terminal
    /// </summary>
    public static bool IsTerminal(this WorkStatus state)
    {
      // Aborted, faulted and completed are the terminal states.
      return state == WorkStatus.Aborted || state == WorkStatus.Faulted || state == WorkStatus.Completed;
    }
  }
}
