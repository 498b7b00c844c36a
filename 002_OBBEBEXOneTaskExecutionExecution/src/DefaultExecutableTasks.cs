/*
 * Provides ready-made task types and a container that runs several tasks. ExecuteActionTask and
 * its generic form wrap a delegate, which can be marshalled onto the synchronization context that
 * was current when InvokeActionOnCurrentThread was switched on. ExecutableTaskContainer pairs each
 * task with one context item and nests a scope for each. It runs them in order or in parallel,
 * gathering failures when ContinueOnError is set, and reads and writes its task list as XML tagged
 * with each task's type name.
 */
namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    using Weldetec.TaskExecution;

    using OBBEBEX.One.TaskExecution.ExecutionModel.Core;
    using OBBEBEX.One.TaskExecution.Threading;

    using Log = Weldetec.TaskExecution.Log;
    using Parallel = System.Threading.Tasks.Parallel;

    /// <summary>
    /// Snapshot of one progress event handed to TaskStatusChanged handlers. Progress holds the
    /// value as posted, not the adjusted fraction that callbacks receive.
    /// </summary>
    public class TaskStatusEvent
    {
        public object Task { get; set; }
        public object Context { get; set; }
        public TaskProgressEventType EventType { get; set; }
        public double Progress { get; set; }
        public string Message { get; set; }
        public object Attachment { get; set; }
    }
   
    /// <summary>
    /// Execute passes this through unchanged and does not mark the scope faulted, so an abort is
    /// not reported as a task failure. The internal constructor lets only this assembly create it.
    /// </summary>
    public class ExecutableTaskAbortException : Exception
    {
        internal ExecutableTaskAbortException(string msg)
            : base(msg)
        {
        }
    }

    /// <summary>
    /// Runs a plain Action as a task. The context object is not used, except as the state passed to
    /// Send.
    /// </summary>
    public class ExecuteActionTask : ExecutableTaskBase
    {
        public ExecuteActionTask()
        {
            InvokeActionOnCurrentThread = false;
        }

        public ExecuteActionTask(Action exec)
        {
            this.ActionToExecute = exec;
            InvokeActionOnCurrentThread = false;
        }

        public ExecuteActionTask(Action exec, bool invokeActionOnCurrentThread)
        {
            this.InvokeActionOnCurrentThread = invokeActionOnCurrentThread;
            this.ActionToExecute = exec;
        }
        
        /// <summary>
        /// This property indicates whether this task should be invoked on the current threads synchronization context
        /// </summary>
        private bool _invokeOnCurrentThread;
        /// <summary>
        /// Setting true captures SynchronizationContext.Current at that moment, so set it on the
        /// thread whose context should run the action. If no context is current, nothing is
        /// captured and the action runs inline. Setting false later does not drop a context
        /// captured earlier.
        /// </summary>
        public bool InvokeActionOnCurrentThread
        {
            get
            {
                return _invokeOnCurrentThread;
            }
            set
            {
                _invokeOnCurrentThread = value;
                if (_invokeOnCurrentThread)
                {
                    _syncContext = SynchronizationContext.Current;
                }
            }
        }

        private SynchronizationContext _syncContext;

        [XmlIgnore]
        public Action ActionToExecute { private get; set; }

        /// <summary>
        /// With a captured context, Send blocks the executing thread until the action has run on
        /// that context. With none, the action runs on the executing thread. A null action makes
        /// the task a no-op that still completes.
        /// </summary>
        protected override void ExecuteTask(IScope scope, object context)
        {
            if (ActionToExecute != null)
            {
                if (_syncContext == null)
                    ActionToExecute();
                else
                {
                    var act = new SendOrPostCallback(o => { ActionToExecute(); });
                    _syncContext.Send(act, context);
                }
            }
        }
    }

    /// <summary>
    /// Typed variant with two delegate slots. When both are set, the scoped action wins and the
    /// plain action is never called.
    /// </summary>
    public class ExecuteActionTask<TData> : ExecutableTaskBase<TData>
    {
        public ExecuteActionTask()
        {
            InvokeActionOnCurrentThread = false;
        }

        public ExecuteActionTask(Action<TData> exec)
        {
            this.ActionToExecute = exec;
            InvokeActionOnCurrentThread = false;
        }

        public ExecuteActionTask(Action<IScope,TData> exec)
        {
            this.ScopedActionToExecute = exec;
            InvokeActionOnCurrentThread = false;
        }

        public ExecuteActionTask(Action<TData> exec, bool invokeActionOnCurrentThread)
        {
            this.ActionToExecute = exec;
            this.InvokeActionOnCurrentThread = invokeActionOnCurrentThread;
        }

        public ExecuteActionTask(Action<IScope, TData> exec, bool invokeActionOnCurrentThread)
        {
            this.ScopedActionToExecute = exec;
            this.InvokeActionOnCurrentThread = invokeActionOnCurrentThread;
        }

        /// <summary>
        /// This property indicates whether this task should be invoked on the current threads synchronization context
        /// </summary>
        private bool _invokeOnCurrentThread;
        public bool InvokeActionOnCurrentThread
        {
            get
            {
                return _invokeOnCurrentThread;
            }
            set
            {
                _invokeOnCurrentThread = value;
                if (_invokeOnCurrentThread)
                {
                    _syncContext = SynchronizationContext.Current;
                }
            }
        }

        private SynchronizationContext _syncContext;

        [XmlIgnore]
        public Action<IScope,TData> ScopedActionToExecute { private get; set; }

        [XmlIgnore]
        public Action<TData> ActionToExecute { private get; set; }

        protected override void ExecuteTask(IScope scope, TData context)
        {
            if (ScopedActionToExecute != null)
            {
                if (_syncContext == null)
                    ScopedActionToExecute(scope, context);
                else
                {
                    // The scope travels as the Send state, and the action runs only when it is a
                    // Scope instance, so any other IScope implementation is passed over on this
                    // path. The context comes from the closure.
                    SendOrPostCallback act = o =>
                    {
                        if (o is Scope)
                        {
                            ScopedActionToExecute((o as IScope), context);
                        }
                    };
                    _syncContext.Send(act, scope);
                }
                return;
            }

            if (ActionToExecute != null)
            {
                if (_syncContext == null)
                    ActionToExecute(context);
                else
                {
                    SendOrPostCallback act = o =>
                    {
                        // A null context is passed through as well, so the action also runs for a
                        // null context with a captured sync context.
                        if (o is TData || o == null)
                        {
                            ActionToExecute((TData)o);
                        }
                    };
                    _syncContext.Send(act, context);
                }
            }
        }
    }

    /// <summary>
    /// MaxDegreeOfParallelism and ContinueOnError affect only Execute. The XML methods carry just
    /// the task list.
    /// </summary>
    public class ExecutableTaskContainer : IXmlSerializable
    {
        /// <summary>
        /// Failures collected during one Execute call, replaced at the start of every call. It is a
        /// concurrent queue because parallel task bodies enqueue at the same time.
        /// </summary>
        private ConcurrentQueue<Exception> exceptions;

        public ExecutableTaskContainer()
        {
            Tasks = new List<IExecutableTask>();
        }

        public int MaxDegreeOfParallelism { get; set; }

        public bool ContinueOnError { get; set; }

        public IList<IExecutableTask> Tasks { get; set; }
            

        /// <summary>
        /// Context item i goes to Tasks[i], so the context must supply at least as many items as
        /// there are tasks, and extra items are ignored. Example: three tasks with contexts a, b,
        /// c, d run as (t0,a), (t1,b), (t2,c).
        /// </summary>
        public void Execute(IScope scope, System.Collections.IEnumerable context, bool runSequentially)
        {
            IList<object> contextList;

            exceptions = new ConcurrentQueue<Exception>();

            // Turns the context into an indexable list so that each task can look up its item by
            // position. An existing IList<object> is used as it is.
            if (context is IList<object>)
                contextList= context as IList<object>;
            else if (context is IEnumerable<object>)
                contextList = (context as IEnumerable<object>).ToList();
            else
            {
                contextList = new List<object>();
                foreach (object o in context)
                {
                    contextList.Add(o);
                }
            }

            // Every sub scope is nested before any task runs, so both modes use the same scopes in
            // the same order.
            var subtaskScopes = new List<IScope>();
            int count = 0;
            foreach (var t in Tasks)
            {
                object cnext = contextList[count++];
                IScope newScope = scope.NestScope(t, cnext);
                subtaskScopes.Add(newScope);
            }

            // Sequential mode: without ContinueOnError, the first failure leaves at once and later
            // tasks are skipped. With it, every task runs and all failures come back together in
            // one AggregateException.
            if (runSequentially)
            {
                count = 0;
                foreach (var t in Tasks)
                {
                    IScope newScope = subtaskScopes[count];
                    object cnext = contextList[count];
                    count++;
                    try
                    {
                        t.Execute(newScope, cnext);
                    }
                    catch (Exception e)
                    {
                        if (!this.ContinueOnError)
                            throw;
                        this.exceptions.Enqueue(e);
                    }
                }
                if(this.exceptions.Any())
                    throw new AggregateException(this.exceptions);
                return;
            }

           
            // Without ContinueOnError, a throwing body propagates out of Parallel.For, which stops
            // starting new iterations and wraps the failure in an AggregateException. With it, the
            // body queues the error so that every index still runs.
            Action<int> action = (i) =>
                                     {
                                         var innerTask = Tasks[i];
                                         object cnext = contextList[i];
                                         IScope newScope = subtaskScopes[i];
                                         try
                                         {
                                             innerTask.Execute(newScope, cnext);
                                         }
                                         catch (Exception e)
                                         {
                                             if (!this.ContinueOnError)
                                                 throw;
                                             this.exceptions.Enqueue(e);
                                         }
                                     };

            // A non-positive MaxDegreeOfParallelism falls back to the processor count. For
            // example, 0 on an eight-core machine allows eight tasks at once.
            Parallel.For(0, Tasks.Count,
                         new ParallelOptions
                             {
                                 MaxDegreeOfParallelism =
                                     MaxDegreeOfParallelism > 0 ? MaxDegreeOfParallelism : Environment.ProcessorCount
                             }, action);
            // Raised only after every index has finished, so queued failures never interrupt other
            // running tasks.
            if (exceptions.Any())
                throw new AggregateException(exceptions);
        }

        /// <summary>
        /// IXmlSerializable implementations return null here; ReadXml and WriteXml define the
        /// format.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Expects the Tasks element written by WriteXml. A Task whose Type doesn't resolve to an
        /// executable task is skipped, and any other element is passed over.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            // Steps past the container's own start element onto its first child, which should be
            // Tasks.
            reader.Read();
            if (reader.Name == "Tasks")
            {
                reader.Read();
                while (reader.NodeType != XmlNodeType.EndElement)
                {
                    if (reader.Name == "Task")
                    {
                        // The Type attribute holds the full type name that WriteXml stored. It is
                        // read before Read moves off the element.
                        var type = TypeLookup.GetType(reader.GetAttribute("Type"));
                        reader.Read();
                        if (type != null && typeof(IExecutableTask).IsAssignableFrom(type))
                        {
                            // A fresh XmlSerializer for the task type reads the inner element. A
                            // result that isn't an IExecutableTask is dropped.
                            var t = new XmlSerializer(type).Deserialize(reader) as IExecutableTask;
                            if (t != null)
                                this.Tasks.Add(t);
                        }
                        else
                            reader.Skip();

                        // Consumes the closing Task tag in both the deserialise branch and the
                        // skip branch, so the loop continues at the next sibling.
                        reader.ReadEndElement();
                        reader.MoveToContent();
                        continue;
                    }
                    // Any node that isn't a Task is passed over by jumping to the next Task
                    // element.
                    reader.ReadToFollowing("Task");
                }
                if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Tasks")
                    reader.ReadEndElement();
            }

            // Consumes the container's own end element, matching the Read at the top.
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            // Each task becomes a Task element whose Type attribute carries the concrete type's
            // full name, followed by that type's own XmlSerializer output. ReadXml depends on this
            // layout.
            writer.WriteStartElement("Tasks");
            if (this.Tasks != null)
            {
                foreach (var t in this.Tasks)
                {
                    writer.WriteStartElement("Task");
                    string typeName = t.GetType().FullName;
                    writer.WriteAttributeString("Type", typeName);
                    XmlSerializer s = new XmlSerializer(t.GetType());
                    s.Serialize(writer, t);
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
        }
    }
}
