/*
 * Runs one of two child tasks depending on a test of the execution context. ExecuteTask checks
 * that a condition and a Then task are set, evaluates the If object and the Condition delegate,
 * and runs Then when either holds, otherwise Else when it is present. The chosen branch runs in a
 * context derived from this task's context when that context supports derivation, and a composite
 * activity bound to this task is called before, around and after the branch. SaveContent and
 * LoadContent persist If, Then and Else as child elements, and NotifyProgress routes the branches'
 * progress events through this task.
 */
using System;
using System.Xml;
using System.Xml.XPath;

namespace Weldetec.TaskExecution
{
    /// <summary>
    /// A task that executes its <see cref="Then"/> task when its condition holds and its optional <see cref="Else"/> task otherwise.
    /// </summary>
    [Serializable()]
    public class Conditional : Task
    {
        /// <summary>
        /// Condition object evaluated against the execution context.
        /// </summary>
        public IExecutionCondition If { get; set; }

        /// <summary>
        /// Condition delegate evaluated against the execution context.
        /// </summary>
        public Predicate<IExecutionContext> Condition { get; set; }

        /// <summary>
        /// Task executed when the condition holds.
        /// </summary>
        public ITask Then { get; set; }

        /// <summary>
        /// Task executed when the condition does not hold. Optional.
        /// </summary>
        public ITask Else { get; set; }

        /// <summary>
        /// Evaluates the condition and executes the selected branch task.
        /// </summary>
        protected override void ExecuteTask(IExecutionContext context)
        {
            // Either test is enough, so a task with only the Condition delegate set passes this
            // check.
            if (If == null && Condition == null)
            {
                string msg = "Conditional task has no condition";
                Log.Error(msg, this, LogEventTypes.TaskEvent);
                throw new InvalidOperationException(msg);
            }

            // Else may stay null, but Then may not, even when the condition would turn out false.
            if (Then == null)
            {
                string msg = "Conditional task has no Then task";
                Log.Error(msg, this, LogEventTypes.TaskEvent);
                throw new InvalidOperationException(msg);
            }

            // Validation runs before the context is resolved, so a misconfigured task throws
            // without touching the context or the activity.
            IExecutionContext localContext = GetTaskExecutionContext(this, context);
            CheckIfSuspendOrAbort(localContext);

            ICompositeTaskActivity activity = Activity as ICompositeTaskActivity;
            if (activity != null)
            {
                activity.BeforeExecute(this, localContext);
            }

            // derivation is null when the local context cannot create child contexts; the branch
            // then shares localContext and reads and changes its members directly.
            ITaskContextDerivation derivation = localContext as ITaskContextDerivation;
            ITask branch = null;
            // If is evaluated first and short-circuits: when If is true the Condition delegate is
            // never called, and when If is null or false, Condition decides. Example: If false and
            // Condition true gives Then; both false with Else null runs no branch, yet
            // BeforeExecute and AfterExecute still run.
            if ((If != null && If.IsTrue(localContext)) || (Condition != null && Condition(localContext)))
            {
                branch = Then;
            }
            else if (Else != null)
            {
                branch = Else;
            }

            if (branch != null)
            {
                IExecutionContext childContext = derivation != null ? derivation.New(branch) : localContext;
                // Pre- and post-processing of the branch run only when both this task's composite
                // activity and the branch's own activity are set.
                if (branch.Activity != null && activity != null)
                {
                    activity.PreProcessChildTask(this, branch, localContext, childContext);
                }

                ITaskContextCoordination coordination = childContext as ITaskContextCoordination;
                if (coordination != null)
                {
                    coordination.RegisterTaskInContext(branch);
                }

                branch.Execute(childContext);

                if (branch.Activity != null && activity != null)
                {
                    activity.PostProcessChildTask(this, branch, localContext, childContext);
                }

                // coordination is non-null exactly when childContext is ITaskContextCoordination,
                // so Complete is reached only for a branch that also implements ITaskControl;
                // other branches are registered but not completed here.
                if (branch is ITaskControl && childContext is ITaskContextCoordination)
                {
                    coordination.Complete(branch);
                }
            }

            if (activity != null)
            {
                activity.AfterExecute(this, localContext);
            }
        }

        /// <summary>
        /// Saves the condition and the branch tasks.
        /// </summary>
        protected override void SaveContent(XmlWriter writer, IXmlPersistenceContext persistenceContext)
        {
            base.SaveContent(writer, persistenceContext);
            // Only If is written. The Condition delegate is not persisted, so a task that used
            // only Condition loads with no condition, and its ExecuteTask then throws.
            if (If != null)
            {
                writer.WriteStartElement("If", XmlNamespace);
                XmlPersist.SaveObject(writer, If, persistenceContext);
                writer.WriteEndElement();
            }
            if (Then != null)
            {
                writer.WriteStartElement("Then", XmlNamespace);
                XmlPersist.SaveObject(writer, Then, persistenceContext);
                writer.WriteEndElement();
            }
            if (Else != null)
            {
                writer.WriteStartElement("Else", XmlNamespace);
                XmlPersist.SaveObject(writer, Else, persistenceContext);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Loads the condition and the branch tasks.
        /// </summary>
        protected override void LoadContent(XPathNavigator itemNode, IXmlPersistenceContext persistenceContext)
        {
            base.LoadContent(itemNode, persistenceContext);
            XPathNavigator ifNode = itemNode.SelectSingleNode("al:If", persistenceContext.NamespaceManager);
            if (ifNode != null)
            {
                // MoveToFirstChild steps from the wrapper element to the element of the stored
                // object before that object is loaded.
                ifNode.MoveToFirstChild();
                If = XmlPersist.LoadObject<IExecutionCondition>(ifNode, persistenceContext);
            }
            XPathNavigator thenNode = itemNode.SelectSingleNode("al:Then", persistenceContext.NamespaceManager);
            if (thenNode != null)
            {
                thenNode.MoveToFirstChild();
                Then = XmlPersist.LoadObject<ITask>(thenNode, persistenceContext);
            }
            XPathNavigator elseNode = itemNode.SelectSingleNode("al:Else", persistenceContext.NamespaceManager);
            if (elseNode != null)
            {
                elseNode.MoveToFirstChild();
                Else = XmlPersist.LoadObject<ITask>(elseNode, persistenceContext);
            }
        }

        /// <summary>
        /// Forwards progress events from the branch tasks.
        /// </summary>
        internal void ProgressUpdate(ITask task, IExecutionContext context, ProgressEventType eventType, double progress, string message)
        {
            PostEvent(task, context, eventType, progress, message);
        }

        /// <summary>
        /// Enables notification of task progress for this task and its branch tasks.
        /// </summary>
        public override void NotifyProgress(TaskExecutionProgressNotification callback, IExecutionContext context)
        {
            // The branches report to ProgressUpdate rather than to callback, so their events are
            // posted again through this task.
            base.NotifyProgress(callback, context);
            if (Then != null)
            {
                Then.NotifyProgress(new TaskExecutionProgressNotification(ProgressUpdate), context);
            }
            if (Else != null)
            {
                Else.NotifyProgress(new TaskExecutionProgressNotification(ProgressUpdate), context);
            }
        }
    }
}
