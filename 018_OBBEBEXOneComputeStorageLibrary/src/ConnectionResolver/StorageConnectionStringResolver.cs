using System;

namespace OBBEBEX.One.Compute.StorageLibrary.ConnectionResolver
{
    /// <summary>
    /// This implementation takes the storage connection string from environment variable and 
    /// returns it.
    /// </summary>
    public class StorageConnectionStringResolver : IStorageConnectionStringResolver
    {
        /// <summary>
        /// Resolves the storage connection string.
        /// Usually, the connection string is managed by the environment and therefore obtained transparently.
        /// Override for special purpose binary repositories..
        /// </summary>
        /// <returns>The storage connection string.</returns>
        public virtual string ResolveStorageConnectionString()
        {
            // Returns null when the variable is not set, so callers must handle a missing value.
            // The name is fixed; override to read it elsewhere.
            return Environment.GetEnvironmentVariable("OneComputeStorageConnectionString");
        }
    }
}
