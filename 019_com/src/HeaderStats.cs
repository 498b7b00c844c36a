/// <summary>
/// Denotes whether series means, maximum and minimum times should be included in the serialised data header.
/// </summary>
public enum HeaderStats
{
    /// <summary>
    /// Include series means, maximum and minimum times in the data header.  A serialiser client also consumes some memory to cache these values prior to serialisation, since they are not calculated on the fly.
    /// </summary>
    Include = 0,
    
    /// <summary>
    /// Exclude series means, maximum and minimum times from the serialised data header.
    /// </summary>
    DontInclude = 1
};
