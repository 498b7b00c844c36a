/*
 * Runs one child task, Do, once for each item of a collection resolved from In, binding each item
 * into a context member named by Var. Items run in order on the calling thread, or in parallel on
 * the thread pool, either as one work item per item or, when OptimizeWorkload is set, as
 * round-robin batches sized from the processor count. Each run gets a context derived from this
 * task's context when that context supports derivation; otherwise all runs share the one context,
 * and derived contexts can be cleared at the end. A composite activity bound to this task is
 * called before and after the loop and around child runs, and Var, In and Do are persisted as
 * child elements.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.XPath;

namespace Weldetec.TaskExecution
{
    /// <summary>
    /// A task that executes its <see cref="Do"/> task once for each item of a collection, either in sequence or in parallel.
    /// </summary>
    [Serializable()]
    public class ForEach : Task
    {
        /// <summary>
        /// Backing field for Do; it is assigned only through the setter, which also links the child
        /// to this task.
        /// </summary>
        private ITask _doTask;

        /// <summary>
        /// Constructs a sequential for-each task.
        /// </summary>
        public ForEach()
        {
            // Defaults: items run in order and without batching, four batches per processor are
            // used when batching is turned on, and derived contexts are cleared after the run.
            InSequence = true;
            OptimizeWorkload = false;
            NumberOfThreadsScheduledPerCore = 4;
            ClearChildContextsWhenComplete = true;
        }

        /// <summary>
        /// True if items are processed one after another; false to process them on the thread pool.
        /// </summary>
        public bool InSequence { get; set; }

        /// <summary>
        /// Name of the context member that receives the current item.
        /// </summary>
        public string Var { get; set; }

        /// <summary>
        /// The collection to iterate, or an expression or delegate that yields it.
        /// </summary>
        public object In { get; set; }

        /// <summary>
        /// Task executed for each item.
        /// </summary>
        public ITask Do
        {
            get { return _doTask; }
            set
            {
                // A null assignment is ignored, so once Do is set it cannot be cleared through
                // this property.
                if (value != null)
                {
                    _doTask = value;
                    _doTask.ParentTask = this;
                }
            }
        }

        /// <summary>
        /// When processing in parallel, groups the items into batches instead of scheduling one work item per item.
        /// </summary>
        public bool OptimizeWorkload { get; set; }

        /// <summary>
        /// Number of batches scheduled per processor when <see cref="OptimizeWorkload"/> is set.
        /// </summary>
        public int NumberOfThreadsScheduledPerCore { get; set; }

        /// <summary>
        /// Executes the <see cref="Do"/> task for each item of the collection.
        /// </summary>
        protected override void ExecuteTask(IExecutionContext outerContext)
        {
            // Verification comes first, so a missing Var, In or Do throws before the context is
            // resolved or BeforeExecute is called.
            _VerifyTask();
            IExecutionContext context = GetTaskExecutionContext(this, outerContext);

            ICompositeTaskActivity activity = Activity as ICompositeTaskActivity;
            if (activity != null)
            {
                activity.BeforeExecute(this, context);
            }

            CheckIfSuspendOrAbort(context);

            IEnumerable items = null;
            // In is tried as a ready collection first, then as an expression, an enumerating
            // delegate, or an evaluating delegate whose result must be enumerable. A string In
            // counts as IEnumerable and is iterated character by character.
            if (In is IEnumerable)
            {
                items = In as IEnumerable;
            }
            else if (In is IContextExpression)
            {
                items = ((IContextExpression)In).Evaluate(context) as IEnumerable;
            }
            else if (In is EnumerateInContext)
            {
                items = ((EnumerateInContext)In)(context);
            }
            else if (In is ContextEvaluation)
            {
                items = ((ContextEvaluation)In)(context) as IEnumerable;
            }

            // Reached when In is none of the four accepted forms or its evaluation gave no
            // enumerable.
            if (items == null)
            {
                string msg = String.Format("ForEach task {0}: Unable to execute because the In member is unassigned", Name);
                Log.Error(msg, this, LogEventTypes.TaskEvent);
                throw new InvalidOperationException(msg);
            }

            ITaskContextDerivation derivation = context as ITaskContextDerivation;

            if (InSequence)
            {
                foreach (object item in items)
                {
                    IExecutionContext childContext = derivation != null ? derivation.New(item, Do) : context;
                    // Without derivation every item writes the same member of the shared context,
                    // so Do sees the current item and the last item stays there after the loop
                    // unless Do changes it.
                    childContext[Var] = item;
                    if (activity != null && Do.Activity != null)
                    {
                        activity.PreProcessChildTask(this, Do, context, childContext);
                    }

                    ITaskContextCoordination coordination = childContext as ITaskContextCoordination;
                    if (coordination != null)
                    {
                        coordination.RegisterTaskInContext(Do);
                    }

                    Do.Execute(childContext);

                    if (activity != null && Do.Activity != null)
                    {
                        activity.PostProcessChildTask(this, Do, context, childContext);
                    }

                    // Suspend or abort is checked between items, so a request made while Do runs
                    // takes effect before the next item starts.
                    CheckIfSuspendOrAbort(context);
                }
            }
            else
            {
                // childContexts maps each item to its context so the coordinated wait below can
                // find it. Items are compared by Equals and GetHashCode, and a null item makes
                // ContainsKey throw ArgumentNullException.
                Dictionary<object, IExecutionContext> childContexts = new Dictionary<object, IExecutionContext>();
                if (!OptimizeWorkload)
                {
                    List<ManualResetEvent> itemCompletionEvents = new List<ManualResetEvent>();
                    foreach (object item in items)
                    {
                        IExecutionContext childContext = derivation != null ? derivation.New(item, Do) : context;
                        // A repeated item is logged, written to the console and skipped, so it
                        // runs once; a context already made for it by derivation.New goes unused.
                        if (!childContexts.ContainsKey(item))
                        {
                            childContexts.Add(item, childContext);
                        }
                        else
                        {
                            string warning = String.Format("Warning: ForEach task found duplicates of object {0} of type {1} in collection. Skipping duplicate entries ", item, item.GetType().FullName);
                            Log.Error(warning, this, LogEventTypes.TaskEvent);
                            Console.WriteLine(warning);
                            continue;
                        }

                        childContext[Var] = item;
                        if (activity != null && Do.Activity != null)
                        {
                            activity.PreProcessChildTask(this, Do, context, childContext);
                        }

                        ITaskContextCoordination coordination = childContext as ITaskContextCoordination;
                        if (coordination != null)
                        {
                            coordination.RegisterTaskInContext(Do);
                        }

                        TaskExecutionRecord executionRecord = new TaskExecutionRecord() { Context = childContext, Task = Do };
                        if (derivation == null)
                        {
                            // Items share one context here, so each runs before Var is set for the next.
                            Task.RunTask(executionRecord);
                            continue;
                        }

                        // Each iteration gets its own event, captured by that work item's closure;
                        // setting it in finally lets the wait below finish even when RunTask
                        // throws.
                        ManualResetEvent itemCompletionEvent = new ManualResetEvent(false);
                        itemCompletionEvents.Add(itemCompletionEvent);
                        ThreadPool.QueueUserWorkItem(delegate(object state)
                        {
                            try { Task.RunTask(state); } finally { itemCompletionEvent.Set(); }
                        }, executionRecord);
                    }

                    // The coordinated wait happens only when the outer context supports coordination;
                    // every queued work item is awaited afterwards in either case.
                    if (context is ITaskContextCoordination)
                    {
                        ICompositeTaskActivity compositeActivity = Activity as ICompositeTaskActivity;
                        // This second pass enumerates items again and expects the same items back,
                        // since each must be a key in childContexts or the indexer throws
                        // KeyNotFoundException. Post-processing for parallel children happens
                        // here, after each child's completion is awaited.
                        foreach (object item in items)
                        {
                            ITaskContextCoordination coordination = childContexts[item] as ITaskContextCoordination;
                            coordination.WaitOnTaskCompletion(Do);
                            if (Do.Activity != null && compositeActivity != null)
                            {
                                compositeActivity.PostProcessChildTask(this, Do, context, coordination);
                            }
                        }
                    }

                    // The list is empty when every item ran inline, because only queued work items
                    // add events.
                    foreach (ManualResetEvent itemCompletionEvent in itemCompletionEvents)
                    {
                        itemCompletionEvent.WaitOne();
                        itemCompletionEvent.Close();
                    }
                }
                else
                {
                    // Example: 8 processors with the default of 4 give 32 batches, and 70 items
                    // dealt round-robin put 3 items in batches 0 to 5 and 2 in the other 26. With
                    // fewer items than batches the extra batches stay empty but are still
                    // scheduled. A value of 0 gives no batches, and the modulo below throws
                    // DivideByZeroException at the first item.
                    int batchCount = Environment.ProcessorCount * NumberOfThreadsScheduledPerCore;
                    List<object>[] batches = new List<object>[batchCount];
                    for (int i = 0; i < batchCount; i++)
                    {
                        batches[i] = new List<object>();
                    }

                    int index = 0;
                    foreach (object item in items)
                    {
                        batches[index % batchCount].Add(item);
                        index++;
                    }

                    List<TaskExecutionBatch> scheduledBatches = new List<TaskExecutionBatch>();
                    foreach (List<object> batch in batches)
                    {
                        // Each batch gets one derived context, so the items in a batch share it.
                        IExecutionContext batchContext = derivation != null ? derivation.New(batch, Do) : context;
                        if (!childContexts.ContainsKey(batch))
                        {
                            childContexts.Add(batch, batchContext);
                        }
                        else
                        {
                            string warning = String.Format("Warning: ForEach task found duplicates of object {0} of type {1} in collection. Skipping duplicate entries ", batch, batch.GetType().FullName);
                            Log.Error(warning, this, LogEventTypes.TaskEvent);
                            Console.WriteLine(warning);
                            continue;
                        }

                        // The batch carries its item list and the name in Var to RunTaskBatch;
                        // this path does no pre- or post-processing and no coordination
                        // registration.
                        TaskExecutionBatch executionBatch = new TaskExecutionBatch() { Context = batchContext, Task = Do, Items = batch, ItemVarName = Var };
                        ThreadPool.QueueUserWorkItem(new WaitCallback(Task.RunTaskBatch), executionBatch);
                        scheduledBatches.Add(executionBatch);
                    }

                    // Blocks until the BatchCompletionEvent of every scheduled batch is signalled.
                    foreach (TaskExecutionBatch executionBatch in scheduledBatches)
                    {
                        executionBatch.BatchCompletionEvent.WaitOne();
                    }
                }
            }

            // Clearing runs after every child has finished, so values left only in derived
            // contexts are lost unless post-processing has read them. Without derivation the
            // shared context is not cleared.
            if (ClearChildContextsWhenComplete && derivation != null)
            {
                foreach (IExecutionContext childContext in derivation.DerivedTaskContexts.Values)
                {
                    childContext.Clear();
                }

                // The map itself is emptied only when it is a Dictionary; another IDictionary type
                // keeps its entries, though each context in it was cleared above.
                Dictionary<object, IExecutionContext> derivedContexts = derivation.DerivedTaskContexts as Dictionary<object, IExecutionContext>;
                if (derivedContexts != null)
                {
                    derivedContexts.Clear();
                }
            }

            // An exception from any earlier step skips AfterExecute, since no finally surrounds
            // the loop.
            if (activity != null)
            {
                activity.AfterExecute(this, context);
            }
        }

        private void _VerifyTask()
        {
            // Checks run in the order Var, In, Do, and the first one missing is reported with this
            // task's Oid.
            if (String.IsNullOrEmpty(Var))
            {
                string msg = String.Format("ForEach task {0} has no iteration variable specified", Oid);
                Log.Error(msg, this, LogEventTypes.TaskEvent);
                throw new InvalidOperationException(msg);
            }
            if (In == null)
            {
                string msg = String.Format("ForEach task {0} has no collection to iterate", Oid);
                Log.Error(msg, this, LogEventTypes.TaskEvent);
                throw new InvalidOperationException(msg);
            }
            if (Do == null)
            {
                string msg = String.Format("ForEach task {0} has no task to execute", Oid);
                Log.Error(msg, this, LogEventTypes.TaskEvent);
                throw new InvalidOperationException(msg);
            }
        }

        /// <summary>
        /// Saves the sequential flag when it differs from the default.
        /// </summary>
        protected override void SaveAttributes(XmlWriter writer, IXmlPersistenceContext persistenceContext)
        {
            base.SaveAttributes(writer, persistenceContext);
            // Only the non-default value is written; OptimizeWorkload and
            // NumberOfThreadsScheduledPerCore are not saved here.
            if (!InSequence)
            {
                writer.WriteAttributeString("sequential", "false");
            }
        }

        /// <summary>
        /// Saves the iteration variable, the collection and the task to execute.
        /// </summary>
        protected override void SaveContent(XmlWriter writer, IXmlPersistenceContext persistenceContext)
        {
            base.SaveContent(writer, persistenceContext);
            writer.WriteElementString("Var", XmlNamespace, Var);
            if (In != null)
            {
                writer.WriteStartElement("In", XmlNamespace);
                // Only a persistable object or a collection is stored; for a delegate or any other
                // value the In element is written empty.
                if (In is IXmlPersist || In is IEnumerable)
                {
                    XmlPersist.SaveObject(writer, In, persistenceContext);
                }
                writer.WriteEndElement();
            }
            if (Do != null)
            {
                writer.WriteStartElement("Do", XmlNamespace);
                XmlPersist.SaveObject(writer, Do, persistenceContext);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Loads the sequential flag.
        /// </summary>
        protected override void LoadAttributes(XPathNavigator itemNode, IXmlPersistenceContext persistenceContext)
        {
            base.LoadAttributes(itemNode, persistenceContext);
            // Any value other than exactly false, including a missing attribute, means sequential.
            if (itemNode.GetAttribute("sequential", "") == "false")
            {
                InSequence = false;
            }
            else
            {
                InSequence = true;
            }
        }

        /// <summary>
        /// Loads the iteration variable, the collection and the task to execute.
        /// </summary>
        protected override void LoadContent(XPathNavigator itemNode, IXmlPersistenceContext persistenceContext)
        {
            base.LoadContent(itemNode, persistenceContext);
            XPathNavigator varNode = itemNode.SelectSingleNode("al:Var", persistenceContext.NamespaceManager);
            if (varNode != null)
            {
                Var = varNode.Value;
            }
            XPathNavigator inNode = itemNode.SelectSingleNode("al:In", persistenceContext.NamespaceManager);
            // In is loaded only when the element exists and has no child named Collection in no
            // namespace; otherwise In keeps its current value.
            if (inNode != null && inNode.SelectSingleNode("Collection", persistenceContext.NamespaceManager) == null)
            {
                inNode.MoveToFirstChild();
                In = XmlPersist.LoadObject<object>(inNode, persistenceContext);
            }
            XPathNavigator doNode = itemNode.SelectSingleNode("al:Do", persistenceContext.NamespaceManager);
            if (doNode != null)
            {
                doNode.MoveToFirstChild();
                // Assigned through the Do setter, so the loaded task is linked to this task as its
                // parent.
                Do = XmlPersist.LoadObject<ITask>(doNode, persistenceContext);
            }
        }

        /// <summary>
        /// Forwards progress events from the task executed per item.
        /// </summary>
        internal void ProgressUpdate(ITask task, IExecutionContext context, ProgressEventType eventType, double progress, string message)
        {
            PostEvent(task, context, eventType, progress, message);
        }

        /// <summary>
        /// Enables notification of task progress for this task and the task executed per item.
        /// </summary>
        public override void NotifyProgress(TaskExecutionProgressNotification callback, IExecutionContext context)
        {
            base.NotifyProgress(callback, context);
            if (Do != null)
            {
                // Do reports to ProgressUpdate, which posts its events again through this task.
                Do.NotifyProgress(new TaskExecutionProgressNotification(ProgressUpdate), context);
            }
        }
    }
}
