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

        /// <summary>
        /// A version text as System.Version reads it: leading letters dropped ("V8.0-02" gives
        /// "8.0.02"), '-' and '_' taken as '.', the text cut at the first other character, and a
        /// lone number given a ".0". Null or a text without digits gives an empty text.
        /// </summary>
        public static string WashVersionString(string version)
        {
            if (string.IsNullOrEmpty(version))
            {
                return string.Empty;
            }

            var washed = new System.Text.StringBuilder();
            foreach (char c in version.Trim().TrimStart('v', 'V'))
            {
                if (char.IsDigit(c) || c == '.')
                {
                    washed.Append(c);
                }
                else if (c == '-' || c == '_')
                {
                    washed.Append('.');
                }
                else
                {
                    break;
                }
            }

            string text = washed.ToString().Trim('.');
            if (text.Length == 0)
            {
                return string.Empty;
            }

            return text.Contains('.') ? text : text + ".0";
        }
    }
}
