using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace MELVENIX.Sesam.Wind.Helpers.Extensions
{
    /// <summary>
    /// Extension methods on strings.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// WPF menu headers take the first underscore as the access key marker; doubling it shows
        /// the underscore itself. "DLC_1_a" becomes "DLC__1_a".
        /// </summary>
        public static string EscapeFirstUnderscoreForMenuItem(this string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            int index = text.IndexOf('_');
            return index < 0 ? text : text.Insert(index, "_");
        }

        /// <summary>
        /// Replaces the character at the index.
        /// </summary>
        public static string ReplaceAtIndex(this string text, int index, char newCharacter)
        {
            var characters = text.ToCharArray();
            characters[index] = newCharacter;
            return new string(characters);
        }

        /// <summary>
        /// Equal texts, ignoring case (used for file paths).
        /// </summary>
        public static bool Is(this string text, string other)
        {
            return string.Equals(text, other, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Equal, ignoring case, to one of the texts (used for file names).
        /// </summary>
        public static bool IsOneOf(this string text, params string[] others)
        {
            return others.Any(other => text.Is(other));
        }

        /// <summary>
        /// Removes the ending when the text ends with it: "a\nb\n" less "\n" gives "a\nb".
        /// </summary>
        public static string RemoveFromEndOfString(this string text, string ending)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(ending) || !text.EndsWith(ending, StringComparison.Ordinal))
            {
                return text;
            }
            return text.Substring(0, text.Length - ending.Length);
        }

        /// <summary>
        /// The number after the last underscore: "Case_12" gives 12; "Case" and "Case_a" give null.
        /// </summary>
        public static int? GetNumberAfterLastUnderscore(this string text)
        {
            if (string.IsNullOrEmpty(text)) return null;
            int index = text.LastIndexOf('_');
            if (index < 0) return null;
            return int.TryParse(text.Substring(index + 1), System.Globalization.NumberStyles.None,
                System.Globalization.CultureInfo.InvariantCulture, out int number) ? number : null;
        }

        /// <summary>
        /// Removes control characters (other than new lines and tabs) from text typed by the user.
        /// </summary>
        public static string Sanitize(this string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            return new string(text.Where(c => !char.IsControl(c) || c == '\n' || c == '\r' || c == '\t').ToArray()).Trim();
        }

        /// <summary>
        /// Framework reads a load case name up to the first blank or special character, so only
        /// letters, digits, '_' and '-' are kept: "DLC 1.2/a" becomes "DLC12a".
        /// </summary>
        public static string RemoveSpecialCharacterForFramework(this string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            return Regex.Replace(text, "[^A-Za-z0-9_-]", string.Empty);
        }

        /// <summary>
        /// A hash of the text that is the same in every run (string.GetHashCode is not), as a
        /// hexadecimal text.
        /// </summary>
        public static string GetStableHashCode(this string text)
        {
            using var sha = System.Security.Cryptography.SHA256.Create();
            var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty));
            return Convert.ToHexString(hash, 0, 8);
        }

        /// <summary>
        /// Replaces each digit 0-9 by the letter with the same position, a-j: "1a0" becomes "baa"
        /// with the other characters kept.
        /// </summary>
        public static string ReplaceDigitsWithLetters(this string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            return new string(text.Select(c => c >= '0' && c <= '9' ? (char)('a' + (c - '0')) : c).ToArray());
        }
    }
}
