using System;

namespace SesamWindManager.Models
{
    /// <summary>
    /// A general Enumerator type defining the column types supported. Supports filtering.
    /// </summary>
    public enum ColumnType
    {
        /// <summary>
        /// Indicates unknown column type (while loading)
        /// </summary>
        Unknown,
        /// <summary>
        /// Indicates String column type (while loading)
        /// </summary>
        String,
        /// <summary>
        /// Indicates Number column type (while loading)
        /// </summary>
        Number,
    }
}
