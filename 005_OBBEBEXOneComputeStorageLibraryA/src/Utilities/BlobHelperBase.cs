/*
 * Gives each derived blob helper the logger it receives at construction, for error reporting.
 */
using OBBEBEX.One.Compute.Core.ServiceContracts;
namespace OBBEBEX.One.Compute.StorageLibrary.Azure.Utilities
{
    public abstract class BlobHelperBase
    {
        private protected readonly ILogger Logger;

        protected BlobHelperBase(ILogger logger)
        {
            Logger = logger;
        }
    }
}
