using Microsoft.Azure.Storage.Blob;
using Microsoft.Azure.Storage.DataMovement;
using System;
using System.Diagnostics;
using System.IO;

namespace OBBEBEX.One.Compute.StorageLibrary.Azure.FileTransfer
{
    /// <summary>
    ///     Class validating integrity of transfer
    /// </summary>
    public class FileTransferValidator : IFileTransferValidator
    {
        /// <summary>
        /// Validates the upload of a file.
        /// </summary>
        /// <param name="destBlob">The destination file in Azure as a BLOB.</param>
        /// <param name="sourcePath">Local source path (the file being uploaded).</param>
        public bool IsValidUpload(
            CloudBlockBlob destBlob,
            string sourcePath)
        {
            // Both arguments are checked before any I/O; an empty path throws
            // ArgumentNullException too.
            if (string.IsNullOrEmpty(sourcePath))
            {
                throw new ArgumentNullException(nameof(sourcePath));
            }

            if (destBlob == null)
            {
                throw new ArgumentNullException(nameof(destBlob));
            }

            var sw = Stopwatch.StartNew();

            // Get checksum for source local file
            var localFileCheckSum = BlobStorageHelper.GetLocalFileCheckSum(sourcePath);

            // Get checksum for destination BLOB (in Azure - block blob)
            var destBlobCheckSum = BlobStorageHelper.GetAzureBlobCheckSum(destBlob);

            sw.Stop();

            // An ordinal, case-sensitive comparison; a blob with no stored MD5 gives an empty
            // checksum, so this check fails for it.
            var result = destBlobCheckSum.Equals(localFileCheckSum, StringComparison.Ordinal);

            if (!result)
            {
                var extendedMessagePart = string.Format("Destination BLOB ({0}): C: {1}; Source local file ({2}): Checksum: {3} [val: {4} msec]",
                    destBlob.Uri.AbsoluteUri,
                    destBlobCheckSum,
                    sourcePath,
                    localFileCheckSum,
                    sw.ElapsedMilliseconds);
                Log($"ERROR: Upload validation failed; {extendedMessagePart}");
            }

            return result;
        }

        /// <summary>
        /// Validates the download of a file.
        /// </summary>
        /// <param name="destPath">Path to local destination file.</param>
        /// <param name="sourceBlob">The source file being downloaded as a BLOB.</param>
        public bool IsValidDownload(
            string destPath,
            CloudBlockBlob sourceBlob)
        {
            if (string.IsNullOrEmpty(destPath))
            {
                throw new ArgumentNullException(nameof(destPath));
            }

            if (sourceBlob == null)
            {
                throw new ArgumentNullException(nameof(sourceBlob));
            }

            if (!File.Exists(destPath))
            {
                throw new FileNotFoundException("Destination path can't be found. Please make sure download transfer specification is correct.", destPath);
            }

            var sw = Stopwatch.StartNew();

            // Get checksum for destination local file
            var localFileCheckSum = BlobStorageHelper.GetLocalFileCheckSum(destPath);

            // Get checksum for source file in Azure
            var sourceBlobCheckSum = BlobStorageHelper.GetAzureBlobCheckSum(sourceBlob);

            sw.Stop();

            // Unlike the upload check, a missing source checksum counts as a pass here, with only
            // a warning, so files without an MD5 still download.
            if (string.IsNullOrWhiteSpace(sourceBlobCheckSum))
            {
                Log($"WARNING: Unable to verify checksum of downloaded file ({destPath}), as source BLOB checksum is not set");
                return true;
            }

            // Reached only when the source checksum is set; the timing in the log covers just the
            // two checksum reads.
            var result = localFileCheckSum.Equals(sourceBlobCheckSum, StringComparison.Ordinal);

            if (!result)
            {
                var extendedMessagePart = string.Format("Destination local file ({0}): C: {1}; Source BLOB ({2}): Checksum: {3} [val: {4} msec]",
                    destPath,
                    localFileCheckSum,
                    sourceBlob.Uri.AbsoluteUri,
                    sourceBlobCheckSum,
                    sw.ElapsedMilliseconds);
                Log($"ERROR: Download validation failed; {extendedMessagePart}");
            }

            return result;
        }

        private static void Log(string message)
        {
            Console.WriteLine($"{GetLogPrefix()}{message}");
        }

        private static string GetLogPrefix() => $"{GetTimestamp()}\t[OC] {nameof(FileTransferValidator)}:\t";

        private static string GetTimestamp() => $"{DateTime.UtcNow:HH:mm:ss} GMT";
    }
}
