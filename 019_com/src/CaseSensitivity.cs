/// <summary>
/// Determines whether a search for a named variable will return variables whose name differs only in case.
/// </summary>
public enum CaseSensitivity
{
    /// <summary>
    /// Numeric values are fixed explicitly, so reordering these members does not change what is
    /// passed across the API.
    /// </summary>
    IgnoreCase = 0, 
    MatchCase = 1
};
