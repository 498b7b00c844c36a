/// <summary>
/// Specifies whether, for example, to extract a maximum or a minimum.
/// </summary>
public enum Extremum
{
    /// <summary>
    /// Specifies a maximum.
    /// </summary>
    Maximum = 0, 
    
    /// <summary>
    /// Specifies a minimum.
    /// </summary>
    Minimum = 1
};
