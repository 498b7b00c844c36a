using System;

namespace MELVENIX.Sesam.Wind.Logger
{
    /// <summary>
    /// The log that LoggerFactory hands out: each line holds the time, the level and the name of
    /// the type that logged it.
    /// </summary>
    internal sealed class SWiMLog : ISWiMLog
    {
        private readonly string name;

        public SWiMLog(string name)
        {
            this.name = name;
        }

        public bool IsDebugEnabled => LoggerFactory.Level <= LogLevel.Debug;

        public bool IsInfoEnabled => LoggerFactory.Level <= LogLevel.Info;

        public string Debug(object message) => Write(LogLevel.Debug, message?.ToString());

        // An exception is logged with its type, message and stack trace.
        public string Debug(Exception exception) => Write(LogLevel.Debug, exception?.ToString());

        public string Debug(object message, Exception exception) => Write(LogLevel.Debug, $"{message} {exception}");

        public string Info(object message) => Write(LogLevel.Info, message?.ToString());

        public string Warn(object message) => Write(LogLevel.Warn, message?.ToString());

        public string Error(object message) => Write(LogLevel.Error, message?.ToString());

        public string Error(object message, Exception exception) => Write(LogLevel.Error, $"{message} {exception}");

        private string Write(LogLevel level, string text)
        {
            text ??= string.Empty;
            if (level >= LoggerFactory.Level)
            {
                LoggerFactory.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss,fff} {level.ToString().ToUpperInvariant(),-5} {name} - {text}");
            }
            return text;
        }
    }
}
