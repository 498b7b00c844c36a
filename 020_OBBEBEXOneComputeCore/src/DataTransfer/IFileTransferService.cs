/*
 * Declares an interface that moves files up or down from lists of transfer specifications. Each
 * call returns a task of per-file results, and events report each file as transferred, skipped or
 * failed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OBBEBEX.One.Compute.Core.FlowModel.DataTransfer;

namespace OBBEBEX.One.Compute.Core.DataTransfer
{
    /// <summary>
    /// Moves files between storages as the transfer specifications say.
    /// </summary>
    public interface IFileTransferService
    {
        event EventHandler<DataTransferEventArgs> FileTransferred;

        event EventHandler<DataTransferEventArgs> FileSkipped;

        event EventHandler<DataTransferEventArgs> FileFailed;

        /// <summary>
        /// Upload and download take the same specification type, so the method alone sets the
        /// direction.
        /// </summary>
        Task<IEnumerable<FileTransferResult>> UploadFilesAsync(IEnumerable<FileTransferSpecification> fileTransferSpecifications);

        Task<IEnumerable<FileTransferResult>> DownloadFilesAsync(IEnumerable<FileTransferSpecification> fileTransferSpecifications);
    }
}
