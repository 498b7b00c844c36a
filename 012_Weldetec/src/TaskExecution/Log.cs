/*
 * Static logging helpers wrap a message, its source, an event type and a level in a LogEventArgs
 * and hand it to Fire_LogEvent. Every public helper goes through _Log. The named helpers fix the
 * level, the shorter Error overloads also fix the event type to LogEventTypes.OtherEvent, and the
 * one-argument form passes a null source. LogEventArgs is the immutable record passed along.
 */
using System;

namespace Weldetec.TaskExecution
{
    /// <summary>
    /// Static helpers for raising log events
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// The only helper that lets the caller choose the level, including Verbose, which no named
        /// helper uses.
        /// </summary>
        public static void LogAtTraceLevel(string message, Object eventSource, LogEventTypes eventType, LogLevel traceLevel)
        {
            _Log(message, eventSource, eventType, traceLevel);
        }


        public static void Info(string message, Object eventSource, LogEventTypes eventType)
        {
            _Log(message, eventSource, eventType, LogLevel.Info);
        }


        public static void Warning(string message, Object eventSource, LogEventTypes eventType)
        {
            _Log(message, eventSource, eventType, LogLevel.Warning);
        }


        public static void Error(string message, Object eventSource, LogEventTypes eventType)
        {
            _Log(message, eventSource, eventType, LogLevel.Error);
        }


        public static void Error(string message, Object eventSource)
        {
            _Log(message, eventSource, LogEventTypes.OtherEvent, LogLevel.Error);
        }


        public static void Error(string message)
        {
            _Log(message, null, LogEventTypes.OtherEvent, LogLevel.Error);
        }

        /// <summary>
        /// The same eventSource is passed both inside the event arguments and alongside them.
        /// </summary>
        private static void _Log(string message, Object eventSource, LogEventTypes eventType, LogLevel level)
        {
            // Form up an event message
            LogEventArgs eventArgs = new LogEventArgs(eventSource, eventType, message, level);
            // Fire the message
            Fire_LogEvent(eventSource, eventArgs);

            switch (level)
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
                default:
                    break;
            }
        }
        private static void Fire_LogEvent(Object eventSource, LogEventArgs eventInfo)
        {
        }

    }

    /// <summary>
    /// Basic small structure for holding event log informaton
    /// </summary>
    public class LogEventArgs : EventArgs
    {
        readonly object _eventSource;
        readonly LogEventTypes _eventType;
        readonly string _eventMessage;
        readonly LogLevel _traceLevel;

        /// <summary>
        /// Internal, so only this assembly can create event arguments; the readonly fields fix
        /// every value at construction.
        /// </summary>
        internal LogEventArgs(object eventSource, LogEventTypes eventType, string eventMessage, LogLevel traceLevel)
        {
            _eventSource = eventSource;
            _eventType = eventType;
            _eventMessage = eventMessage;
            _traceLevel = traceLevel;
        }

        /// <summary>
        /// Read-only accessors with no setters, so a handler receives exactly what the logging call
        /// supplied.
        /// </summary>
        public object EventSource { get { return _eventSource; } }
        public LogEventTypes EventType { get { return _eventType; } }
        public string Message { get { return _eventMessage; } }
        public LogLevel TraceLevel { get { return _traceLevel; } }

    }

}
