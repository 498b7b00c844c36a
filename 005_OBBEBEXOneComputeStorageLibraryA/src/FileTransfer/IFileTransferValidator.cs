using Microsoft.Azure.Storage.Blob;

namespace OBBEBEX.One.Compute.StorageLibrary.Azure.FileTransfer
{
    /// <summary>
    /// Interface for validating file transfers.
    /// </summary>
    public interface IFileTransferValidator
    {
        /// <summary>
        /// Validates the upload of a file.
        /// </summary>
        /// <param name="destBlob">The destination file in Azure as a BLOB.</param>
        /// <param name="sourcePath">Local source path (the file being uploaded).</param>
        /// <returns>Returns true if the upload is a valid upload.</returns>
        bool IsValidUpload(CloudBlockBlob destBlob, string sourcePath);

        /// <summary>
        /// Validates the download of a file.
        /// </summary>
        /// <param name="destPath">Path to local destination file.</param>
        /// <param name="sourceBlob">The source file being downloaded as a BLOB.</param>
        /// <returns>Returns true if the download is valid.</returns>
        bool IsValidDownload(string destPath, CloudBlockBlob sourceBlob);
    }
}
