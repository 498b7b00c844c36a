namespace SesamWindManager.Models
{
    /// <summary>
    /// A general Enumerator type defining the various text specification type supported. Supports filtering.
    /// </summary>
    public enum TextSpecificationType
    {
        /// <summary>
        /// Indicates unknown text specification type.
        /// </summary>
        Unknown,
        /// <summary>
        /// Indicating text search "Starts with" specification.
        /// </summary>
        StartsWith,
        /// <summary>
        /// Indicating text search "Ends with" specification.
        /// </summary>
        EndsWith,
        /// <summary>
        /// Indicating text search "Contains" specification.
        /// </summary>
        Contains, 
    }
}
