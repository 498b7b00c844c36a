/*
 * Wraps one blob container client to check, size, list and delete blobs, treating names split by
 * "/" as directories. The client is built in a constructor in one of two ways: from a connection
 * string, with retry options and the container created if absent, or from a ready client or URI.
 * Every method then works through that client. Listings page through results and gather them into
 * lists, and directory deletion builds on the flat listing. Storage request failures are logged
 * under this class's name and rethrown unchanged; other exceptions pass through unlogged.
 */
using Azure.Storage.Blobs;
using Azure.Storage.Blobs.Models;
using Azure.Storage.Blobs.Specialized;
using OBBEBEX.One.Compute.Core.Extensions;
using OBBEBEX.One.Compute.Core.ServiceContracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace OBBEBEX.One.Compute.StorageLibrary.Azure.Utilities
{
    public class BlobContainerHelper : BlobHelperBase
    {
        /// <summary>
        /// Used both as the suffix added to directory prefixes and as the delimiter for
        /// hierarchical listings.
        /// </summary>
        public const string PathSegmentDelimiter = "/";
        private const string LogSource = nameof(BlobContainerHelper);

        /// <summary>
        /// Creating the helper this way makes a network call, because the container is created if
        /// it does not yet exist, and a storage failure there aborts construction.
        /// </summary>
        public BlobContainerHelper(ILogger logger, string containerName, string connectionString) : base(logger)
        {
            BlobContainerClient = CreateBlobContainerClient(containerName, connectionString);
        }

        /// <summary>
        /// Neither this nor the URI constructor checks or creates the container.
        /// </summary>
        public BlobContainerHelper(ILogger logger, BlobContainerClient blobContainerClient) : base(logger)
        {
            BlobContainerClient = blobContainerClient;
        }

        public BlobContainerHelper(ILogger logger, Uri containerUri) : this(logger, new BlobContainerClient(containerUri))
        {
        }

        public BlobContainerClient BlobContainerClient { get; }

        public BlockBlobClient GetBlockBlobClient(string blobName)
        {
            return BlobContainerClient.GetBlockBlobClient(blobName);
        }

        /// <summary>
        /// A missing blob yields false rather than an exception; only other request failures are
        /// logged and rethrown.
        /// </summary>
        public bool DoesBlobExist(string blobName)
        {
            try
            {
                return BlobContainerClient.GetBlockBlobClient(blobName).Exists().Value;
            }
            catch (global::Azure.RequestFailedException e)
            {
                Logger.LogError(LogSource, "DoesBlobExist failed: " + e.Message);
                throw;
            }
        }

        public void DeleteFile(string blobName)
        {
            try
            {
                // A blob that is already gone is not an error.
                BlobContainerClient.GetBlockBlobClient(blobName).DeleteIfExists();
            }
            catch (global::Azure.RequestFailedException e)
            {
                Logger.LogError(LogSource, "DeleteFile failed: " + e.Message);
                throw;
            }
        }

        /// <summary>
        /// Deletes every blob whose name starts with the given text, at any depth, through the flat
        /// listing; the value 10 is passed unchanged to the ForEachAsync extension.
        /// </summary>
        public async Task DeleteDirectoryAsync(string directory)
        {
            var blobClients = await GetBlobClientsAsync(directory);
            await blobClients.ForEachAsync(
                async blobClient => { await blobClient.DeleteIfExistsAsync(); },
                10
            );
        }

        public async Task DeleteContainerAsync()
        {
            await BlobContainerClient.DeleteAsync();
        }

        /// <summary>
        /// Returns only the immediate children of a directory: the blobs directly inside it plus
        /// one prefix item per subdirectory, because the listing stops at each further delimiter.
        /// </summary>
        public async Task<IEnumerable<BlobHierarchyItem>> GetBlobHierarchyItemsAsync(string directoryPath)
        {
            // Appending the delimiter keeps "logs" from also matching "logs2/a.txt"; a null or
            // empty path is left alone and lists the container root.
            if (!string.IsNullOrEmpty(directoryPath) && !directoryPath.EndsWith(PathSegmentDelimiter))
            {
                directoryPath += PathSegmentDelimiter;
            }
            var blobItems = new List<BlobHierarchyItem>();
            try
            {
                var pages = BlobContainerClient.GetBlobsByHierarchyAsync(new GetBlobsByHierarchyOptions {
                    Prefix = directoryPath,
                    Delimiter = PathSegmentDelimiter }).AsPages();
                await foreach (var page in pages)
                {
                    blobItems.AddRange(page.Values);
                }
            }
            catch (global::Azure.RequestFailedException e)
            {
                await Logger.LogErrorAsync(LogSource, "GetBlobHierarchyItemsAsync failed: " + e.Message);
                throw;
            }

            return blobItems;
        }

        public async Task<IEnumerable<BlockBlobClient>> GetBlobClientsAsync(string blobName)
        {
            var blobClients = new List<BlockBlobClient>();

            try
            {
                // No delimiter is appended here, so the prefix "logs" also matches "logs2/a.txt",
                // and a null prefix lists the whole container.
                var pages = BlobContainerClient.GetBlobsAsync(new GetBlobsOptions { Prefix = blobName }).AsPages();
                await foreach (var page in pages)
                {
                    blobClients.AddRange(page.Values.Select(blobItem => BlobContainerClient.GetBlockBlobClient(blobItem.Name)));
                }
            }
            catch (global::Azure.RequestFailedException e)
            {
                await Logger.LogErrorAsync(LogSource, "GetBlobClientsAsync failed: " + e.Message);
                throw;
            }
            return blobClients;
        }

        public async Task<long> GetSizeOfBlobAsync(string blobName)
        {
            try
            {
                // A blob that does not exist makes this request fail, which is logged and
                // rethrown.
                var blobProperties = await BlobContainerClient.GetBlockBlobClient(blobName).GetPropertiesAsync();
                return blobProperties.Value.ContentLength;
            }
            catch (global::Azure.RequestFailedException e)
            {
                await Logger.LogErrorAsync(LogSource, "GetSizeOfBlobAsync failed: " + e.Message);
                throw;
            }
        }

        /// <summary>
        /// Sums sizes from the listing itself, with no properties request per blob; for pages
        /// holding blobs of 100 and 250 bytes the result is 350. A null directory totals the whole
        /// container, and the prefix matches names the same way as in GetBlobClientsAsync.
        /// </summary>
        public async Task<long> GetSizeOfDirectoryAsync(string directory = null)
        {
            try
            {
                long totalBlobSize = 0;

                var pages = BlobContainerClient.GetBlobsAsync(new GetBlobsOptions { Prefix = directory }).AsPages();
                await foreach (var page in pages)
                {
                    IReadOnlyList<BlobItem> blobItemsInPage = page.Values;
                    // A blob with no reported length counts as zero.
                    var sizeOfBlobsInPage = blobItemsInPage.Sum(blob => blob.Properties.ContentLength ?? 0);
                    totalBlobSize += sizeOfBlobsInPage;
                }

                return totalBlobSize;
            }
            catch (global::Azure.RequestFailedException e)
            {
                await Logger.LogErrorAsync(LogSource, "GetSizeOfDirectoryAsync failed: " + e.Message);
                throw;
            }
        }

        private BlobContainerClient CreateBlobContainerClient(string containerName, string connectionString)
        {
            BlobClientOptions CreateBlobClientOptions()
            {
                var blobClientOptions = new BlobClientOptions(BlobClientOptions.ServiceVersion.V2023_11_03);
                // Retries start from the configured interval and grow exponentially, up to the
                // configured count.
                blobClientOptions.Retry.Delay = TimeSpan.FromMilliseconds(Constants.DefaultRetryInterval);
                blobClientOptions.Retry.MaxRetries = Constants.DefaultRetryCount;
                blobClientOptions.Retry.Mode = global::Azure.Core.RetryMode.Exponential;
                return blobClientOptions;
            }
            try
            {
                var containerClient = new BlobContainerClient(connectionString, containerName, CreateBlobClientOptions());
                containerClient.CreateIfNotExists();
                return containerClient;
            }
            catch (global::Azure.RequestFailedException e)
            {
                Logger.LogError(LogSource, "CreateBlobContainerClient failed: " + e.Message);
                throw;
            }
        }
    }
}
