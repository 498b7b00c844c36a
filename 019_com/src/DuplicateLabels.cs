/// <summary>
/// Hints if a labelled-value axis should allow or disallow duplicate labels.
/// </summary>
public enum DuplicateLabels
{
    /// <summary>
    /// Duplicate labels are permitted.
    /// </summary>
    Allow = 0, 

    /// <summary>
    /// Duplicate labels are forbidden.
    /// </summary>
    DontAllow = 1
};
