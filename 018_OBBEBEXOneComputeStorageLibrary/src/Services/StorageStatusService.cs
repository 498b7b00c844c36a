/*
 * Declares an abstract base class that has no members of its own.
 */
namespace OBBEBEX.One.Compute.StorageLibrary.Services
{
    public abstract class StorageStatusService
    {
    }
}
