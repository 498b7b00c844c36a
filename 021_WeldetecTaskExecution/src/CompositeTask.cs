namespace Weldetec.TaskExecution
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;

    /// <summary>
    /// A task that is composed by child tasks. A composite task may or may not have an execution context. A traditional pipeline is composte task that executes all child tasks linearly. The CompositeTask class is an abstract class that implements the basic behavior of a composite task. 
    /// </summary>
    [Serializable()]
    public abstract class CompositeTask : Task, ICompositeTask
    {
        //
        // backing store for child tasks. Because TaskCollection maintains a secondary backing store with stimates, the need to
        // be initialized by the owning task. "this" in this case.
        //
        private TaskCollection _tasks;

        /// <summary>
        /// Data member bound to <see cref="PreProcessChildActivityDelegate"/> property. See <see cref="PreProcessChildActivityDelegate"/> property for more information.
        /// </summary>
        private PreProcessChildActivity _preProcessChildActivityDelegate;

        /// <summary>
        /// Data member bound to <see cref="PostProcessChildActivityDelegate"/> property. See <see cref="PostProcessChildActivityDelegate"/> property for more information.
        /// </summary>
        private PostProcessChildActivity _postProcessChildActivityDelegate;

        /// <summary>
        /// Gets or specifies pre-processing delegate. Null if not set.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public PreProcessChildActivity PreProcessChildActivityDelegate
        {
            get
            {
                return _preProcessChildActivityDelegate;
            }

            set
            {
                _preProcessChildActivityDelegate = value;
            }
        }

        /// <summary>
        /// Gets or specifies post-processing delegate. Null if not set.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public PostProcessChildActivity PostProcessChildActivityDelegate
        {
            get
            {
                return _postProcessChildActivityDelegate;
            }

            set
            {
                _postProcessChildActivityDelegate = value;
            }
        }

        /// <summary>
        /// Name of the context member that counts the child tasks that have completed.
        /// </summary>
        #pragma warning disable 1591
        public const string NumberOfCompletedChildTasks = "_nCompletedTasks_";
        #pragma warning restore 1591

        /// <summary>
        /// Default constructor expected by the xml serializer.
        /// </summary>
        protected CompositeTask() 
        {
            // The collection is bound to this task so that every child it inserts gets this
            // composite as its ParentTask. This lets child events propagate up to the root.
            _tasks = new TaskCollection(this);
        }

        /// <summary>
        /// Constructs a composite task with a name.
        /// </summary>
        protected CompositeTask(string name) 
            : base(name) 
        {
            _tasks = new TaskCollection(this);
        }
        
        /// <summary>
        /// Constructs a composite task specifying pre- and post-processing delegates for child tasks.
        /// </summary>
        protected CompositeTask(PreProcessChildActivity preProcessChildActivityDelegate, PostProcessChildActivity postProcessChildActivityDelegate) 
        {
            _tasks = new TaskCollection(this);
            _preProcessChildActivityDelegate = preProcessChildActivityDelegate;
            _postProcessChildActivityDelegate = postProcessChildActivityDelegate;
        }

        /// <summary>
        /// Not supported. Use Add(ITask task) to add tasks to a composite.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        ITask ICompositeItem<ITask>.this[string name]
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Not supported. Use Add(ITask task) to add tasks to a composite.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        ITask ICompositeItem<ITask>.this[Guid oid]
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Exposes the collection of child tasks.
        /// </summary>
        public IList<ITask> Items
        {
            get { return _tasks; }
        }

        /// <summary>
        /// Adds a task to the collection of child tasks.
        /// </summary>
        /// <param name="item"></param>
        public ICompositeItem<ITask> Add(ITask item)
        {
            // Delegates to AddTask, so the child gets the default weight of 1.0.
            return AddTask(item);
        }


        /// <summary>
        /// Adds a task to the collection of child tasks.
        /// </summary>
        /// <param name="item">An ITask object</param>
        /// <returns>This composite task.</returns>
        public ICompositeTask AddTask(ITask item)
        {
            // 1.0 is also what GetEstimatedDuration returns for a task with no recorded weight, so
            // an explicit default and a missing one behave alike.
            return AddTask(item, 1.0);
        }

        /// <summary>
        /// Adds a task and a weight factor expressing the estimated time to execute the task to the collection of child tasks.
        /// </summary>
        /// <param name="item">An ITask object</param>
        /// <param name="elapsedTimeEstimateInSeconds">Estimated execution duration in seconds</param>
        /// <returns>This composite task.</returns>
        public ICompositeTask AddTask(ITask item, double elapsedTimeEstimateInSeconds)
        {
            // Adding a task that is already a child lists it a second time but keeps one weight
            // entry, overwritten with the last value given.
            _tasks.Add(item, elapsedTimeEstimateInSeconds);
            // InsertItem has already set ParentTask to this collection's parent, which is this
            // task. The assignment is repeated here on the returned child.
            item.ParentTask = this;
            return this;
        }

        /// <summary>
        /// Gets the weight factor assigned to a task. Returns 1.0 if no weight has been set for the task.
        /// </summary>
        /// <param name="childTask">An ITask object</param>
        /// <returns>A value expressing the estimated duration of the task</returns>
        public double GetEstimatedDuration(ITask childTask)
        {
            // Returns 1.0 for tasks that were added without a weight or are not children at all.
            return _tasks.GetEstimatedDuration(childTask);
        }

        /// <summary>
        /// Removes a task from the collection of child tasks.
        /// </summary>
        public void Remove(ITask item)
        {
            if (_tasks.Contains(item))
            {
                // Removing a child also drops its weight entry. If the same task was added twice,
                // the copy that remains loses its weight and falls back to 1.0.
                _tasks.Remove(item);
            }
        }

        /// <summary>
        /// Removes a child task by name.
        /// </summary>
        public void Remove(string name)
        {
            // Names are not required to be unique, so only the first child with a matching name is
            // removed. An unmatched name removes nothing.
            ITask taskToBeRemoved = null;
            foreach (ITask t in _tasks)
            {
                if (t.Name == name)
                {
                    taskToBeRemoved = t;
                    break;
                }
            }
            
            if (taskToBeRemoved != null)
            {
                _tasks.Remove(taskToBeRemoved);
            }
        }

        /// <summary>
        /// Collection of tasks executed by this task.
        /// </summary>
        public TaskCollection Tasks 
        {
            get 
            {
                return _tasks;
            }
            set 
            {
                // The assigned collection is not stored as is. It is copied into a new collection
                // bound to this task, so every child is reparented. Weights carry over only when
                // the value is a TaskCollection; otherwise each child reads back as 1.0.
                _tasks =  new TaskCollection(this, value);
            }
        }

        /// <summary>
        /// Weights (estimated execution times in seconds) of child tasks. This readonly property supports the serializer.
        /// </summary>
        #pragma warning disable 1591
        protected IDictionary<ITask, Double> TaskWeights
        {
            get
            {
                // Returns the collection's own weight dictionary, not a copy, so changes made
                // through it affect the children's weights.
                return _tasks.GetTaskWeights();
            }
        }
        #pragma warning restore 1591

        /// <summary>
        /// Standard Save override.
        /// </summary>
        /// <param name="writer">XmlWriter interface</param>
        /// <param name="persistenceContext">See <see cref="IXmlPersist"/> interface</param>
        protected override void SaveContent(System.Xml.XmlWriter writer, IXmlPersistenceContext persistenceContext)
        {
            base.SaveContent(writer, persistenceContext);
            // Each child is wrapped in a Task element carrying its weight. LoadContent expects
            // exactly this Tasks/Task/child nesting.
            writer.WriteStartElement("Tasks", this.XmlNamespace);
            foreach (ITask task in this.Tasks)
            {
                // Children that do not implement IXmlPersist are skipped without notice and are
                // missing after a reload.
                if (task is IXmlPersist)
                {
                    writer.WriteStartElement("Task", this.XmlNamespace);
                    Double ewtemp = GetEstimatedDuration(task);                    
                    // Invariant culture keeps the decimal point stable, so 2.5 is written as "2.5"
                    // and not "2,5", matching the invariant Double.Parse in LoadContent.
                    writer.WriteAttributeString("weight", ewtemp.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    (task as IXmlPersist).Save(writer, persistenceContext);
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Loads the task from an xml representation.
        /// </summary>
        /// <param name="itemNode"></param>
        /// <param name="persistenceContext"></param>
        protected override void LoadContent(System.Xml.XPath.XPathNavigator itemNode, IXmlPersistenceContext persistenceContext)
        {
            base.LoadContent(itemNode, persistenceContext);
            System.Xml.XmlNamespaceManager nsmgr = persistenceContext.NamespaceManager;
            // The "al" prefix must be mapped in the context's namespace manager to the namespace
            // the Tasks element was saved under, or no children are found.
            System.Xml.XPath.XPathNavigator tasksNode = itemNode.SelectSingleNode("al:Tasks", nsmgr);
            if (tasksNode != null)
            {
                foreach (System.Xml.XPath.XPathNavigator node in tasksNode.Select("al:Task", nsmgr))
                {
                    // The weight is read from the Task wrapper before the navigator moves to the
                    // child element. A missing attribute yields an empty string, which
                    // Double.Parse rejects with a FormatException.
                    string ewstring = node.GetAttribute("weight", "");
                    node.MoveToFirstChild();                    
                    ITask t = XmlPersist.LoadObject<ITask>(node);
                    // AddTask reparents the loaded child and restores its saved weight.
                    AddTask(t, Double.Parse(ewstring, System.Globalization.CultureInfo.InvariantCulture));
                }
            }
        }


        /// <summary>
        /// Forwards event from child to this task's context and ultimately to the registered event handler(s), which may or may not be set at this level.
        /// </summary>
        internal void ProgressUpdate(ITask task, IExecutionContext context, ProgressEventType eventType, double progress, string message)
        {
            // The originating child is passed on unchanged, so handlers further up can still tell
            // which task reported.
            PostEvent(task, context, eventType, progress, message);
        }

        /// <summary>
        /// Enables notification of task progress. Forwards progress reporting delegate <paramref name="callback"/> to all child tasks so that they may be post progress updates for the current context as their execution progresses
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="context"></param>
        [SuppressMessage("Microsoft.Naming", "CA1716")]
        public override void NotifyProgress(TaskExecutionProgressNotification callback, IExecutionContext context)
        {
            base.NotifyProgress(callback, context);
            // The child list is copied while the collection is locked. Callbacks are then
            // registered on the copy without holding the lock.
            Monitor.Enter(this.Tasks);
            List<ITask> tasks = new List<ITask>(this.Tasks);
            Monitor.Exit(this.Tasks);            
            foreach (ITask task in tasks)
            {
                // Children report to this task's ProgressUpdate rather than to the caller's
                // callback, so their events pass through this task's PostEvent.
                task.NotifyProgress(new TaskExecutionProgressNotification(ProgressUpdate), context);
            }
        }

        /// <summary>
        /// Standard xml serialization ReadXml override.
        /// </summary>
        protected override void ReadXmlContent(System.Xml.XmlReader reader)
        {
            //
            // need to overload ReadXml to account for dynamic persistence of child element types. For example, a Pipeline 
            // serializes as a node of its child tasks' types.
            //

            reader.Read();
            //
            // call the parent version
            //
            base.ReadXmlContent(reader);
            //
            // Now deserialize this objects own content, which is complicated because of potentially varying elements in the Tasks element.
            //
            if (reader.NodeType != System.Xml.XmlNodeType.EndElement)
            {
                // Expected shape: a Tasks element holding Task elements, each with an
                // assembly-qualified Type attribute and the serialized child inside.
                reader.ReadStartElement("Tasks");
                bool more = (reader.NodeType == System.Xml.XmlNodeType.EndElement) ? false : true;
                while (more)
                {
                    // The Type attribute must be read while the reader is still on the Task
                    // wrapper, before Read moves it to the child.
                    Type t = Type.GetType(reader.GetAttribute("Type"));
                    reader.Read();
                    // Type.GetType returns null for a name it cannot resolve. Such entries, and
                    // types that are not ITask, are skipped.
                    if (t != null && typeof(ITask).IsAssignableFrom(t))
                    {
                        System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(t);
                        object obj = s.Deserialize(reader);
                        ITask task = obj as ITask;
                        if (obj is ITask)
                        {
                            // This format carries no weights, so children read here get the
                            // default weight of 1.0.
                            this.AddTask(task);
                        }
                    }
                    else
                    {
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                    more = reader.MoveToContent() != System.Xml.XmlNodeType.EndElement;
                }
                reader.ReadEndElement();
            }
            else
            {
                reader.Skip();
            }
        }

        /// <summary>
        /// Enables xml serialization provider to serialize child objects of any lawful type.
        /// </summary>
        /// <param name="writer"></param>
        protected override void WriteXmlContent(System.Xml.XmlWriter writer)
        {
            base.WriteXmlContent(writer);
            writer.WriteStartElement("Tasks");
            foreach (ITask task in this.Tasks)
            {
                writer.WriteStartElement("Task");
                // The assembly-qualified name lets ReadXmlContent resolve the child type even when
                // it lives in another assembly.
                writer.WriteAttributeString("Type", task.GetType().AssemblyQualifiedName);
                System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(task.GetType());
                s.Serialize(writer, task);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }

}
