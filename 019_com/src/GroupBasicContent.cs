/// <summary>
/// Hints whether a group is a full group or a preview group.
/// </summary>
public enum GroupBasicContent
{
    /// <summary>
    /// Full group which can be used to query detailed statistics and access all series.
    /// </summary>
    FullGroup = 0, 
    
    /// <summary>
    /// Lightweight group which provides a significant memory saving, but only contains the basic statistics and cannot be used to query the set of series it contains.
    /// </summary>
    PreviewGroup = 1
};
