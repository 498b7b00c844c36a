/*
 * Runs its child items as a parallel composite, because Parallel is always true. An optional
 * ReductionTask can be attached, together with scheduling options and a reduction condition.
 * GetDescendants adds the reduction task, so traversals such as Job.Initialize also reach it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace OBBEBEX.One.Compute.Core.FlowModel
{
    [DataContract]
    public class ParallelWork : CompositeWork
    {
        private WorkUnit reductionTask;

        public ParallelWork()
            : base(true)
        {
        }

        public ParallelWork(IEnumerable<WorkItem> workItems)
            : base(true, workItems)
        {
        }

        public ParallelWork(params WorkItem[] workItems)
            : base(true, workItems)
        {
        }

        [DataMember]
        public WorkUnit ReductionTask
        {
            get => reductionTask;
            set
            {
                // Assigning a unit here stamps it with the reduction role; null clears the task
                // without touching any previous unit.
                if (value != null)
                {
                    value.TaskRole = TaskRoles.ReductionTask;
                }

                reductionTask = value;
            }
        }

        [DataMember]
        public SchedulingOptions SchedulingOptions { get; set; }

        [DataMember]
        public ReductionCondition ReductionCondition { get; set; }

        public override IEnumerable<WorkItem> GetDescendants()
        {
            IEnumerable<WorkItem> descendants = base.GetDescendants();
            if (this.ReductionTask != null)
            {
                // Append yields a new sequence with the reduction task last, leaving WorkItems
                // itself unchanged.
                return descendants.Append(this.ReductionTask);
            }

            return descendants;
        }
    }
}
