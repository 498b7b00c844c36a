/*
 * Holds a set of work units that are linked by dependency ids rather than by nesting. Initialize
 * indexes the units by Id and sets each unit's Parent to this graph. Job.Initialize calls
 * OnInitialize, which runs Initialize again, on every item it traverses. Until Initialize has run,
 * lookups return null and the query methods return empty sequences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace OBBEBEX.One.Compute.Core.FlowModel
{
    [DataContract]
    public class FlowGraph : WorkItem
    {
        /// <summary>
        /// Maps unit Id to unit, built by Initialize; it is not a data member, so it stays null
        /// after deserialization until Initialize runs.
        /// </summary>
        private Dictionary<string, WorkUnit> workUnitTable;

        public FlowGraph()
        {

        }

        public FlowGraph(params WorkUnit[] graphUnits)
        {
            WorkItems = new List<WorkUnit>(graphUnits);
            Initialize();
        }

        [DataMember]
        public List<WorkUnit> WorkItems { get; set; }
        
        public override IEnumerable<WorkItem> GetDescendants()
        {
            return this.WorkItems;
        }

        public override void OnInitialize(Job job)
        {
            Initialize();
        }
        
        public void Initialize()
        {
            if (this.WorkItems == null)
            {
                return;
            }
            // ToDictionary throws if two units share an Id, so ids must be unique within one
            // graph.
            workUnitTable = WorkItems.ToDictionary(wi => wi.Id);
            foreach (var workUnit in WorkItems)
            {
                workUnit.Parent = this;
            }
        }

        public WorkUnit GetWorkUnit(string workUnitId)
        {
            if (workUnitTable == null || string.IsNullOrEmpty(workUnitId))
            {
                return null;
            }
            
            return workUnitTable.TryGetValue(workUnitId, out WorkUnit workUnit) 
                ? workUnit : null;
        }

        public IEnumerable<WorkUnit> GetInitialWorkUnits()
        {
            if (workUnitTable == null)
            {
                return Array.Empty<WorkUnit>();
            }
            // A unit with a null or empty Dependencies collection counts as a starting point. The
            // query is lazy and is re-evaluated on each enumeration.
            return workUnitTable
                .Where(kvp => kvp.Value.Dependencies == null 
                    || !kvp.Value.Dependencies.Any()
                    || GetWorkUnit(kvp.Key) == null)
                .Select(kvp => kvp.Value);
        }

        public IEnumerable<WorkUnit> GetDependents(WorkUnit workUnit)
        {
            if (workUnitTable == null)
            {
                return Array.Empty<WorkUnit>();
            }
            // Finds units whose Dependencies list contains the given unit's Id, by scanning every
            // entry.
            return workUnitTable.Where(kvp => kvp.Value.Dependencies != null 
                                              && kvp.Value.Dependencies.Contains(workUnit.Id))
                .Select(kvp => kvp.Value);
        }
    }
}
