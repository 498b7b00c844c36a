/*
 * Read-only event payload for a log entry: the source object, event type, message text and trace
 * level are fixed when constructed. They are then exposed through getter-only properties, with no
 * way to change them afterwards.
 */
using System;

namespace Weldetec.TaskExecution
{
    public class LogEventArgs : EventArgs
    {
        // internal fields
        private object _eventSource;
        private LogEventTypes _eventType;
        private string _eventMessage;
        private LogLevel _traceLevel;

        #region constructors

        // ctor
        internal LogEventArgs(object eventSource, LogEventTypes eventType, string eventMessage, LogLevel traceLevel)
        {
            // Construction is internal to the assembly, and arguments are stored unchecked, so a
            // null source or message passes straight through to the getters.
            _eventSource = eventSource;
            _eventType = eventType;
            _eventMessage = eventMessage;
            _traceLevel = traceLevel;
        }
        #endregion


        #region readonly properties

        // getters
        public object EventSource
        {
            get
            {
                return _eventSource;
            }
        }

        public LogEventTypes EventType
        {
            get
            {
                return _eventType;
            }
        }
        public string Message
        {
            get
            {
                return _eventMessage;
            }
        }
        public LogLevel TraceLevel
        {
            get
            {
                return _traceLevel;
            }
        }

        #endregion
    } // LogEventArgs
} // ns
