/// <summary>
/// Specificies whether to search only the top-level directory supplied by the user, or to recursively search subdirectories too.
/// </summary>
public enum SearchScope
{
    /// <summary>
    /// Recursively search subdirectories too.
    /// </summary>
    RecursiveSearch = 0, 

    /// <summary>
    /// Search only the specified directory.
    /// </summary>
    RootDirectoryOnly = 1
};
