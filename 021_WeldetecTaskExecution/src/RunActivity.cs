using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace Weldetec.TaskExecution
{
	/// <summary>
	/// A basic task.
	/// </summary>
	/// <remarks>A basic task can run only in one context and cannot have a strongly typed convenience method other than run. 
	/// This is because
	/// other than the task activity it does not have an execution method or additional data. Use a different task type for such scenarios.</remarks>
	[Serializable]
	public class RunActivity : Task
	{
	    public IExecutionCondition If { get; set; }

		public RunActivity()
		{
		}

		public RunActivity( ITaskActivity activity )
		{
			Activity = activity;
		}

        /// <summary>
        /// The If condition is checked against this task's derived context, if there is one.
        /// </summary>
        protected override void ExecuteTask( IExecutionContext context )
		{
            var execContext = GetTaskExecutionContext(this, context);
            if ( If != null && !If.IsTrue(execContext) )
                return;

            CheckIfSuspendOrAbort(execContext);
			var atomTaskActivity = Activity as IAtomicTaskActivity;
			if( atomTaskActivity != null )
			{
				if( atomTaskActivity.CanExecute(execContext) )
				{
					atomTaskActivity.Execute(this, execContext);
				}
			}
			else
			{
				var msg = string.Format("Illegal context argument when executing BasicTask {0}", Name);
				Log.Error(msg, this, LogEventTypes.TaskEvent);
				throw new ArgumentException(msg);
			}
		}

		#region persistence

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

		protected override void LoadContent( XPathNavigator itemNode, IXmlPersistenceContext persistenceContext )
		{
			base.LoadContent(itemNode, persistenceContext);
			var cond = itemNode.SelectSingleNode("al:If", persistenceContext.NamespaceManager);
			if( cond != null )
			{
				cond.MoveToFirstChild();
				If = XmlPersist.LoadObject<IExecutionCondition>(cond, persistenceContext);
			}
		}
		#endregion
	}
}
