using System;
using System.Collections.Generic;

namespace MELVENIX.Sesam.Wind.Helpers.String
{
    /// <summary>
    /// The words of a message that depend on a count: "1 file is", "2 files are".
    /// </summary>
    public static class Formatting
    {
        /// <summary>
        /// "s" for any count but 1: $"file{count.PluralS()}".
        /// </summary>
        public static string PluralS(this int count)
        {
            return count == 1 ? string.Empty : "s";
        }

        public static string IsOrAre(this int count)
        {
            return count == 1 ? "is" : "are";
        }

        public static string HasOrHave(this int count)
        {
            return count == 1 ? "has" : "have";
        }

        public static string DoOrDoes(this int count)
        {
            return count == 1 ? "does" : "do";
        }

        public static string FileOrFiles(this int count)
        {
            return count == 1 ? "file" : "files";
        }

        public static string FileOrFiles(this ICollection<string> files)
        {
            return FileOrFiles(files?.Count ?? 0);
        }

        /// <summary>
        /// True when the text holds a line break ("\n" or "\r").
        /// </summary>
        public static bool ContainsNewLine(this string text)
        {
            return !string.IsNullOrEmpty(text) && text.IndexOfAny(new[] { '\n', '\r' }) >= 0;
        }
    }
}
