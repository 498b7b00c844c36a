using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MELVENIX.Sesam.Wind.Helpers.String
{
    /// <summary>
    /// Lists of integers written as text, e.g. the node list of a response reconstruction:
    /// "3, 7,12".
    /// </summary>
    public static class CommaSeparatedString
    {
        /// <summary>
        /// The integers of a comma separated text in their order; blanks around the entries are
        /// ignored and entries that are not integers are skipped. "3, x,7" gives 3 and 7.
        /// </summary>
        public static List<int> GetIntegersFromCommaSeparatedString(this string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return new List<int>();
            return text.Split(',')
                .Select(entry => int.TryParse(entry.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? (int?)value : null)
                .Where(value => value.HasValue)
                .Select(value => value.Value)
                .ToList();
        }

        /// <summary>
        /// The integers as "3,7,12".
        /// </summary>
        public static string CreateCommaSeparatedStringFromIntegers(this IEnumerable<int> integers)
        {
            return string.Join(",", (integers ?? Enumerable.Empty<int>()).Select(i => i.ToString(CultureInfo.InvariantCulture)));
        }
    }
}
