/*
 * Extension helpers over the classic Azure Storage blob SDK and its DataMovement TransferManager.
 * The folder-based UploadFiles feeds the path-and-name overload, and that overload and
 * UploadFilesAsync both start every transfer through UploadFilesInParallel and then wait, either
 * blocking or awaited. Other helpers build SAS-signed blob URIs, list blobs page by page, delete
 * single blobs or whole virtual directories, and read the checksums that FileTransferValidator
 * compares.
 */
using OBBEBEX.One.Compute.Core.DataTransfer;
using OBBEBEX.One.Compute.Core.Extensions;
using OBBEBEX.One.Compute.Core.Utilities;
using Microsoft.Azure.Storage;
using Microsoft.Azure.Storage.Blob;
using Microsoft.Azure.Storage.DataMovement;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace OBBEBEX.One.Compute.StorageLibrary.Azure.FileTransfer
{
    /// <summary>
    /// Operations to the DataMovement library, which only work with Blobs.
    /// </summary>
    public static class BlobStorageHelper
    {
        public static string GetResourceFileUri(this CloudBlobClient blobClient, string containerName, string filePath, SharedAccessBlobPolicy sasConstraints)
        {
            var containerReference = blobClient.GetContainerReference(containerName);
            var blockBlobReference = containerReference.GetBlockBlobReference(filePath);
            // The token is concatenated straight after the blob URI with no separator added, so
            // the token string must supply any query delimiter.
            var sasToken = blockBlobReference.GetSharedAccessSignature(sasConstraints);
            return string.Format("{0}{1}", blockBlobReference.Uri, sasToken);
        }

        public static void UploadFiles(
       this CloudBlobContainer blobContainer,
       string sourceFolder,
       IEnumerable<string> files,
       Action<long> callback)
        {
            var filesArray = files.ToArray();

            // The relative names double as blob names: with sourceFolder "in" and file "a/b.txt",
            // the local path is Path.Combine("in", "a/b.txt") and the blob is named "a/b.txt".
            var fullFilePaths = filesArray.Select(x => Path.Combine(sourceFolder, x)).ToArray();

            UploadFiles(blobContainer, fullFilePaths, filesArray, callback);
        }

        public static void UploadFiles(
            this CloudBlobContainer blobContainer,
            IEnumerable<string> files,
            IEnumerable<string> blobNames,
            Action<long> callback)
        {
            // UploadFilesInParallel is a lazy iterator, so ToArray is what starts every upload
            // before WaitAll blocks, and a failed upload surfaces as an AggregateException. Files
            // and blob names are paired by index.
            Task.WaitAll(UploadFilesInParallel(blobContainer, files.ToArray(), blobNames.ToArray(), callback).ToArray());
        }

        public static async Task UploadFilesAsync(
            this CloudBlobContainer blobContainer,
            IEnumerable<string> files,
            IEnumerable<string> blobNames,
            Action<long> callback)
        {
            await Task.WhenAll(UploadFilesInParallel(blobContainer, files.ToArray(), blobNames.ToArray(), callback).ToArray());
        }

        public static async Task DeleteFileIfExistsAsync(this CloudBlobContainer blobContainer, Uri fileUri)
        {
            // The trailing slash makes the container the base, so MakeRelativeUri yields the path
            // inside it, e.g. "dir/x%20y.txt", which is unescaped to the blob name "dir/x y.txt".
            Uri relativeUri = blobContainer.Uri.Append("/").MakeRelativeUri(fileUri);
            var fileBlob = blobContainer.GetBlockBlobReference(Uri.UnescapeDataString(relativeUri.OriginalString));
            await fileBlob.DeleteIfExistsAsync();
        }

        public static async Task DeleteDirectoryIfExistsAsync(this CloudBlobContainer blobContainer, string directory)
        {
            // Flat listing returns blobs at every nested level and runs synchronously; the deletes
            // then run concurrently, and an empty directory completes at once.
            var blobItems = blobContainer.GetDirectoryReference(directory).ListBlobs(true);
            var tasks = new List<Task>();
            foreach (var blobItem in blobItems)
            {
                var task = blobContainer.DeleteFileIfExistsAsync(blobItem.Uri);
                tasks.Add(task);
            }
            await Task.WhenAll(tasks);
        }

        public static IEnumerable<IListBlobItem> ListBlobs(this CloudBlobDirectory blobDirectory, bool useFlatBlobListing = false)
        {
            // Pages are fetched only as the caller enumerates, up to 1000 blobs each, and
            // enumeration ends on a null page or a missing continuation token.
            BlobResultSegment segment = null;
            do
            {
                // Ensure 1000 blobs is default, but continue to fetch dynamically
                segment = blobDirectory.ListBlobsSegmentedAsync(
                    useFlatBlobListing,
                    BlobListingDetails.None,
                    1000,
                    segment?.ContinuationToken,
                    null,
                    null,
                    CancellationToken.None)
                    .GetAwaiter()
                    .GetResult();

                if (segment == null)
                {
                    break;
                }

                foreach (var blob in segment.Results)
                {
                    yield return blob;
                }
            } while (segment.ContinuationToken != null);
        }

        public static string GetAzureBlobCheckSum(DataTransferEventArgs dataTransferEventArgs)
        {
            try
            {
                // A destination that is not a CloudBlockBlob, or any other failure, is logged and
                // turned into an empty checksum instead of being thrown.
                return GetAzureBlobCheckSum((CloudBlockBlob)dataTransferEventArgs.Destination);
            }
            catch (Exception exception)
            {
                Log(string.Format("{0} {1}", "GetAzureBlobCheckSum", exception.InnerException));
                return string.Empty;
            }
        }

        /// <summary>
        /// Reads the ContentMD5 already held in the blob's properties, without a service request; a
        /// null blob or unset value gives an empty string.
        /// </summary>
        public static string GetAzureBlobCheckSum(CloudBlockBlob blockBlob) => blockBlob?.Properties?.ContentMD5 ?? string.Empty;

        public static string GetLocalFileCheckSum(string path) => FileHelper.GetLocalFileCheckSum(path);

        public static long GetLocalFileLength(string path) => FileHelper.GetLocalFileLength(path);

        private static IEnumerable<Task> UploadFilesInParallel(
            CloudBlobContainer blobContainer,
            IReadOnlyList<string> files,
            IReadOnlyList<string> blobNames,
            Action<long> progressCallback)
        {
            // This changes a process-wide TransferManager setting each time enumeration starts,
            // and one transfer context is shared by every file in the batch.
            TransferManager.Configurations.ParallelOperations = 64;
            SingleTransferContext context = new SingleTransferContext
            {
                ProgressHandler = new Progress<TransferStatus>(progress =>
                {
                    Console.WriteLine("Bytes uploaded: {0}", progress.BytesTransferred);
                    // The callback therefore receives the library's file counts here as well as
                    // the counts from the per-file continuation.
                    progressCallback(progress.NumberOfFilesTransferred);
                })
            };
            context.FileFailed += FileFailedCallback;
            context.FileSkipped += FileSkippedCallback;
            context.FileTransferred += FileTransferredCallback;
            // Always answering true makes transfers overwrite existing blobs.
            context.ShouldOverwriteCallbackAsync = async (source, destination) =>
            {
                await Task.CompletedTask;
                return true;
            };

            var fileCount = 0L;

            for (var i = 0; i < files.Count; i++)
            {
                CloudBlockBlob blob = blobContainer.GetBlockBlobReference(blobNames[i]);

                var task =
                    TransferManager.UploadAsync(files[i],
                        blob,
                        new UploadOptions { DestinationAccessCondition = AccessCondition.GenerateIfModifiedSinceCondition(DateTimeOffset.MinValue) },
                        context)
                    .ContinueWith(ct =>
                    {
                        // Rethrowing the upload's exception faults this continuation too, so the
                        // waiter sees the failure and only successful uploads raise the count.
                        ct.GetAwaiter().GetResult();
                        // Continuations run concurrently, so Interlocked keeps the count exact:
                        // three successful files yield 1, 2 and 3, whichever finishes first.
                        progressCallback(Interlocked.Increment(ref fileCount));
                    });

                yield return task;
            }
        }

        private static void FileTransferredCallback(object sender, TransferEventArgs e)
        {
            Console.WriteLine("Transfer Succeeds. {0} -> {1}.", e.Source, e.Destination);
        }

        private static void FileFailedCallback(object sender, TransferEventArgs e)
        {
            Console.WriteLine("Transfer fails. {0} -> {1}. Error message:{2}", e.Source, e.Destination, e.Exception.Message);
        }

        private static void FileSkippedCallback(object sender, TransferEventArgs e)
        {
            Console.WriteLine("Transfer skips. {0} -> {1}.", e.Source, e.Destination);
        }

        private static void Log(string message)
        {
            Console.WriteLine($"{GetLogPrefix()}{message}");
        }

        private static string GetLogPrefix() => $"{GetTimestamp()}\t[OC] {nameof(BlobStorageHelper)}:\t";

        private static string GetTimestamp() => $"{DateTime.UtcNow:HH:mm:ss} GMT";
    }
}
