using System;
using System.Linq;

namespace OBBEBEX.Belvara.ValviVex
{
    /// <summary>
    /// Removes the call stack from the error message. 
    /// </summary>
    public static class CallStack
    {
        /// <summary>
        /// Removes the callstack from the incoming string.
        /// Simply just removing all lines after first line..
        /// </summary>
        /// <param name="exceptionText">The exception text.</param>
        /// <returns>The error message.</returns>
        public static string Remove(string exceptionText)
        {
            return FirstLineOfString(exceptionText ?? "");
        }

        /// <summary>
        /// Remove the callstack from the incoming exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <returns>The error message.</returns>
        public static string Remove(Exception exception)
        {
            // A null exception gives a fixed message, so callers can always print the result.
            if (exception != null)
                return Remove(exception.Message);
            else
                return "Exception was null";


        }

        /// <summary>
        /// Returns the first line with spaces trimmed, or an empty string if anything goes wrong.
        /// </summary>
        private static string FirstLineOfString(string text)
        {
            try
            {
                // Splits on the last character of the platform newline, so on Windows the "\r" is
                // left behind and stripped afterwards; an empty or null text gives an empty
                // string.
                return string.IsNullOrEmpty(text) ? string.Empty : text.Split(new[] { Environment.NewLine.Last() })
                                       .First()
                                       .Replace("\r", string.Empty)
                                       .Trim(' ');
            }
            catch (Exception)
            {
                // ignored
            }

            return string.Empty;
        }
    }
}
