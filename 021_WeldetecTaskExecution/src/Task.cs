/*
 * Base for all tasks. Execute wraps the overridable ExecuteTask in a fixed sequence of progress
 * events, dependency waits, breakpoint checks, suspend and abort checks, and completion. Progress
 * observers are stored per execution context. ComputeProgress weights child progress by estimated
 * duration and passes the result up the parent chain until a task without a parent reports it to
 * its observer. The static RunTask and RunTaskBatch are thread pool entry points that catch
 * failures and still mark the task complete, while the activity is persisted as a nested XML
 * element.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Threading;
using System.Diagnostics;

namespace Weldetec.TaskExecution
{
	/// <summary>
	/// A task.
	/// </summary>
	/// <remarks>This is the base class for all tasks. Execution policy is implemented in the activity associated with a task.
	/// </remarks>
	[Serializable]
	public abstract class Task : PersistentItem, ITask, IIdentity, ITaskControl, ITaskDebug, ITaskData
	{
		#region constructors
		protected Task()
		{
			_dependsOn = new List<ITask>();
			_completionEvent = new ManualResetEvent(false);
			// Every task starts with breakpoints B and E, which PreExecute and PostExecute check.
			// The list is a copy, so changing one task's BreakPoints leaves other tasks
			// unaffected.
			_breakPoints = new List<string>(defaultBreakpoints);
		}

		protected Task( string name ) : this()
		{
			Name = name;
		}
		#endregion
		#region public static methods

		public static Run Run()
		{
			return new Run();
		}
		public static Run Run( string name )
		{
			return new Run(name);
		}

		/// <summary>
		/// Run already defaults InSequence to true, so these return the same as Run().
		/// </summary>
		public static Run RunInSequence()
		{
			return new Run{InSequence=true};
		}

		public static Run RunInSequence( string name )
		{
			return new Run(name){InSequence=true};
		}

		public static RunActivity RunActivity()
		{
			return new RunActivity();
		}

		public static RunActivity RunActivity( ITaskActivity activity )
		{
			return new RunActivity{Activity=activity};
		}
		#endregion
		#region static methods
		/// <summary>
		/// Thread pool entry for one child. The input must be a TaskExecutionRecord whose context
		/// implements ITaskContextCoordination. Any exception is logged with the task information
		/// and the task is still completed, so the exception does not escape the worker thread.
		/// </summary>
		protected static void RunTask( object input )
		{
			var ter = input as TaskExecutionRecord;
			var task = ter.Task;
			var taskControl = task as ITaskControl;
			var context = ter.Context as ITaskContextCoordination;

			try
			{
				task.Execute(context);
			}
		    catch (AbortedTaskExecutionException e)
		    {
                var taskInfo = task.GetTaskInformation();
                var abortMessage =
		            $"_RunTask - aborted task {task.Name} on thread {Thread.CurrentThread.ManagedThreadId}. Task information: {taskInfo}. Exception message: {e.Message}. Stack trace: {e.StackTrace}";

		        Trace.WriteLine(abortMessage);
		        Log.Error(abortMessage, taskControl, LogEventTypes.TaskEvent);
		        context.Complete(task);
            }
            catch (Exception e)
			{
                var taskInfo = task.GetTaskInformation();
                var exceptionMessage =
                    $"_RunTask - exception in task {task.Name} on thread {Thread.CurrentThread.ManagedThreadId}. Task information: {taskInfo}. Exception message: {e.Message}. Stack trace: {e.StackTrace}";

                Trace.WriteLine(exceptionMessage);
				Log.Error(exceptionMessage, taskControl, LogEventTypes.TaskEvent );
				context.Complete(task);
			}
		}

		/// <summary>
		/// Executes the task once per item, storing each item in the context under ItemVarName. An
		/// exception or abort stops the remaining items, and BatchCompletionEvent is set once the
		/// loop ends or the failure has been handled.
		/// </summary>
		protected static void RunTaskBatch( object input )
		{
			var ter = input as TaskExecutionBatch;
			var task = ter.Task;
			var taskControl = task as ITaskControl;
			var context = ter.Context as ITaskContextCoordination;

			try
			{
				foreach( var item in ter.Items )
				{
					context[ter.ItemVarName] = item;
					task.Execute(context);
					(task as Task)?.CheckIfSuspendOrAbort(context);
				}
			}
		    catch (AbortedTaskExecutionException e)
		    {
		        var abortMessage =
		            $"_RunTask - aborted task {task.Name} on thread {Thread.CurrentThread.ManagedThreadId}. Exception message: {e.Message}. Stack trace: {e.StackTrace}";

		        Trace.WriteLine(abortMessage);
		        Log.Error(abortMessage, taskControl, LogEventTypes.TaskEvent);
		        context.Complete(task);
		    }
		    catch (Exception e)
			{
                var exceptionMessage =
                    $"_RunTask - aborted task {task.Name} on thread {Thread.CurrentThread.ManagedThreadId}. Exception message: {e.Message}. Stack trace: {e.StackTrace}";

                Trace.WriteLine(exceptionMessage);
                Log.Error(exceptionMessage, taskControl, LogEventTypes.TaskEvent);
                context.Complete(task);
            }
			ter.BatchCompletionEvent.Set();
		}
		#endregion

		private static readonly string[] defaultBreakpoints = {"B", "E"};

		#region non-serialized members

		[NonSerialized]
		[XmlIgnore]
		private ITask _parentTask;
		
		[NonSerialized]
		[XmlIgnore]
		private List<ITask> _dependsOn;
		
		[NonSerialized]
		[XmlIgnore]
		private ManualResetEvent _completionEvent;
		
		[NonSerialized]
		[XmlIgnore]
		private ITaskActivity _activity;
		
		[NonSerialized]
		[XmlIgnore]
		private IExecutionContext _taskVariables;
		
		/// <summary>
		/// Created on the first NotifyProgress call. While it is null there are no observers, and
		/// PostEvent does nothing.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		protected Dictionary<IExecutionContext, TaskExecutionProgressNotification> ProgressCallbacks;
		
		[NonSerialized]
		[XmlIgnore]
		private List<string> _breakPoints;
		#endregion
		#region public member

		/// <summary>
		/// Gets or sets the activity associated with this task.
		/// </summary>
		/// <value>
		/// The activity.
		/// </value>
		/// <remarks>Setting value to null does not reset value. This is by design. Only a non-null activity can be used to set it.</remarks>
		[XmlIgnore]
		public ITaskActivity Activity 
		{
			get => _activity;
			set 
			{
				if( value != null )
				{
					_activity = value;
				}
			}
		}

		/// <summary>
		/// Walks up via ParentTask. For the chain A, B, C with A at the top, C gets B.RootTask ??
		/// B, and B gets A.RootTask ?? A, where A.RootTask is null, so both C and B yield A. A task
		/// without a parent yields null.
		/// </summary>
		[XmlIgnore]
		public ITask RootTask => _parentTask?.RootTask ?? _parentTask;

		[XmlIgnore]
		public ITask ParentTask
		{
			get => _parentTask;
			set => _parentTask = value;
		}

	    public bool ClearChildContextsWhenComplete { get; set; }

		[XmlIgnore]
		public IList<string> BreakPoints => _breakPoints;

		[XmlIgnore]
		public IExecutionContext TaskContext
		{
			get => _taskVariables;
			set => _taskVariables = value;
		}

	    public virtual bool CanExecute( IExecutionContext context )
		{
			return true;
		}

		/// <summary>
		/// The context must implement ITaskContextCoordination, because Complete is called on the
		/// cast result. Dependencies and breakpoint B are handled in PreExecute before ExecuteTask
		/// runs. Complete is signalled before the TaskCompleted event, and breakpoint E is checked
		/// only afterwards in PostExecute.
		/// </summary>
		public virtual void Execute( IExecutionContext context )
		{
			var taskContext = context as ITaskContextCoordination;
			if( context is ILocalContext localContext )
			{
				localContext.IsExecuting = true;
			}
			PostEvent(context, ProgressEventType.TaskStarted, 0.0, "");
			PreExecute(taskContext);
			CheckIfSuspendOrAbort(context);
			ExecuteTask(context);
			CheckIfSuspendOrAbort(context);
			taskContext.Complete(this);
			PostEvent(context, ProgressEventType.TaskCompleted, 1.0, "");
			PostExecute(taskContext);
			if( context is ILocalContext localContext1 )
			{
				localContext1.IsExecuting = false;
			}
		}

        /// <summary>
        /// For a task named Weld of type Weldetec.TaskExecution.RunActivity this yields Weld (of
        /// type Weldetec.TaskExecution.RunActivity). A task without a name yields only the full
        /// type name.
        /// </summary>
        public virtual string GetTaskInformation()
        {
            if (string.IsNullOrEmpty(Name))
            {
                return GetType().FullName;
            }

            return $"{Name} (of type {GetType().FullName})";
        }

        protected virtual void ExecuteTask( IExecutionContext context )
		{
		}

        // inform all observers about event
		protected void PostEvent( IExecutionContext context, ProgressEventType eventType, double progress, string message )
		{
			if( ProgressCallbacks == null )
			{
				return;
			}
			foreach( var callback in ProgressCallbacks.Values )
			{
				callback(this, context, eventType, progress, message);
			}
		}

        // inform all observers about event
        protected void PostEvent(ITask originatingTask, IExecutionContext context, ProgressEventType eventType, double progress, string message)
        {
            if (ProgressCallbacks == null)
            {
                return;
            }
            foreach (var callback in ProgressCallbacks.Values)
            {
                callback(originatingTask, context, eventType, progress, message);
            }
        }
		/// <summary>
		/// Adding the same dependency twice has no effect. Each listed task is waited for in
		/// PreExecute.
		/// </summary>
		public void DependsOn( ITask task )
		{
			if (!_dependsOn.Contains(task))
				_dependsOn.Add(task);
		}

        // add a callback for progress notification
        public virtual void NotifyProgress(TaskExecutionProgressNotification callback, IExecutionContext context)
		{
			// Only one callback per context is allowed, and a second registration for the same
			// context logs and throws InvalidOperationException. A successful registration also
			// gives the context a fresh ProgressAggregator, replacing any earlier one.
			if (ProgressCallbacks == null)
			{
				ProgressCallbacks = new Dictionary<IExecutionContext, TaskExecutionProgressNotification>();
			}

            if (!ProgressCallbacks.ContainsKey(context))
            {
                ProgressCallbacks.Add(context, callback);
                context.ProgressAggregator = new ProgressAggregator();
            }
            else
            {
                const string MessageExists = "Unable to register duplicate callbacks for the same execution context";
                Log.Error(MessageExists, this, LogEventTypes.TaskEvent);
                throw new InvalidOperationException(MessageExists);
            }
        }

		/// <summary>
		/// Task variables are available only when TaskContext is an ILocalContext. Otherwise
		/// HasTaskVariable returns false, GetTaskVariable returns null, and SetTaskVariable does
		/// nothing.
		/// </summary>
		public bool HasTaskVariable( string varName )
		{
			var hasVar = false;
			if( _taskVariables != null && _taskVariables is ILocalContext )
			{
				hasVar = (_taskVariables as ILocalContext).HasLocalVariable(varName);
			}
			return hasVar;
		}

		public Object GetTaskVariable( string varName )
		{
			Object var = null;
			if( _taskVariables != null && _taskVariables is ILocalContext )
			{
				var = (_taskVariables as ILocalContext).GetLocalVar(varName);
			}
			return var;
		}

		public void SetTaskVariable( string varName, object value )
		{
			if( _taskVariables != null && _taskVariables is ILocalContext )
			{
				(_taskVariables as ILocalContext).SetLocalVar(varName, value);
			}
		}

		public EventWaitHandle CompletionEvent( ITaskContextCoordination context )
		{
			return context.CompletionEvent(this);
		}

		/// <summary>
		/// Blocks without a timeout until the completion event of every dependency, for the same
		/// context, is signalled. Each dependency must implement ITaskControl or the cast throws,
		/// and a null event is not waited on.
		/// </summary>
		public virtual void PreExecute( ITaskContextCoordination context ) 
		{
			foreach (var task in _dependsOn)
			{
				var completionEvt = ((ITaskControl)task).CompletionEvent(context);
				completionEvt?.WaitOne();
			}
			BreakIfBreakpointSet("B", context);
			CheckIfSuspendOrAbort(context);
		}

		public virtual void PostExecute( ITaskContextCoordination context )
		{
			BreakIfBreakpointSet("E", context);
			CheckIfSuspendOrAbort(context);
		}

		// compute a weighted sum of progress of the task's children
		public virtual void ComputeProgress(IExecutionContext context)
		{
            var progressAggregator = context.ProgressAggregator;

            // Without an aggregator, which NotifyProgress sets, nothing is computed or reported.
            if (progressAggregator == null)
            {
                return;
            }
            var progress = 0.0;

            // composite task: sum the child progresses
            // different progresses contribute differently to overall progress depending upon child task
            if (this is ICompositeTask)
			{
				var cTask = this as ICompositeTask;
				if (cTask.Tasks.Count == 0)
				{
					progress = 1.0;
				}
				else
				{
					// Children with estimated durations 2 and 1 and progress 0.5 and 1.0 give
					// (0.5*2 + 1.0*1) / 3, about 0.67. A composite with no children counts as done
					// at 1.0, and a leaf task just reads its own progress.
					var totalDuration = 0.0;
					TaskCollection subTaskList = cTask.Tasks;
					// The child list is copied under a lock, so concurrent changes to Tasks cannot
					// disturb the weighting loop.
					Monitor.Enter(subTaskList);
					var childTasks = new List<ITask>(subTaskList);
					Monitor.Exit(subTaskList);

					foreach (var child in childTasks)
					{
                        var childProgress = progressAggregator.GetProgress(child);
                        var duration = cTask.GetEstimatedDuration(child);
						totalDuration += duration;
						progress += childProgress * duration;
                    }
                    progress /= totalDuration;
				}
                progressAggregator.UpdateProgress(this, progress, progressAggregator.ProgressMessage);
			}
            else
			{
				progress = progressAggregator.GetProgress(this);
			}

			// update my parent
			if (ParentTask != null && ParentTask is ITaskControl)
			{
				// The parent is recomputed in the outer context when the current context was
				// derived from one, and otherwise in the same context. Only a task without an
				// ITaskControl parent reports to its own registered callback.
				IExecutionContext parentContext = null;
				if (context is ITaskContextDerivation)
				{
					parentContext = (context as ITaskContextDerivation).OuterContext;
				}

				if (parentContext == null)
				{
					parentContext = context;
				}
					               
                (ParentTask as ITaskControl).ComputeProgress(parentContext);
			}
            else if (ProgressCallbacks != null && ProgressCallbacks.ContainsKey(context))
			{
                ProgressCallbacks[context](this, context, ProgressEventType.TaskProgress, progress, progressAggregator.ProgressMessage);
			}
		}

		/// <summary>
		/// Abort is checked before waiting on suspension. Contexts that are not
		/// ITaskContextCoordination skip both checks.
		/// </summary>
		public void CheckIfSuspendOrAbort( IExecutionContext context )
		{
			var taskContext = context as ITaskContextCoordination;
			if( taskContext != null )
			{
				taskContext.ExitIfJobIsAborted();
				taskContext.WaitIfJobIsSuspended();
			}
		}
		#endregion

		#region breakpoints and contexts
		/// <summary>
		/// Breakpoints are looked up by the task's Oid string and the breakpoint name. On a hit,
		/// execution is suspended and TaskBreaked is posted. The thread then blocks in
		/// CheckForBreakpoint's suspend wait, and TaskResumed is posted once that wait returns.
		/// </summary>
		protected void BreakIfBreakpointSet( string breakpointName, IExecutionContext context )
		{
			if( context is ITaskExecutionControl executionControl )
			{
				if( executionControl.BreakpointIsSet(Oid.ToString(), breakpointName) )
				{
					executionControl.SuspendTaskExecution();
					PostEvent(this, context, ProgressEventType.TaskBreaked, 0.0, "");
					Trace.WriteLine($"Breakpoint {breakpointName} hit for task {Oid}");
					CheckForBreakpoint(context);
					Trace.WriteLine($"Task {Oid} continuing after break on breakpoint {breakpointName}");
					PostEvent(this, context, ProgressEventType.TaskResumed, 0.0, "");
				}
			}
		}

		protected void CheckForBreakpoint( IExecutionContext context )
		{
			var taskContext = context as ITaskContextCoordination;
			taskContext?.WaitIfJobIsSuspended();
		}

		/// <summary>
		/// Returns the context previously derived for contextKey when the current context keeps
		/// derived contexts and has one under that key. Otherwise it returns the current context
		/// itself, so the result is null only when currentContext is.
		/// </summary>
		protected IExecutionContext GetTaskExecutionContext( object contextKey, IExecutionContext currentContext )
		{
			IExecutionContext execContext = null;
			if( currentContext is ITaskContextDerivation contextDerivation )
			{
				if( contextDerivation.DerivedTaskContexts.ContainsKey(contextKey) )
				{
					execContext = contextDerivation.DerivedTaskContexts[contextKey];
				}
			}
			if( execContext == null )
			{
				execContext = currentContext;
			}
			return execContext;
		}

		/// <summary>
		/// Unlike GetTaskExecutionContext, this leaves the search to the derivation and returns its
		/// result even when that is null.
		/// </summary>
		protected IExecutionContext FindTaskExecutionContext( object contextKey, IExecutionContext currentContext )
		{
			IExecutionContext execContext;
			if( currentContext is ITaskContextDerivation contextDerivation )
			{
				execContext = contextDerivation.FindTaskExecutionContext(contextKey);
			}
			else
			{
				execContext = currentContext;
			}
			return execContext;
		}
		#endregion

		#region persistence
		protected override void SaveContent( XmlWriter writer, IXmlPersistenceContext persistenceContext )
		{
			if( Activity != null )
			{
				writer.WriteStartElement("Activity", XmlNamespace);
				XmlPersist.SaveObject(writer, Activity, persistenceContext);
				writer.WriteEndElement();
			}
		}

		protected override void LoadContent( XPathNavigator itemNode, IXmlPersistenceContext persistenceContext )
		{
			// Registers the al prefix that the subclasses' al: queries rely on, so overrides call
			// base.LoadContent before their own selections.
			persistenceContext.NamespaceManager.AddNamespace("al", "clr-namespace:Weldetec.TaskExecution");
			var activity = itemNode.SelectSingleNode("al:Activity", persistenceContext.NamespaceManager);
			if( activity != null )
			{
				// Moves the navigator from the Activity wrapper to the serialized activity inside
				// it.
				activity.MoveToFirstChild();
				if( activity != null )
				{
					Activity = XmlPersist.LoadObject<ITaskActivity>(activity);
				}
			}
		}
		#endregion
	}


	/// <summary>
	/// A generic task with a strongly type data argument.
	/// </summary>
	/// <typeparam name="TData">The type of the data.</typeparam>
	/// <remarks>Useful if the derived class has additional parameters that need to persisted, in which case each type needs a different
	/// custom deserializer. Used for deserialization by the generic XML serializer.</remarks>
	[XmlType]
	[Serializable]
	public abstract class Task<TData> : Task, ITask<TData> where TData : IExecutionContext
	{
		public void Execute( TData data )
		{
			Execute((IExecutionContext)data);
		}

		/// <summary>
		/// A context that is not a TData is ignored silently, so the typed ExecuteTask never sees a
		/// mismatched context.
		/// </summary>
		protected sealed override void ExecuteTask( IExecutionContext context )
		{
			if( context is TData )
			{
				ExecuteTask((TData)context);
			}
		}

		protected abstract void ExecuteTask( TData data );
	}

	/// <summary>
	/// State object queued to the thread pool for RunTask, pairing a child task with the context it
	/// runs in.
	/// </summary>
	public class TaskExecutionRecord
	{
		public IExecutionContext Context { get; internal set; }
		public ITask Task { get; internal set; }
	}

	public class TaskExecutionBatch
	{
        public TaskExecutionBatch()
        {
            // Starts unsignalled; RunTaskBatch sets it when the batch has finished or its failure
            // has been handled.
            BatchCompletionEvent = new ManualResetEvent(false);
        }
        public IExecutionContext Context { get; internal set; }
		public ITask Task { get; internal set; }
		public IEnumerable<object> Items { get; set; }
		public string ItemVarName { get; set; }
        public EventWaitHandle BatchCompletionEvent { get; private set; }
    }
}
