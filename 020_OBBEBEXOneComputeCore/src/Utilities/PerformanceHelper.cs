/*
 * Formats elapsed time as hh:mm:ss, with optional milliseconds.
 */
using System;
using System.Diagnostics;

namespace OBBEBEX.One.Compute.Core.Utilities
{
    public static class PerformanceHelper
    {
        public static string GetFormattedElapsedTime(Stopwatch sw, bool showMilliseconds = false)
        {
            return GetFormattedElapsedTime(sw.Elapsed, showMilliseconds);
        }

        public static string GetFormattedElapsedTime(TimeSpan elapsed, bool showMilliseconds = false)
        {
            // Only the Hours component is shown, so days are dropped: 1 day, 2 h, 3 min and 4 s
            // gives 02:03:04.
            var result = $"{elapsed.Hours:00}:{elapsed.Minutes:00}:{elapsed.Seconds:00}";

            if (showMilliseconds)
            {
                result += $".{elapsed.Milliseconds:000}";
            }

            return result;
        }
    }
}
