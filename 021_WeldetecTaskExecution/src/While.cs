/*
 * Repeatedly executes a single Do task while either the If condition or the Condition predicate
 * holds, testing them again before every pass. The child context for Do is derived once before the
 * loop and reused on every pass. A composite activity, if present, brackets each pass with
 * BeforeExecute and AfterExecute, including the last pass whose test fails. Progress events from
 * Do are relayed to this task's observers.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace Weldetec.TaskExecution
{
	/// <remarks>
	/// This for now just is a contrainer for the condtition(s) and a single task to do. The Do task can be a 
	/// composite when more actions needed.
	/// </remarks>
	[Serializable]
	public class While : Task
	{
		public IExecutionCondition If { get; set; }

        public Predicate<IExecutionContext> Condition { get; set; }

		public ITask Do { get; set; }

		protected override void ExecuteTask( IExecutionContext context )
		{
			// At least one of If and Condition is required, as is a Do task, and each failed check
			// logs before throwing.
			if( If == null && Condition == null )
			{
				Log.Error("While task has no condition", this, LogEventTypes.TaskEvent);
				throw new InvalidOperationException("While task has no condition");
			}
			if( Do == null )
			{
				Log.Error("While task has no Do task", this, LogEventTypes.TaskEvent);
				throw new InvalidOperationException("While task has no Do task");
			}
            var execContext = GetTaskExecutionContext(this, context);
            var contextDerivation = execContext as ITaskContextDerivation;
            // The same context object is passed to Do on every pass, so whatever Do stores in it
            // carries over to the next pass and to the condition tests.
            var childContext = contextDerivation?.New(Do) ?? execContext;

			var isTrue = true;
			while( isTrue )
			{
                CheckIfSuspendOrAbort(execContext);
				var compositeActivity = Activity as ICompositeTaskActivity;
				compositeActivity?.BeforeExecute(this, execContext);
				var task = Do;
                // retest the condition before executing the task each time
                if ( (If != null && If.IsTrue(execContext)) || (Condition != null && Condition(execContext)) )
                {
                    // Unlike Run, there is no delegate fallback here. Unless both the child
                    // activity and a composite activity are present, pre- and post-processing are
                    // skipped.
                    if (task.Activity != null && compositeActivity != null)
                    {
                        compositeActivity.PreProcessChildTask(this, task, execContext, childContext);
                    }

                    if (childContext is ITaskContextCoordination taskContext2)
                    {
                        taskContext2.RegisterTaskInContext(task);
                    }
                    task.Execute(childContext);
					if( task.Activity != null && compositeActivity != null )
					{
						compositeActivity.PostProcessChildTask(this, task, execContext, childContext);
					}

					if (task is ITaskControl && childContext is ITaskContextCoordination taskContext1)
					{
						taskContext1.Complete(task);
					}
				}
				else
				{
					// Ending the loop here still lets AfterExecute run for this final pass.
					isTrue = false;
				}
				compositeActivity?.AfterExecute(this, execContext);
			}
		}

		public While() { }

		#region persistence

		/// <summary>
		/// The Condition predicate is not written, so a reloaded While can be driven only by If.
		/// </summary>
		protected override void SaveContent( XmlWriter writer, IXmlPersistenceContext persistenceContext )
		{
			base.SaveContent(writer, persistenceContext);
			if( If != null )
			{
				writer.WriteStartElement("If", XmlNamespace);
				XmlPersist.SaveObject(writer, If, persistenceContext);
				writer.WriteEndElement();
			}
			if( Do != null )
			{
				writer.WriteStartElement("Do", XmlNamespace);
				XmlPersist.SaveObject(writer, Do, persistenceContext);
				writer.WriteEndElement();
			}
		}

		protected override void LoadContent( XPathNavigator itemNode, IXmlPersistenceContext persistenceContext )
		{
			base.LoadContent(itemNode, persistenceContext);
			var cond = itemNode.SelectSingleNode("al:If", persistenceContext.NamespaceManager);
			if( cond != null )
			{
				cond.MoveToFirstChild();
				If = XmlPersist.LoadObject<IExecutionCondition>(cond, persistenceContext);
			}

			var task = itemNode.SelectSingleNode("al:Do", persistenceContext.NamespaceManager);
			if( task != null )
			{
				task.MoveToFirstChild();
				Do = XmlPersist.LoadObject<ITask>(task, persistenceContext);
			}
		}
		#endregion

		internal void ProgressUpdate(ITask task, IExecutionContext context, ProgressEventType eventType, double progress, string message)
		{
			PostEvent(task, context, eventType, progress, message);
		}

		/// <summary>
		/// Do is subscribed with the same context, and ProgressUpdate relays its events under Do's
		/// identity to this task's callbacks. If the base call throws for a duplicate context, Do
		/// is not subscribed.
		/// </summary>
		public override void NotifyProgress(TaskExecutionProgressNotification callback, IExecutionContext context)
		{
			base.NotifyProgress(callback, context);

			Do?.NotifyProgress(ProgressUpdate, context);
		}
	}
}
