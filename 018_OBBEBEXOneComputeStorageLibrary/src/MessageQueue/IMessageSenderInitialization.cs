/*
 * Declares setters that supply the storage factory and job id a sender needs.
 */
using OBBEBEX.One.Compute.StorageLibrary.Factory;

namespace OBBEBEX.One.Compute.StorageLibrary.MessageQueue
{
    public interface IMessageSenderInitialization
    {
        void SetStorageService(IStorageServiceFactory storageServiceFactory);

        void SetJobId(string jobId);
    }
}
