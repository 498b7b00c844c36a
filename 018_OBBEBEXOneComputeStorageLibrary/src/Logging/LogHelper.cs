using System;
using System.Diagnostics;

namespace OBBEBEX.One.Compute.StorageLibrary.Logging
{
    public static class LogHelper
    {
        private static readonly TraceSwitch LogLevelSwitch;

        /// <summary>
        /// The level starts at Verbose, so every message passes until MaxLogLevel is lowered.
        /// </summary>
        static LogHelper()
        {
            // Create one global trace switch for logging if needed by Trace implementations.
            LogLevelSwitch = new TraceSwitch("LogLevelSwitch", "Global log switch")
            {
                Level = TraceLevel.Verbose
            };
        }

        public static TimeZoneInfo LoggingTimeZone { get; set; } = TimeZoneInfo.Utc;

        public static TraceLevel MaxLogLevel
        {
            get => LogHelper.LogLevelSwitch.Level;
            set => LogHelper.LogLevelSwitch.Level = value;
        }

        public static bool GiveTimeStampsInLocalTimeZone
        {
            // True only when LoggingTimeZone equals the local zone. Setting false returns to UTC.
            get => LoggingTimeZone.Equals(TimeZoneInfo.Local);
            set => LoggingTimeZone = value ? TimeZoneInfo.Local : TimeZoneInfo.Utc;
        }

        public static bool GiveTimeStampsInUtcTimeZone => LoggingTimeZone.Equals(TimeZoneInfo.Utc);

        public static string GetTimestamp()
        {
            // For better performance, avoid TimeZoneInfo.ConvertTimeBySystemTimeZoneId
            // https://msdn.microsoft.com/en-us/library/bb384268.aspx#Y340

            if (GiveTimeStampsInUtcTimeZone)
            {
                // Avoid culture info and date time stuff as it is computational expensive 
                // and timestamps are only for "humans" to read :-), and we are using UTC.
                return $"{DateTime.UtcNow:HH:mm:ss} GMT";
            }

            // Non-UTC zones get no suffix, e.g. "14:05:09" rather than "14:05:09 GMT".
            return $"{TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, LoggingTimeZone):HH:mm:ss}";
        }

        public static string GetLogPrefix(string source)
        {
            return GetTimestamp() + "\t" + source + ":\t";
        }

        public static bool ShouldLog(TraceLevel level)
        {
            // TraceLevel runs Off=0, Error=1, Warning=2, Info=3, Verbose=4. With the switch at
            // Warning, Info (3) is rejected.
            return level <= LogLevelSwitch.Level;
        }
    }
}
