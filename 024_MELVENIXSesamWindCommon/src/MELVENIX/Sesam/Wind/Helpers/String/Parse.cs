using System.Globalization;

namespace MELVENIX.Sesam.Wind.Helpers.String
{
    /// <summary>
    /// Reads values that the workspace keeps as text.
    /// </summary>
    public static class Parse
    {
        /// <summary>
        /// A point given as three comma-separated invariant-culture numbers, e.g. "1.5,0,-20".
        /// An empty text, another number of parts or a part that is no number gives (0, 0, 0).
        /// </summary>
        public static (double X, double Y, double Z) ConvertFromStringToVector(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return (0, 0, 0);
            }

            string[] parts = text.Split(',');
            if (parts.Length != 3
                || !double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double x)
                || !double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double y)
                || !double.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out double z))
            {
                return (0, 0, 0);
            }

            return (x, y, z);
        }
    }
}
