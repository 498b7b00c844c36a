using System;
using System.Xml.Serialization;

namespace Weldetec.TaskExecution
{
	/// <summary>
	/// RunDelegate runs a delegate in the given context.
	/// </summary>
	[Serializable]
	public class RunDelegate : Task
	{
		public RunInContext Execute = null;

		public RunDelegate()
		{
		}

		public RunDelegate( RunInContext exec )
		{
			// The given delegate is wrapped in a new one. A null exec only fails when the task
			// runs, not here.
			Execute = new RunInContext(c => exec(c));
		}

		protected override void ExecuteTask( IExecutionContext context )
		{
			Execute?.Invoke(context);
		}
	}
}
