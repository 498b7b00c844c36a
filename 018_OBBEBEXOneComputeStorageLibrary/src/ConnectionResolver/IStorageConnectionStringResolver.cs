/*
 * Declares one method that returns a storage connection string.
 */
namespace OBBEBEX.One.Compute.StorageLibrary.ConnectionResolver
{
    public interface IStorageConnectionStringResolver
    {
        string ResolveStorageConnectionString();
    }
}
