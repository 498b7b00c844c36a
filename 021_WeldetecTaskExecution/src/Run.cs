/*
 * Runs the children of a composite task, either one after another on the calling thread or all at
 * once on thread pool workers, and skips everything when the optional condition is false. Each
 * child gets a derived context when the current context supports derivation. The child is
 * pre-processed through the composite activity or the pre-process delegate, registered in its
 * context, executed, and then post-processed the same way. In parallel mode, post-processing waits
 * until every child has been queued and then follows each child's completion in turn. The
 * sequential flag and the condition are persisted as XML.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Threading;

namespace Weldetec.TaskExecution
{
	/// <summary>
	/// A composite task.
	/// </summary>
	/// <remarks>Key property is to indicate data parallelism.</remarks>
	[Serializable]
	public class Run : CompositeTask
	{
		/// <summary>
		/// Set to true by every constructor. When false, each child is started on the thread pool
		/// instead of running inline.
		/// </summary>
		public bool InSequence { get; set; }

		[XmlIgnore]
		public IExecutionCondition If { get; set; }

        public Run()
		{
			InSequence = true;
		}

		public Run(string name) : base(name)
		{
			InSequence = true;
		}

		public Run( params ITask[] children )
		{
            InSequence = true;
			foreach( var child in children )
			{
				AddTask(child);
			}
		}

		public Run(PreProcessChildActivity preProcessChildActivityDelegate, PostProcessChildActivity postProcessChildActivityDelegate ) 
			: base(preProcessChildActivityDelegate, postProcessChildActivityDelegate)
		{
			InSequence = true;
		}

	    protected override void ExecuteTask( IExecutionContext outerContext )
		{
			if( Tasks.Count == 0 )
				return;

            // Uses the context derived for this Run when the outer context holds one, so the If
            // condition and all children see that context.
            var context = GetTaskExecutionContext(this, outerContext);
			if( If != null && !If.IsTrue(context))
				return;

			context[NumberOfCompletedChildTasks] = 0;
			CheckIfSuspendOrAbort(context);
			var compositeActivity = Activity as ICompositeTaskActivity;
			compositeActivity?.BeforeExecute(this, context);
			var contextDerivation = context as ITaskContextDerivation;
            var subContextMap = new Dictionary<ITask, IExecutionContext>(Tasks.Count);
            TaskCollection taskList = Tasks;
			// The child list is copied under a lock, so tasks added or removed during execution do
			// not disturb the loop below.
			Monitor.Enter(taskList);
			var tasks = new List<ITask>(taskList);
			Monitor.Exit(taskList);
            var subContext = context;
			foreach( var task in tasks )
			{
				// the derived context is created before pre-processing
				subContext = contextDerivation != null ? contextDerivation.New(task) : context;
				// The map is keyed by task, so the same task instance appearing twice in Tasks
				// makes Dictionary.Add throw.
				subContextMap.Add(task, subContext);

				if ( task.Activity != null && compositeActivity != null )
				{
					compositeActivity.PreProcessChildTask(this, task, context, subContext);
				}
				else
				{
					PreProcessChildActivityDelegate?.Invoke(task, context, subContext);
				}

				// register the task in the sub context
				if (subContext is ITaskContextCoordination taskContext2)
				{
					taskContext2.RegisterTaskInContext(task);
				}

                // Task.RunTask catches any exception from the child, logs it, and still calls
                // Complete on the child's context, which the wait loop below depends on.
                if ( !InSequence )
				{
                    var rec = new TaskExecutionRecord{Task = task, Context = subContext};
					ThreadPool.QueueUserWorkItem(Task.RunTask, rec);
				}
				else
				{
                    task.Execute(subContext);
                    if (task.Activity != null && compositeActivity != null)
                    {
                        compositeActivity.PostProcessChildTask(this, task, context, subContextMap[task]);
                    }
                    else
                    {
                        PostProcessChildActivityDelegate?.Invoke(task, context, subContextMap[task]);
                    }

					if (task is ITaskControl && subContext is ITaskContextCoordination taskContext1)
					{
						taskContext1.Complete(task);
					}
					CheckIfSuspendOrAbort(context);
				}
			}
			if( !InSequence )
			{
                // wait till all done
                foreach (var task in tasks)
				{
					// Children whose context is not ITaskContextCoordination were queued but are
					// neither waited for nor post-processed.
					if (!(subContextMap[task] is ITaskContextCoordination taskContext))
						continue;
                    taskContext.WaitOnTaskCompletion(task);
                    if (task.Activity != null && compositeActivity != null)
                    {
                        compositeActivity.PostProcessChildTask(this, task, context, subContextMap[task]);
                    }
                    else
                    {
                        PostProcessChildActivityDelegate?.Invoke(task, context, subContextMap[task]);
                    }
                }
			}
			compositeActivity?.AfterExecute(this, context);
		}

		#region persistence

		protected override void SaveAttributes( XmlWriter writer, IXmlPersistenceContext persistenceContext )
		{
            base.SaveAttributes(writer, persistenceContext);
			// The attribute is written only when the value is false, and loading reacts only to
			// the literal string false, so a missing attribute means sequential.
			if( !InSequence )
			{
				writer.WriteAttributeString("sequential", "false");
			}
		}

		protected override void SaveContent( XmlWriter writer, IXmlPersistenceContext persistenceContext )
		{
			base.SaveContent(writer, persistenceContext);
			if( If != null )
			{
				writer.WriteStartElement("If", XmlNamespace);
				XmlPersist.SaveObject(writer, If, persistenceContext);
				writer.WriteEndElement();
			}
		}

		protected override void LoadAttributes(XPathNavigator itemNode, IXmlPersistenceContext persistenceContext)
		{
			base.LoadAttributes(itemNode, persistenceContext);
			if( itemNode.GetAttribute("sequential", "") == "false" )
			{
				InSequence = false;
			}
		}

		protected override void LoadContent( XPathNavigator itemNode, IXmlPersistenceContext persistenceContext )
		{
			base.LoadContent(itemNode, persistenceContext);
			var cond = itemNode.SelectSingleNode("al:If", persistenceContext.NamespaceManager);
			if( cond != null )
			{
				// Moves from the If wrapper element to the serialized condition inside it.
				cond.MoveToFirstChild();
				If = XmlPersist.LoadObject<IExecutionCondition>(cond, persistenceContext);
			}
		}
		#endregion
	}
}
