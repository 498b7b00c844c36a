using System;

namespace MELVENIX.Sesam.Wind.Logger
{
    /// <summary>
    /// The log of one type. Each call writes one line to the log file when its level is enabled
    /// and returns the text it wrote.
    /// </summary>
    public interface ISWiMLog
    {
        bool IsDebugEnabled { get; }

        bool IsInfoEnabled { get; }

        string Debug(object message);

        string Debug(Exception exception);

        string Debug(object message, Exception exception);

        string Info(object message);

        string Warn(object message);

        string Error(object message);

        string Error(object message, Exception exception);
    }
}
