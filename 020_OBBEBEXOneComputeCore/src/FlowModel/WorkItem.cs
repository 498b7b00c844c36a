using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace OBBEBEX.One.Compute.Core.FlowModel
{
  /// <summary>  
  /// Represents a composite or an individual job that can be put on a cluster and executed on one node.  
  /// </summary>  
  [DataContract]
  public abstract class WorkItem : FlowModelObject, IFlowModelItem
  {
    /// <summary>
    /// The direct children; a work unit yields none, which ends the recursion in Select, Traverse
    /// and FindItems.
    /// </summary>
    public abstract IEnumerable<WorkItem> GetDescendants();
    protected WorkItem()
    {
      // Every work item gets a fresh GUID id on construction, so it is unique without outside
      // coordination.
      this.Id = Guid.NewGuid().ToString();
    }

    /// <summary>
    /// Gets or sets a (externally provided) name for the work item.
    /// </summary>
    [DataMember]
    public string Tag { get; set; }

    /// <summary>
    /// Gets the id of the job that this work item is wrapped up in. If not set, this work item will be treated as single work unit job.
    /// </summary>
    [DataMember]
    public string JobId { get; set; }

    /// <summary>
    /// Gets the unique identifier for the parent flow than this work belongs to.
    /// </summary>
    [DataMember]
    public string ParentId { get; set; }

    /// <summary>
    /// Gets the GUID assigned to this work item.
    /// </summary>
    [JsonProperty("id")]
    [DataMember]
    public string Id { get; set; }

    internal WorkItem Parent { get; set; }

    /// <summary>
    /// Gets the parent of this work item.
    /// </summary>
    /// <returns></returns>
    public WorkItem GetParent() => this.Parent;

    /// <summary>
    /// Recursively applies a method to all individual work items and flattens the result.
    /// </summary>
    /// <typeparam name="T">The result type.</typeparam>
    /// <param name="function">The function that is to be applied to all individual work items.</param>
    /// <returns>All results of applying <paramref name="function"/> to all work items, recursively.</returns>
    public IEnumerable<T> Select<T>(Func<WorkItem, T> function)
    {
      // Pre-order: the item itself comes before its descendants, depth first.
      yield return function(this);
      foreach (var workItem in GetDescendants())
      {
        foreach (var result in workItem.Select(function))
        {
          yield return result;
        }
      }
    }

    /// <summary>
    /// Applies an action to this work item and, recursively, to all its descendants.
    /// </summary>
    /// <param name="action">The action.</param>
    /// <param name="parent">The parent of this work item.</param>
    public void Traverse(Action<WorkItem, WorkItem> action, WorkItem parent = null)
    {
      // The root receives a null parent unless one is passed in.
      action(parent, this);
      foreach (var workItem in GetDescendants())
      {
        workItem.Traverse(action, this);
      }
    }

    /// <summary>
    /// Yields matches in pre-order; with exhaustive false it stops after the first match, so at
    /// most one item is returned.
    /// </summary>
    public IEnumerable<WorkItem> FindItems(Func<WorkItem, bool> predicate, bool exhaustive = true)
    {
      // A matching item is yielded before its subtree is searched, so a match and its matching
      // descendants both appear when exhaustive.
      if (predicate(this))
      {
        yield return this;
        if (!exhaustive)
        {
          yield break;
        }
      }
      foreach (var item in GetDescendants())
      {
        foreach (var workItem in item.FindItems(predicate, exhaustive))
        {
          yield return workItem;
          // Stops the outer loop as well once a nested search has yielded its single match.
          if (!exhaustive)
          {
            yield break;
          }
        }
      }
    }

    /// <summary>
    /// Called when initialize work.
    /// </summary>
    public virtual void OnInitialize(Job job)
    {
    }

    public override string ToString()
    {
      // Falls back to the id when no tag was given.
      return (this.Tag ?? this.Id);
    }
  }
}
