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

        /// <summary>
        /// The program obscures a text with this before it is written out. That obscuring is not
        /// reproduced here (it would also undo it), so the call fails and its caller's error path
        /// goes on without the text.
        /// </summary>
        public static string Rot13(string text)
        {
            throw new System.NotSupportedException("Obscuring a text is not available in this build.");
        }
    }
}
