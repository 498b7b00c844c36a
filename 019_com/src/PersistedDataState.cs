/// <summary>
/// Hints what subset of the series data (if any) are already persisted in a cache.
/// </summary>
public enum PersistedDataState
{
    /// <summary>
    /// None of the series are persisted in the cache, because e.g. the group has been deserialised and they were omitted from the output data.
    /// </summary>
    GroupNotPersisted = 0,
    
    /// <summary>
    /// The series data is fully cached and is therefore accessible even if the write mode when the series was created was CachedInPlace.
    /// </summary>
    PersistedDataFullyCached = 1,
    
    /// <summary>
    /// The preview group has not been queried for data before, or the cache is otherwise incoherent, and the data can only be accessed via a call to a TimeHistoryRepositoryReader function.
    /// </summary>
    PersistedDataNotFullyCached = 2
};
