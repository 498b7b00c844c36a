/// <summary>
/// A list of types of statistics that can be requested using TimeHistoryRepositoryReader::GetStats-type function.
/// </summary>
public enum StatsType
{
    /// <summary>
    /// Quantity-extremum (maximum/minimum) value times.  The units must be a time compatible da_<seconds> or baldur_tt_Time, da_<minutes>, da_<hours>, da_<days>, da_<weeks>, da_<months> or da_<years>.
    /// </summary>
    MaxTimes = 0, 
    
    /// <summary>
    /// Quantity-extremum (maximum/minimum) value times.  The units must be a time compatible da_<seconds> or baldur_tt_Time, da_<minutes>, da_<hours>, da_<days>, da_<weeks>, da_<months> or da_<years>.
    /// </summary>
    MinTimes = 1, 
    
    /// <summary>
    /// Quantity means.  Use the same units as the time history.
    /// </summary>
    Means = 2
};
