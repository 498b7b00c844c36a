/// <summary>
/// Defines if the maximum and minimum times are looked up using the maximum and minimum time entries in the header (faster), or the serialised data values themselves (slower).
/// </summary>
public enum StatsLookupType
{
    /// <summary>
    /// Look up maximum and minimum times using the data in the header.  Fast, since no new calculations are performed.
    /// </summary>
    HeaderStatsOnly = 0, 
    
    /// <summary>
    /// Look up the maxmum and minimum times in the serialised data itself.  Slow, since all the data needs to be parsed and checked.
    /// </summary>
    SeriesThenHeaderStats = 1
};
