using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MELVENIX.Sesam.Wind.Helpers.String
{
    /// <summary>
    /// Reads the numbers of a workspace text field that holds one value or several separated by
    /// semicolons, e.g. a wave height "2.5" or "2.5;3.0".
    /// </summary>
    public static class StringToDouble
    {
        /// <summary>
        /// The numbers of the text (invariant culture). Entries that are not numbers give
        /// defaultValue, and the list is filled up with defaultValue to at least
        /// minimumNumberOfValues entries, so First() and Last() always have a value to read.
        /// </summary>
        public static List<double> Convert(string text, int minimumNumberOfValues = 1, double defaultValue = 0d)
        {
            var values = (text ?? string.Empty)
                .Split(';', System.StringSplitOptions.RemoveEmptyEntries | System.StringSplitOptions.TrimEntries)
                .Select(entry => double.TryParse(entry, NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? value : defaultValue)
                .ToList();
            while (values.Count < minimumNumberOfValues)
            {
                values.Add(defaultValue);
            }
            return values;
        }
    }
}
