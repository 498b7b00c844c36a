/// <summary>
/// Hints whether a group should contain series as well as basic and extended statistics, or just basic and extended statistics and no series.
/// </summary>
public enum GroupContent
{
    /// <summary>
    /// Include everything.
    /// </summary>
    FullGroup = 0,
    
    /// <summary>
    /// Exclude series, but include statistics.
    /// </summary>
    PreviewGroupWithStats = 1,
    
    /// <summary>
    /// Exclude everything except indexing information for the series.
    /// </summary>
    PreviewGroupWithoutStats = 2
};
