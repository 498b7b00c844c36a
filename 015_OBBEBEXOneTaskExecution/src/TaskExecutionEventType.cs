using System;

namespace OBBEBEX.One.TaskExecution
{
    /// <summary>
    /// Task execution event types
    /// </summary>
    public enum TaskExecutionEventType
    {
        /// <summary>
        /// Zero is the default value, so an event with no type set reads as StateChange.
        /// </summary>
        StateChange = 0,
        Message,
        Warning,
        Error,
        Progress,
        TaskStatus,
        DebugEvent,
        Other,
    }
}
