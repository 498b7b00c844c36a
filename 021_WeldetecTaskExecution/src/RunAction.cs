/*
 * Runs a stored action either directly on the thread executing the task or, when a synchronization
 * context was captured, through that context's Send, which blocks until the action has run. The
 * generic form passes the typed execution context on to the action.
 */
using System;
using System.Threading;
using System.Xml.Serialization;

namespace Weldetec.TaskExecution
{
	/// <summary>
	/// RunAction runs an action, optionally on the synchronization context that was current
	/// when InvokeActionOnCurrentThread was set.
	/// </summary>
	public class RunAction : Task
	{
		public Action ExecuteAction { get; set; }

		SynchronizationContext _syncContext;

		bool _invokeOnCurrentThread;

		public bool InvokeActionOnCurrentThread
		{
			get => _invokeOnCurrentThread;
			// The context is captured only when the flag is set to true, and it comes from the
			// thread doing the setting. If that thread has no SynchronizationContext, the field
			// stays null and the action runs inline.
			set
			{ 
				_invokeOnCurrentThread = value;
				if(_invokeOnCurrentThread)
				{
					_syncContext = SynchronizationContext.Current;
				}
			}
		}

		public RunAction()
		{
			InvokeActionOnCurrentThread = false;
		}

		public RunAction( Action exec, bool invokeActionOnCurrentThread )
		{
			ExecuteAction = exec;
			InvokeActionOnCurrentThread = invokeActionOnCurrentThread;
		}

		protected override void ExecuteTask( IExecutionContext context )
		{
			if( ExecuteAction == null )
				return;

			if( _syncContext == null )
			{
				ExecuteAction();
			}
			else
			{
				SendOrPostCallback action = (o) => ExecuteAction();
				_syncContext.Send(action, context);
			}
		}
	}
	
	public class RunAction<T> : Task<T> where T: IExecutionContext
	{
		public Action<T> ExecuteAction { get; set; }

		SynchronizationContext _syncContext;

		bool _invokeOnCurrentThread;

		public bool InvokeActionOnCurrentThread
		{
			get => _invokeOnCurrentThread;
			set
			{ 
				_invokeOnCurrentThread = value;
				if(_invokeOnCurrentThread)
				{
					_syncContext = SynchronizationContext.Current;
				}
			}
		}

		public RunAction()
		{
			InvokeActionOnCurrentThread = false;
		}

		public RunAction( Action<T> exec, bool invokeActionOnCurrentThread )
		{
			ExecuteAction = exec;
			InvokeActionOnCurrentThread = invokeActionOnCurrentThread;
		}

		protected override void ExecuteTask( T context )
		{
			if( ExecuteAction == null )
				return;

			if( _syncContext == null )
			{
				ExecuteAction(context);
			}
			else
			{
				// The task context travels as the Send state, and the action is skipped when that
				// state is not a T.
				SendOrPostCallback action = (o) => { if (o is T) ExecuteAction((T)o); };
				_syncContext.Send(action, context);
			}
		}
	}
}
