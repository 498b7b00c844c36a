namespace MELVENIX.Sesam.Wind.Helpers.String
{
    /// <summary>
    /// Changes to a text.
    /// </summary>
    public static class Change
    {
        /// <summary>
        /// Replaces only the last occurrence of find: "A, B, C" with ", " and " and " gives
        /// "A, B and C". A text without find is returned as it is.
        /// </summary>
        public static string ReplaceLastOccurrence(string text, string find, string replace)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(find)) return text;
            int index = text.LastIndexOf(find, System.StringComparison.Ordinal);
            if (index < 0) return text;
            return text.Remove(index, find.Length).Insert(index, replace ?? string.Empty);
        }
    }
}
