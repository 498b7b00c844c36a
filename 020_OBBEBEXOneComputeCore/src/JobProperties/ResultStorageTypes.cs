using System;

namespace OBBEBEX.One.Compute.Core.JobProperties
{
    /// <summary>
    /// Where the results of a work unit are stored; a unit can store in both places.
    /// </summary>
    [Flags]
    public enum ResultStorageTypes
    {
        Unknown = 0,
        ResultLake = 1,
        UserContainer = 2
    }
}
