/*
 * Acts on a single block blob: uploading from a stream or a byte array and downloading into a
 * stream. Static members build shared access signature settings and check whether a path is
 * acceptable for blob names and display. The instance members all go through the one client fixed
 * at construction, and upload failures from storage are logged before being rethrown.
 */
using Azure.Storage.Sas;
using OBBEBEX.One.Compute.Core.ServiceContracts;
using System;
using System.IO;
using System.Text.Encodings.Web;
using System.Threading.Tasks;
using Azure.Storage.Blobs.Models;
using Azure.Storage.Blobs.Specialized;

namespace OBBEBEX.One.Compute.StorageLibrary.Azure.Utilities
{
    public class BlobHelper : BlobHelperBase
    {
        public const int DefaultSasUriValidDays = 7;
        public enum SasPermissions
        {
            Full,
            ReadOnly,
            WriteOnly,
            CreateReadWrite
        }

        private const string LogSource = nameof(BlobHelper);

        public BlobHelper(ILogger logger, BlockBlobClient blobClient) : base(logger)
        {
            BlobClient = blobClient;
        }

        public BlobHelper(ILogger logger, Uri blobUri) : this(logger, new BlockBlobClient(blobUri))
        {
        }

        public BlockBlobClient BlobClient { get; }

        /// <summary>
        /// A path is accepted only if, after percent-decoding, it contains no ".." and HTML
        /// encoding leaves it unchanged apart from letter case. So "a/b.txt" passes, while
        /// "%2E%2E/x" decodes to "../x" and "a&lt;b" encodes to "a&amp;lt;b", and both fail; null
        /// is rejected.
        /// </summary>
        public static bool IsLegalPath(string path)
        {
            if (path == null)
            {
                return false;
            }

            path = Uri.UnescapeDataString(path);

            var hasDoubleDots = path.Contains("..");


            var safePath = GetCrossSiteScriptingSafeDisplayName(path);
            bool isXssSafe = String.Compare(path, safePath, StringComparison.OrdinalIgnoreCase) == 0;

            return (!hasDoubleDots && isXssSafe);
        }

        public static string GetCrossSiteScriptingSafeDisplayName(
            string displayName)
        {
            // Although Encode is supposedly not a security boundary, it is probably the best
            // solution for us since we want an output the user sees.

            displayName = HtmlEncoder.Default.Encode(displayName);
            return displayName;
        }

        /// <summary>
        /// Only permissions and expiry are set on the builder. The expiry counts from the current
        /// UTC time at the call, so a null duration gives seven days from now, and an enum value
        /// outside the four named options throws.
        /// </summary>
        public static BlobSasBuilder GetBlobSasBuilder(SasPermissions sasPermissions = SasPermissions.Full, TimeSpan? tokenDuration = default)
        {
            var blobPermissions = sasPermissions switch
            {
                SasPermissions.Full => BlobSasPermissions.Read | BlobSasPermissions.Add | BlobSasPermissions.Create | BlobSasPermissions.Write | BlobSasPermissions.Delete | BlobSasPermissions.List,
                SasPermissions.ReadOnly => BlobSasPermissions.List | BlobSasPermissions.Read,
                SasPermissions.WriteOnly => BlobSasPermissions.Create | BlobSasPermissions.Write,
                SasPermissions.CreateReadWrite => BlobSasPermissions.Create | BlobSasPermissions.Read | BlobSasPermissions.Write,
                _ => throw new ArgumentOutOfRangeException(nameof(sasPermissions), sasPermissions, "Unknown SasPermissions option"),
            };
            var expiryTime = DateTimeOffset.UtcNow + (tokenDuration ?? TimeSpan.FromDays(DefaultSasUriValidDays));
            return new BlobSasBuilder(blobPermissions, expiryTime);
        }

        public async Task UploadFromStreamAsync(Stream source, string contentType)
        {
            try
            {
                // The given content type is stored as the blob's Content-Type header.
                await BlobClient.UploadAsync(source, new BlobHttpHeaders { ContentType = contentType });
            }
            catch (global::Azure.RequestFailedException e)
            {
                await Logger.LogErrorAsync(LogSource, "UploadFromStreamAsync failed: " + e.Message);
                throw;
            }
        }

        public async Task WriteFileAsync(byte[] data)
        {
            try
            {
                // A null array throws from the MemoryStream constructor and is not logged, since
                // only storage request failures are caught.
                using var ms = new MemoryStream(data);
                await BlobClient.UploadAsync(ms);
            }
            catch (global::Azure.RequestFailedException e)
            {
                await Logger.LogErrorAsync(LogSource, "WriteFileAsync failed: " + e.Message);
                throw;
            }
        }

        /// <summary>
        /// Errors propagate to the caller without being logged here.
        /// </summary>
        public async Task DownloadToStreamAsync(Stream stream)
        {
            await BlobClient.DownloadToAsync(stream);
        }
    }
}
