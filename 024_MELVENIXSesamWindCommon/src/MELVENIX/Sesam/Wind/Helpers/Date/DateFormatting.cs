using System;
using System.Globalization;

namespace MELVENIX.Sesam.Wind.Helpers.Date
{
    /// <summary>
    /// Dates as text, the same in every culture.
    /// </summary>
    public static class DateFormatting
    {
        /// <summary>
        /// The current local time in a form that sorts by time and can be part of a file name:
        /// "20240307_140509".
        /// </summary>
        public static string GetSortableFormattedDateWithTime()
        {
            return DateTime.Now.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// "Thursday 2024-03-07 14:05".
        /// </summary>
        public static string GetFormattedInvariantDayAndTime(this DateTime date)
        {
            return date.ToString("dddd yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
        }
    }
}
