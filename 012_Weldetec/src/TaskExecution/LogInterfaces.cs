namespace Weldetec.TaskExecution
{
    /// <summary>
    /// Signifies the kind of an event
    /// </summary>
    public enum LogEventTypes
    {
        /// <summary>
        /// No event type specified
        /// </summary>
        OtherEvent = 0,

        /// <summary>
        /// Related to the computational phase of execution
        /// </summary>
        TaskEvent = 1,

        /// <summary>
        /// Individual activity, i.e. performance or checkout
        /// </summary>
        ActivityEvent = 2,

        /// <summary>
        /// Application level event
        /// </summary>
        ApplicationEvent = 3,

        /// <summary>
        /// A task was given an invalid argument, scope or data
        /// </summary>
        ArgumentException = 4,

        /// <summary>
        /// Related to a compute task run by the task processor
        /// </summary>
        ComputeTask = 5

    };

    /// <summary>
    /// Logger event delegate.
    /// </summary>
    public delegate void LogEvent( object eventSource, LogEventArgs eventInfo );

    /// <summary>
    /// Specifies an event level for a message.
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// Specifies a verbose level, lowest level most information.
        /// </summary>
        Verbose = 0,
        /// <summary>
        /// Specifies a informational level.
        /// </summary>
        Info = 1,
        /// <summary>
        /// Message contains warning level information.
        /// </summary>
        Warning = 2,
        /// <summary>
        /// Message contains error level information.
        /// </summary>
        Error = 3,
        /// <summary>
        /// Use to suppress all logging.
        /// </summary>
        Off = 4
    }

}
