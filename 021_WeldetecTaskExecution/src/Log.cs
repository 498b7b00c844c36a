/*
 * Every log call goes through _Log, which wraps the message, source, event type and level in one
 * LogEventArgs and passes it with the source to Fire_LogEvent. Info, Warning and Error each fix
 * the level, and LogAtTraceLevel lets the caller choose it.
 */
namespace Weldetec.TaskExecution
{
	/// <summary>
	/// Logging class.
	/// </summary>
	/// <remarks>Needs to be made tasks aware.</remarks>
	public static class Log
	{
		/// <summary>
		/// Unlike the fixed-level helpers, this also accepts LogLevel.Verbose or LogLevel.Off from
		/// the caller.
		/// </summary>
		public static void LogAtTraceLevel( string message, object eventSource, LogEventTypes eventType, LogLevel traceLevel )
		{
			_Log(message, eventSource, eventType, traceLevel);
		}

		public static void Info( string message, object eventSource, LogEventTypes eventType )
		{
			_Log(message, eventSource, eventType, LogLevel.Info);
		}

		public static void Warning( string message, object eventSource, LogEventTypes eventType )
		{
			_Log(message, eventSource, eventType, LogLevel.Warning);
		}

		public static void Error( string message, object eventSource, LogEventTypes eventType )
		{
			_Log(message, eventSource, eventType, LogLevel.Error);
		}

		private static void _Log( string message, object eventSource, LogEventTypes eventType, LogLevel level )
		{
			var eventArgs = new LogEventArgs(eventSource, eventType, message, level);
			Fire_LogEvent(eventSource, eventArgs);
			switch( level )
			{
				case LogLevel.Verbose:
					break;
				case LogLevel.Info:
					break;
				case LogLevel.Warning:
					break;
				case LogLevel.Error:
					break;
				case LogLevel.Off:
					break;
			}
		}

		private static void Fire_LogEvent( object eventSource, LogEventArgs eventInfo )
		{
		}
	}
}
