using System;
using System.Globalization;

namespace MELVENIX.Sesam.Wind.Helpers.Date
{
    /// <summary>
    /// Times shown to the user are local times. Cloud jobs report their times in UTC, local runs
    /// in local time.
    /// </summary>
    public static class TimeZone
    {
        /// <summary>
        /// The time as local time; isUniversalTime tells that the time is a UTC time (as the cloud
        /// reports it), else it is taken as local time already.
        /// </summary>
        public static DateTime GetLocalTime(DateTime time, bool isUniversalTime = false)
        {
            if (isUniversalTime || time.Kind == DateTimeKind.Utc)
            {
                return DateTime.SpecifyKind(time, DateTimeKind.Utc).ToLocalTime();
            }
            return time;
        }

        /// <summary>
        /// "14:05:09" when onlyTime, else "2024-03-07 14:05:09".
        /// </summary>
        public static string GetLocalTimeAsString(DateTime localTime, bool onlyTime)
        {
            return localTime.ToString(onlyTime ? "HH:mm:ss" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }
}
