/*
 * Maps the LogLevel enumeration onto an ordered integer scale and turns error reports into
 * exceptions. Error never returns: it always throws a WeldetecException carrying the message
 * prefixed with "ERROR: ", which is how the integrators abort on step-size underflow.
 * MinimumTraceLevel is a static value shared by every caller in the process and starts at
 * LogLevel.Off.
 */
using Weldetec.TaskExecution;

namespace Weldetec.Framework
{
    public class ErrorHandler
    {
        private static LogLevel minTraceLevel = LogLevel.Off;
        private static int minLevel = NumericLevel(LogLevel.Error);
        private static readonly int offLevel = NumericLevel(LogLevel.Off);
        private static readonly int errorLevel = NumericLevel(LogLevel.Error);
        private static readonly int warningLevel = NumericLevel(LogLevel.Warning);
        private static readonly int infoLevel = NumericLevel(LogLevel.Info);
        private static readonly int verboseLevel = NumericLevel(LogLevel.Verbose);

        public static LogLevel MinimumTraceLevel
        {
            get { return minTraceLevel; }
            set { minTraceLevel = value; }
        }

        public static void Error(string msg, bool showError = true)
        {
            string error = "ERROR: " + msg;
            throw new WeldetecException(error);
        }

        public static void Warning(string msg)
        {
        }

        public static void Info(string msg)
        {
        }

        private static bool DoTrace(LogLevel level)
        {
            int NumLevel = NumericLevel(level);
            return (NumLevel >= minLevel);
        }

        /// <summary>
        /// Gives Verbose 0, Info 1, Warning 2, Error 3 and Off 4, so a larger number is more
        /// severe; a value outside these five cases skips the switch and returns 0, the same as
        /// Verbose.
        /// </summary>
        public static int NumericLevel(LogLevel level)
        {
            int l = 0;
            switch (level)
            {
                case LogLevel.Verbose:
                    l = 0;
                    break;
                case LogLevel.Info:
                    l = 1;
                    break;
                case LogLevel.Warning:
                    l = 2;
                    break;
                case LogLevel.Error:
                    l = 3;
                    break;
                case LogLevel.Off:
                    l = 4;
                    break;
            }
            return l;
        }
    }
}
