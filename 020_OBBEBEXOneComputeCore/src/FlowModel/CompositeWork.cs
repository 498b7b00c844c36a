/*
 * Groups child work items under one node, with a flag saying whether they run in parallel. Batches
 * and WorkUnits sort the children by runtime type. They are rebuilt on every access, so they
 * always reflect the current WorkItems list. A child of neither type, such as a FlowGraph, shows
 * up in neither array.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace OBBEBEX.One.Compute.Core.FlowModel
{
    [DataContract]
    public abstract class CompositeWork : WorkItem
    {
        /// <summary>
        /// Constructor
        /// </summary>
        protected CompositeWork(bool parallel) : this(parallel, new List<WorkItem>())
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        protected CompositeWork(bool parallel, IEnumerable<WorkItem> workItems)
        {
            // The incoming sequence is copied into a new list, so changes to the caller's
            // collection do not reach this node.
            WorkItems = new List<WorkItem>(workItems);
            Parallel = parallel;
        }

        [DataMember]
        public bool Parallel { get; }

        [DataMember]
        public List<WorkItem> WorkItems { get; set; }

        public CompositeWork[] Batches => WorkItems.Where(t => t is CompositeWork).Cast<CompositeWork>().ToArray();

        public WorkUnit[] WorkUnits => WorkItems.Where(t => t is WorkUnit).Cast<WorkUnit>().ToArray();

        public override IEnumerable<WorkItem> GetDescendants()
        {
            // Returns only the direct children, and returns the live list itself rather than a
            // copy.
            return this.WorkItems;
        }
    }
}
