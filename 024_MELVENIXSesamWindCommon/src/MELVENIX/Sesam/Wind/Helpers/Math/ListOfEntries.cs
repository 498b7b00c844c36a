using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MELVENIX.Sesam.Wind.Helpers.Math
{
    /// <summary>
    /// Reads the numbers of a workspace field that may hold one value or a list, e.g. the load
    /// factors of a combination: "1.0" or "1.0;1.35".
    /// </summary>
    public static class ListOfEntries
    {
        private static readonly char[] Separators = { ';', ',', ' ' };

        /// <summary>
        /// The entries of the text as numbers (invariant culture, separated by ';', ',' or blanks).
        /// Entries that are not numbers are skipped; an empty text gives an empty list.
        /// </summary>
        public static List<double> GetListOfEntriesAsDouble(this string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return new List<double>();
            return text.Split(Separators, System.StringSplitOptions.RemoveEmptyEntries)
                .Select(entry => double.TryParse(entry.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? (double?)value : null)
                .Where(value => value.HasValue)
                .Select(value => value.Value)
                .ToList();
        }
    }
}
