/*
 * Lists every container in a storage account as container clients, reading the listing page by
 * page through the service client supplied at construction.
 */
using Azure.Storage.Blobs;
using Azure.Storage.Blobs.Models;
using OBBEBEX.One.Compute.Core.ServiceContracts;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace OBBEBEX.One.Compute.StorageLibrary.Azure.Utilities
{
    public class BlobServiceHelper : BlobHelperBase
    {
        private readonly BlobServiceClient blobServiceClient;
        private const string LogSource = nameof(BlobServiceHelper);

        public BlobServiceHelper(ILogger logger, BlobServiceClient blobServiceClient) : base(logger)
        {
            this.blobServiceClient = blobServiceClient;
        }

        /// <summary>
        /// An account with no containers yields an empty list.
        /// </summary>
        public async Task<List<BlobContainerClient>> ListContainersAsync()
        {
            try
            {
                var blobContainerClients = new List<BlobContainerClient>();
                // Metadata is requested with each container, but only the name is used to build
                // the client, and the listing cannot be cancelled.
                var pages = blobServiceClient.GetBlobContainersAsync(BlobContainerTraits.Metadata, cancellationToken: CancellationToken.None).AsPages();
                await foreach (var page in pages)
                {
                    foreach (var container in page.Values)
                    {
                        var containerClient = blobServiceClient.GetBlobContainerClient(container.Name);
                        blobContainerClients.Add(containerClient);
                    }
                }

                return blobContainerClients;
            }
            catch (global::Azure.RequestFailedException e)
            {
                // Storage request failures are logged under this class's name and rethrown;
                // clients gathered from earlier pages are discarded.
                await Logger.LogErrorAsync(LogSource, "ListContainersAsync failed: " + e.Message);
                throw;
            }
        }
    }
}
