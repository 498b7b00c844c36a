/*
 * Runs a list of child tasks as one task, either one after another or through Parallel.For, each
 * in its own scope nested under the caller's scope. The child list lives in an
 * ExecutableTaskContainer. The SubTasks, MaxDegreeOfParallelism and ContinueOnError members write
 * through to that container, and it takes over execution whenever the context is an IEnumerable. A
 * failure either stops the run at once or, with ContinueOnError, is queued, and all queued
 * failures are thrown together as an AggregateException after every child has run.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    public class CompositeExecutableTask : ExecutableTaskBase, ICompositeExecutableTask
    {
        #region Ctors

        /// <summary>
        /// TaskContainer must exist before SubTasks is assigned, because SubTasks reads and writes
        /// the container's Tasks list; here the container gets the field's default parallelism of
        /// 0.
        /// </summary>
        public CompositeExecutableTask()
        {
            TaskContainer = new ExecutableTaskContainer { MaxDegreeOfParallelism = maxDegreeOfParallelism };
            RunSequentially = true;
            SubTasks = new List<IExecutableTask>();
        }

        /// <summary>
        /// Copies the given tasks into a new list and points each ExecutableTaskBase child's
        /// ParentExecutableTask at this composite; other IExecutableTask implementations get no
        /// parent link.
        /// </summary>
        public CompositeExecutableTask(params  IExecutableTask[] subTasks)
        {
            TaskContainer = new ExecutableTaskContainer();
            RunSequentially = true;
            SubTasks = new List<IExecutableTask>(subTasks);

            foreach (var task in SubTasks)
            {
                if (task is ExecutableTaskBase etb)
                {
                    etb.ParentExecutableTask = this;
                }
            }
        }

        #endregion

        #region Properties

        private int maxDegreeOfParallelism;
        public int MaxDegreeOfParallelism
        {
            get { return maxDegreeOfParallelism; }
            set
            {
                this.maxDegreeOfParallelism = value;

                // Kept in step with the container, so IEnumerable contexts, which the container
                // runs, use the same limit.
                TaskContainer.MaxDegreeOfParallelism = this.maxDegreeOfParallelism;

            }

        }

        private bool continueOnError = false;
        public bool ContinueOnError
        {
            get { return continueOnError; }
            // One assignment stores the flag both here and in the container, so both execution
            // paths honour it.
            set { continueOnError = TaskContainer.ContinueOnError = value; }
        }

        private ConcurrentQueue<Exception> exceptions;




        /// <summary>
        /// Sums the child estimates, counting 1 for any child that is not an ExecutableTaskBase.
        /// For example, children estimating 2.5 and 0.5 plus one plain task give 4, and no children
        /// give 0.
        /// </summary>
        public override double GetEstimatedDuration()
        {
            double retval = 0;
            foreach (var subTask in SubTasks)
            {
                if (subTask is ExecutableTaskBase etb)
                {
                    retval += etb.GetEstimatedDuration();
                }
                else
                {
                    retval += 1;
                }
            }

            return retval;
        }



        /// <summary>
        /// A task already present by Contains is ignored, so each task is added and parented at
        /// most once.
        /// </summary>
        public void AddSubTask(IExecutableTask task)
        {
            if (!SubTasks.Contains(task))
            {
                SubTasks.Add(task);
                if (task is ExecutableTaskBase etb)
                {
                    etb.ParentExecutableTask = this;
                }
            }
        }
        /// <summary>
        /// Only removes the entry; the removed task's ParentExecutableTask is left as it was.
        /// </summary>
        public void RemoveSubTask(IExecutableTask task)
        {
            if (SubTasks.Contains(task))
            {
                SubTasks.Remove(task);
            }
        }

        public bool RunSequentially { get; set; }

        protected override void ExecuteTask(IScope scope, object context)
        {
            // Recreated on every run, so failures from an earlier run are not thrown again.
            exceptions = new ConcurrentQueue<Exception>();

            // Enumerable contexts are handed to the container instead of running the children
            // once; strings also take this path, since string implements IEnumerable.
            if (context is IEnumerable)
            {
                ExecuteTask(scope, context as IEnumerable);
                return;
            }

            // Every child scope is nested before any child runs, and subtaskScopes[i] belongs to
            // SubTasks[i] in both branches below.
            var subtaskScopes = new List<IScope>();
            foreach (var task in SubTasks)
            {
                var nestedScope = scope.NestScope(task, context);
                subtaskScopes.Add(nestedScope);
            }

            if (this.RunSequentially)
            {
                int j = 0;
                foreach (var task in SubTasks)
                {
                    IScope subtaskScope = subtaskScopes[j];
                    try
                    {
                        task.Execute(subtaskScope, context);
                    }
                    catch (Exception x)
                    {
                        // Without ContinueOnError the first failure propagates unchanged, and
                        // later children in the sequence never start.
                        if (!ContinueOnError)
                        {
                            throw;
                        }

                        exceptions.Enqueue(x);
                    }
                    j++;
                }
            }
            else
            {
                var action = new Action<int>(i =>
                {
                    var task = SubTasks[i];
                    var subtaskScope = subtaskScopes[i];
                    try
                    {
                        task.Execute(subtaskScope, context);
                    }
                    catch (Exception x)
                    {
                        // A failure rethrown here is wrapped by Parallel.For in its own
                        // AggregateException, and iterations that have not yet started may not
                        // run.
                        if (!ContinueOnError)
                        {
                            throw;
                        }

                        exceptions.Enqueue(x);
                    }
                });
                // A MaxDegreeOfParallelism of 0 or less means one worker per processor; for
                // example, 0 on an 8-core machine allows 8 children at once.
                Parallel.For(0, SubTasks.Count(), new ParallelOptions { MaxDegreeOfParallelism = MaxDegreeOfParallelism > 0 ? MaxDegreeOfParallelism : Environment.ProcessorCount }, action);
            }

            // Only reached with failures when ContinueOnError kept the run going; all of them are
            // thrown together.
            if (exceptions.Any())
            {
                throw new AggregateException(exceptions);
            }
        }

        protected void ExecuteTask(IScope scope, IEnumerable context)
        {
            TaskContainer.Execute(scope, context, RunSequentially);
        }
        
        /// <summary>
        /// Excluded from XML serialization; it is a view of TaskContainer.Tasks, not separate
        /// storage.
        /// </summary>
        [XmlIgnore]
        public IList<IExecutableTask> SubTasks
        {
            get { return TaskContainer.Tasks; }
            set { TaskContainer.Tasks = value; }
        }

        public ExecutableTaskContainer TaskContainer { get; set; }

        #endregion

    }
}
