using OBBEBEX.One.Compute.Core.DataTransfer;
using OBBEBEX.One.Compute.Core.FlowModel.DataTransfer;
using OBBEBEX.One.Compute.Core.Scheduling;
using OBBEBEX.One.Compute.Core.Utilities;
using OBBEBEX.One.Compute.StorageLibrary.Logging;
using Microsoft.Azure.Storage;
using Microsoft.Azure.Storage.Blob;
using Microsoft.Azure.Storage.DataMovement;
using Microsoft.Azure.Storage.RetryPolicies;
using Microsoft.Extensions.FileSystemGlobbing;
using Microsoft.Extensions.FileSystemGlobbing.Abstractions;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Composition;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace OBBEBEX.One.Compute.StorageLibrary.Azure.FileTransfer
{
    /// <summary>
    /// Transfer service for blob storages.
    /// </summary>
    [Export(typeof(IFileTransferService))]
    public class BlobStorageFileTransferService : IFileTransferService
    {
        /// <summary>
        /// Used for calling back on the current thread via SynchronizationContext.
        /// </summary>
        private readonly SynchronizationContext syncContext;

        private readonly bool logToConsole;
        private readonly IFileTransferValidator fileTransferValidator;

        /// <summary>
        /// Constructor.
        /// </summary>
        public BlobStorageFileTransferService()
            : this(new FileTransferValidator())
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="logToConsole">Set to true if log messages shall be output in the console, and false if not</param>
        public BlobStorageFileTransferService(bool logToConsole) : this()
        {
            // The chained constructor first sets logToConsole to true through the internal
            // constructor's default, and this line then replaces it with the caller's value.
            this.logToConsole = logToConsole;
        }

        /// <summary>
        /// Data transfer event callback for when a file has been transferred successfully.
        /// </summary>
        public event EventHandler<DataTransferEventArgs> FileTransferred;

        /// <summary>
        /// Data transfer event callback for when a file transfer has been skipped in line with the overwriting policy specified.
        /// </summary>
        public event EventHandler<DataTransferEventArgs> FileSkipped;

        /// <summary>
        /// Data transfer event callback for when a file failed to transfer for some reason specified in the event argument.
        /// </summary>
        public event EventHandler<DataTransferEventArgs> FileFailed;

        /// <summary>
        /// 'Overwrite' policy callback.
        /// Defaults to overwriting everything unless this property is set to a different implementation.
        /// </summary>
        public Func<object, object, bool> ShouldOverwrite { get; set; } = (_, _) => true;

        /// <summary>
        /// 'Skip' policy callback.
        /// Defaults to transfering everything unless this property is set to a different implementation.
        /// </summary>
        public Func<object, object, bool> ShouldTransfer { get; set; } = (_, _) => true;

        /// <summary>
        /// Maximum number of retries for the entire file upload, so multiple chunks (files blocks),
        /// each having its own retries.
        /// </summary>
        public int MaxNumberOfUploadRetries { get; set; } = 40;

        /// <summary>
        /// Maximum number of retries for each single request, used by the exponential retry policy.
        /// </summary>
        public int MaxNumberOfRequestRetries { get; set; } = 40;

        /// <summary>
        /// Init retry interval for the exponential retry.
        /// Actual retry interval is thenfrom 1/2 * initial retry interval to 3/2 * initial retry interval.
        /// Eg. 1/2 * 5 seconds to 3/2 * 5 seconds.
        /// </summary>
        public int InitialRequestRetryIntervalSeconds { get; set; } = 5;

        /// <summary>
        /// HOw many requests for upload we allow per logical core. e.g., x on a four core computer
        /// means that 4 * x number of file can be asynchonously uploaded at any time.
        /// </summary>
        public int NumberOfUploadTasksPerCore { get; set; } = 2;

        /// <summary>
        /// List of upload files that have not yet been transferred.
        /// Sometimes when re-uploading a directory, then some files which could be new, changed or just weren't uploaded before, could
        /// be lost or replaced with corrupt files.
        /// To prevent or remedy this,e.g. by re-uploading missing or corrupted files, we keep them here in a list to retry them.
        /// </summary>
        private ConcurrentDictionary<string, CloudBlockBlob> SingleFileTransfersToRetry { get; } = new ConcurrentDictionary<string, CloudBlockBlob>();

        /// <summary>
        /// Keep track of the files that failed to transfer.
        /// Typically, if an event is signalled that a download/upload failed, then
        /// a list of the failed transfers is kept here, so we can retry them using single
        /// file retry.
        /// </summary>
        private ConcurrentDictionary<string, CloudBlockBlob> FailedFileTransfers { get; } = new ConcurrentDictionary<string, CloudBlockBlob>();

        /// <summary>
        /// Unit-test supporting constructor.
        /// </summary>
        /// <param name="fileTransferValidator">File transfer validatator implementation to use</param>
        /// <param name="logToConsole">Set to true if log messages shall be output in the console, and false if not</param>
        internal BlobStorageFileTransferService(IFileTransferValidator fileTransferValidator, bool logToConsole = true)
        {
            // The context is captured once, on the constructing thread, and every public event is
            // later marshalled to it. When the service is built on a thread without a
            // SynchronizationContext, events are raised directly on whichever thread reports the
            // transfer.
            syncContext = SynchronizationContext.Current;
            // When this is null, IsUploadedFileValid and IsDownloadedFileValid always return
            // false, so every completed transfer is treated as invalid and queued for retry.
            this.fileTransferValidator = fileTransferValidator;
            this.logToConsole = logToConsole;
        }

        /// <summary>
        /// Upload a set of file (specifications) to blob storage.
        /// </summary>
        /// <param name="fileTransferSpecifications">The list of file transfer specifications to upload</param>
        /// <returns>File transfer results</returns>
        public async Task<IEnumerable<FileTransferResult>> UploadFilesAsync(IEnumerable<FileTransferSpecification> fileTransferSpecifications)
        {
            var uploadResults = new List<FileTransferResult>();
            // Materialises the sequence once, so the count in the log and the loop below do not
            // enumerate the caller's sequence twice.
            var specifications = fileTransferSpecifications as FileTransferSpecification[] ?? fileTransferSpecifications.ToArray();
            Log($"Starting file upload (using '{nameof(FileTransferSpecification)}')... (#transfer spec.: {specifications.Length})");
            foreach (var transferSpecification in specifications)
            {
                // Specifications with the wrong source or destination type, or without a container
                // URL, are skipped with a trace message. They add no entry to the returned
                // results.
                if (!(transferSpecification.SourceSpecification is FileSystemDirectorySpecification sourceSpecification))
                {
                    System.Diagnostics.Trace.TraceWarning("Source must be a FileSystemDirectorySpecification");
                    continue;
                }

                BlobDirectorySpecification destinationSpecification = transferSpecification.DestinationSpecification as BlobDirectorySpecification;
                if (destinationSpecification == null)
                {
                    System.Diagnostics.Trace.TraceWarning("Destination must be a BlobDirectorySpecification");
                    continue;
                }

                if (string.IsNullOrEmpty(destinationSpecification.ContainerUrl))
                {
                    System.Diagnostics.Trace.TraceError("Destination does not have a container URL set");
                    continue;
                }

                Log($"Upload transfer spec.: {transferSpecification}");

                // Container URL auth. is a CloudBlobContainer without Credentials, but just its URL.
                // But for performance we also set the type to CloudBlockBlob for each upload,
                // since there is no eay to do this at container level, it seems.
                var blobContainer = new CloudBlobContainer(new Uri(destinationSpecification.ContainerUrl));

                // NOTE: MaximumExecutionTime, ServerTimeout and RetryPolicy are not automatically set when using a container URL,
                // so they are set manually here.
                blobContainer.ServiceClient.DefaultRequestOptions.RetryPolicy = new ExponentialRetry(TimeSpan.FromSeconds(InitialRequestRetryIntervalSeconds), MaxNumberOfRequestRetries);
                // These options are set on the container's service client, so they apply to every
                // request made through it. Two hours is the ceiling for a single request,
                // including all of its retries.
                blobContainer.ServiceClient.DefaultRequestOptions.MaximumExecutionTime = TimeSpan.FromHours(2);
                blobContainer.ServiceClient.DefaultRequestOptions.ServerTimeout = TimeSpan.FromHours(2);

                // Extra path is inside container path. Prepend it if present and add slash at the end if not already present.
                var destinationFolder = destinationSpecification.GetNormalizedDirectory();
                destinationFolder = string.IsNullOrEmpty(destinationFolder) ? string.Empty : destinationFolder;
                // The destination folder always ends with "/", so a blob name is the folder plus
                // the matched relative path. For example, "out/" + "a/b.txt" gives "out/a/b.txt".
                if (!destinationFolder.EndsWith("/"))
                {
                    destinationFolder += "/";
                }

                var matcher = new Matcher(StringComparison.OrdinalIgnoreCase);
                var selectedFiles = transferSpecification.SelectedFiles?.ToList() ?? new List<string>();
                // An empty or missing selection means every file under the root, at any depth.
                if (selectedFiles.Count == 0) selectedFiles.Add("**/*");
                matcher.AddIncludePatterns(selectedFiles);
                if (transferSpecification.ExcludedFiles != null && transferSpecification.ExcludedFiles.Length > 0)
                    matcher.AddExcludePatterns(transferSpecification.ExcludedFiles);
                string rootDirectory = sourceSpecification.GetNormalizedDirectory();
                // A missing source directory falls back to the process working directory at the
                // time of the call.
                rootDirectory = string.IsNullOrEmpty(rootDirectory) ? Environment.CurrentDirectory : rootDirectory;
                var results = matcher.Execute(new DirectoryInfoWrapper(new DirectoryInfo(rootDirectory)));
                if (results.HasMatches)
                {
                    // Stem is the path relative to the root, so sourcePaths and blobNames line up
                    // index by index. UploadFilesInParallel relies on that pairing.
                    var sourcePaths = results.Files.Select(m => FileHelper.MakeDirectorySeparatorsConsistent(Path.Combine(rootDirectory, m.Stem))).ToList();
                    var blobNames = results.Files.Select(m => destinationFolder + m.Stem).ToList();

                    // Specifications are processed one after another. Parallelism exists only
                    // among the files of a single specification.
                    IEnumerable<FileTransferResult> singleUploadResults = await UploadFilesInParallel(blobContainer, sourcePaths, blobNames);
                    uploadResults.AddRange(singleUploadResults);
                }
            }

            Log("Finished file upload.");
            return uploadResults;
        }

        /// <summary>
        /// Download a set of file(s) specification from blob storage.
        /// </summary>
        /// <param name="fileTransferSpecifications">The list of file transfer specifications to download</param>
        /// <returns>File transfer results</returns>
        public async Task<IEnumerable<FileTransferResult>> DownloadFilesAsync(IEnumerable<FileTransferSpecification> fileTransferSpecifications)
        {
            var downloadResults = new List<FileTransferResult>();
            var specifications = fileTransferSpecifications as FileTransferSpecification[] ?? fileTransferSpecifications.ToArray();
            Log($"Starting file download... (#transfer spec.: {specifications.Length})");
            foreach (var transferSpecification in specifications)
            {
                // As with uploads, a mismatched specification is skipped and adds no result. Each
                // accepted specification adds exactly one result, for the whole directory.
                if (!(transferSpecification.SourceSpecification is BlobDirectorySpecification sourceSpecification))
                {
                    System.Diagnostics.Trace.TraceWarning("Source must be a BlobDirectorySpecification");
                    continue;
                }

                if (!(transferSpecification.DestinationSpecification is FileSystemDirectorySpecification destinationSpecification))
                {
                    System.Diagnostics.Trace.TraceWarning("Destination must be a FileSystemDirectorySpecification");
                    continue;
                }

                Log($"Download transfer spec.: {transferSpecification}");
                // Container URL auth. is a CloudBlobContainer without Credentials, but just its URL.
                // Since 29.03.18 CloudBlobContainer.GetBlockBlobReference() doesn't handle container URL auth. and
                // all subsequent upload/download functions fail with exception (as well as none existen container).
                // So for container URL auth. the CloudBlobContainer must be used as input for all functions.
                var blobContainer = new CloudBlobContainer(new Uri(sourceSpecification.ContainerUrl));
                CloudBlobDirectory blobDirectoryRef = blobContainer.GetDirectoryReference(sourceSpecification.GetNormalizedDirectory());

                // Use retry policy that can recover from transient errors
                // This is actually done at the client level on all operations.
                BlobRequestOptions requestOptions = blobContainer.ServiceClient.DefaultRequestOptions;
                // These settings are made on the client's default options, so they also govern the
                // per-file downloads made later from blobs of this container.
                requestOptions.RetryPolicy = new ExponentialRetry(TimeSpan.FromSeconds(InitialRequestRetryIntervalSeconds), MaxNumberOfRequestRetries);
                requestOptions.MaximumExecutionTime = TimeSpan.FromHours(2);
                requestOptions.ServerTimeout = TimeSpan.FromHours(2);

                // Create the target destination directory if needed.
                string destinationDirectory = destinationSpecification.GetNormalizedDirectory();
                destinationDirectory = string.IsNullOrEmpty(destinationDirectory) ? Environment.CurrentDirectory : destinationDirectory;
                // A relative destination is resolved against the working directory. The directory
                // is created before the transfer so the library has a target for the files.
                if (!Path.IsPathRooted(destinationDirectory))
                {
                    destinationDirectory = Path.Combine(Environment.CurrentDirectory, destinationDirectory);
                }

                if (!Directory.Exists(destinationDirectory))
                {
                    Directory.CreateDirectory(destinationDirectory);
                }

                // The selection and exclusion arrays are passed through unchanged. Null means no
                // filtering.
                var downloadResult = await DownloadFromBlobDirectoryAsync(blobDirectoryRef, destinationDirectory, transferSpecification.SelectedFiles, transferSpecification.ExcludedFiles);

                downloadResults.Add(downloadResult);
            }

            Log("Finished file download.");
            return downloadResults;
        }

        /// <summary>
        /// Convenience function to transform a TransferEventArgs to a DataTransferEventArgs
        /// </summary>
        private static DataTransferEventArgs ToDataTransferEventArgs(TransferEventArgs e)
        {
            // Copies the library's event data into the service's own event type, so subscribers
            // never see library types.
            return new DataTransferEventArgs(e.Source, e.Destination, e.StartTime, e.EndTime, e.Exception);
        }

        /// <summary>
        /// Get common log message prefix for the service
        /// </summary>
        private static string GetLogPrefix()
        {
            return LogHelper.GetLogPrefix("[OC] BlobStorageFileTransferService");
        }

        /// <summary>
        /// Return the from-to part of a log message done using the file transfer event arguments
        /// </summary>
        private static string GetFileTransferFromToLogMessagePart(TransferEventArgs e)
        {
            // Source or destionation type must be converted before calling this function
            var transferTime = e.EndTime - e.StartTime;

            string sourcePath = e.Source as string;
            var destBlob = e.Destination as CloudBlockBlob;
            var sourceBlob = e.Source as CloudBlockBlob;
            string destPath = e.Destination as string;
            // Exactly one of each source and destination pair is a path and the other is a blob.
            // The null-coalescing picks whichever one is set for the log line.
            return $"'{sourcePath ?? sourceBlob?.Uri.AbsolutePath}' -> '{destBlob?.Uri.AbsolutePath ?? destPath}' [{transferTime.TotalMilliseconds:F0} msec]";
        }

        /// <summary>
        /// Prefix each logpoint with class info, i.e. to be able to set up separate message rules
        /// per class
        /// </summary>
        /// <param name="message">Log message</param>
        private void Log(object message)
        {
            string messageAndPrefix = $"{GetLogPrefix()}{message}";
            System.Diagnostics.Trace.TraceInformation(messageAndPrefix);

            if (logToConsole)
            {
                // Console output duplicates the trace message; it does not replace it.
                Console.WriteLine(messageAndPrefix);
            }
        }

        /// <summary>
        /// Does a single, non-chunk based blob download.
        /// Version of https://github.com/Azure/azure-storage-net-data-movement/blob/master/samples/SignalRDataMovementSample/SignalRDataTransferTestHub/Worker.cs
        /// that allows specifying which directories to exclude or include
        /// : One drawback in the syncronous version that is fixed here is that also an async download started
        /// with scheduled to run on another thread won't run in parallel, because WaitForCompletion() does nothing but
        /// wait.
        /// NOTE: Only checkpoint can only be restored on single files it seems, and is automatically attempted
        /// when errors occur, because if checkpointed directly the directory upload begins once again from
        /// the beginning and potentially enumeration /searching for files to upload begins again also.
        /// https://docs.microsoft.com/en-us/azure/storage/common/storage-use-data-movement-library#restart-a-guSpendedtransfer
        /// </summary>
        /// <returns>File transfer result</returns>
        private async Task<FileTransferResult> DownloadFromBlobDirectoryAsync(CloudBlobDirectory blobDirectoryRef, string destinationDirectory, string[] includedFiles, string[] excludedFiles)
        {
            Matcher matcher = null;
            // No matcher is built when both lists are null. In that case CreateTransferContext
            // applies only the ShouldTransfer policy.
            if (includedFiles != null || excludedFiles != null)
            {
                matcher = new Matcher(StringComparison.OrdinalIgnoreCase);
                if (includedFiles != null && includedFiles.Any())
                    matcher.AddIncludePatterns(includedFiles);
                if (excludedFiles != null && excludedFiles.Any())
                    matcher.AddExcludePatterns(excludedFiles);
            }

            // The directory context routes failures into FailedFileTransfers and validation
            // failures into SingleFileTransfersToRetry through the download callbacks.
            var context = CreateTransferContext(matcher, checkpoint: null);

            TransferStatus transferStatus = null;
            // The download loops reuse the upload retry count as their limit.
            for (int i = 1; i <= MaxNumberOfUploadRetries; i++)
            {
                // Cleared at the start of each attempt, so only failures reported during the last
                // directory attempt are carried into the single-file phase.
                FailedFileTransfers.Clear();
                try
                {
                    if (i > 1)
                    {
                        Log($"Download (re-)try #{i} of {MaxNumberOfUploadRetries} for directory '{blobDirectoryRef}'.");
                    }

                    // The library's MD5 check is turned off. Integrity is judged instead by the
                    // validator in FileDownloadedCallback.
                    DownloadDirectoryOptions downloadOptions = new DownloadDirectoryOptions { Delimiter = '/', Recursive = true, DisableContentMD5Validation = true };
                    transferStatus = await TransferManager.DownloadDirectoryAsync(blobDirectoryRef, destinationDirectory, downloadOptions, context);

                    // An attempt that completes without throwing can still have reported per-file
                    // failures through the context callbacks. Those are handled below.
                    break; // If we got through without exceptions, end the loop.
                }
                catch (Exception e) // Exceptions in one or more file copy tasks, which will be caught by default single file transfer handling.
                {
                    Log(e);
                    // A fresh context is built from the previous context's checkpoint, so the next
                    // attempt resumes rather than restarting. The same matcher and callbacks are
                    // wired in again.
                    context = CreateTransferContext(matcher, context.LastCheckpoint);
                    await WaitBeforeRetryTransferAsync();
                }
            }

            if (!FailedFileTransfers.IsEmpty)
            {
                // Do a single-file retry for each file failure.
                Log($"Failed to download {FailedFileTransfers.Count} files on first attempt, will retry...");

                foreach (var failedTransfer in FailedFileTransfers)
                {
                    string destPath = failedTransfer.Key;
                    var blob = failedTransfer.Value;
                    // Failed files move to the shared retry set, keyed by local destination path,
                    // where validation failures are already waiting.
                    SingleFileTransfersToRetry[destPath] = blob;
                }

                FailedFileTransfers.Clear();
            }

            // We only do the file-based retry for those files that failed due to blob directory transfer or if we didn't get a single retry success for any of the transfers.
            if (SingleFileTransfersToRetry.IsEmpty && transferStatus != null)
            {
                // No need for further actions, so return success result. Failures is indicated by failed transfers to retry.
                return new FileTransferResult(blobDirectoryRef.Uri.AbsolutePath, $"{GetLogPrefix()}BLOB directory '{blobDirectoryRef.Uri.AbsolutePath}' transferred. {transferStatus.NumberOfFilesTransferred} files transferred.", WorkStatus.CompletedSuccessfully);
            }

            // If we have files left to retry, then transfer them one-by-one.
            for (int i = 1; i <= MaxNumberOfUploadRetries; i++)
            {
                // The loop counts down because entries are removed from the dictionary while it is
                // being walked. The key is re-read by index on each pass.
                for (int j = SingleFileTransfersToRetry.Count - 1; j >= 0; j--)
                {
                    // Each file gets its own context. A failure or failed validation puts the file
                    // back into SingleFileTransfersToRetry through the callbacks.
                    var singleFileContext = CreateSingleTransferContext(FileDownloadedCallback, FileFailedDownloadCallback, checkpoint: null);
                    string destPath = SingleFileTransfersToRetry.Keys.ElementAt(j);
                    var sourceBlob = SingleFileTransfersToRetry[destPath];
                    Log($"Download retry #{i} of {MaxNumberOfUploadRetries} for single file '{sourceBlob.Uri.AbsolutePath}'");

                    // Try duplicate single download a few times, where whenever we succeed, we should exit the retry loop.
                    for (int j2 = 1; j2 <= MaxNumberOfUploadRetries; j2++)
                    {
                        try
                        {
                            if (j2 > 1)
                            {
                                Log($"Download retry #{i}-{j2} of {MaxNumberOfUploadRetries} for single file '{sourceBlob.Uri.AbsolutePath}', due to exception during the download retry.");
                            }

                            // The entry is removed before the attempt. It stays out of the set
                            // only if the download completes and passes validation.
                            SingleFileTransfersToRetry.TryRemove(destPath, out var blob);
                            // Downloads straight to the path, with no stream, so the 'downloaded'
                            // callback fires after the whole blob has been written.
                            await TransferManager.DownloadAsync(sourceBlob, destPath, null, singleFileContext);

                            // Exit retry loop, since we either got an event that the download succeeded, or we queued the file(s) up for further retries.
                            break;
                        }
                        catch (Exception e) // Exceptions in one or more file copy tasks, which will be caught by default single file transfer handling.
                        {
                            Log(e);
                            SingleFileTransfersToRetry[destPath] = sourceBlob;
                            // Retries after an exception resume from the last checkpoint of the
                            // failed context.
                            singleFileContext = CreateSingleTransferContext(FileDownloadedCallback, FileFailedDownloadCallback, singleFileContext.LastCheckpoint);
                            await WaitBeforeRetryTransferAsync();
                        }
                    }

                    if (FailedFileTransfers.TryRemove(destPath, out var failedBlob))
                    {
                        SingleFileTransfersToRetry[destPath] = failedBlob;
                    }

                    // Success is returned as soon as the retry set becomes empty, even partway
                    // through the outer loops.
                    if (SingleFileTransfersToRetry.IsEmpty)
                    {
                        // No need for further actions, so return success result. Failures is indicated by failed transfers to retry.
                        return new FileTransferResult(blobDirectoryRef.Uri.AbsolutePath, $"{GetLogPrefix()}BLOB directory '{blobDirectoryRef.Uri.AbsolutePath}' transferred. {transferStatus?.NumberOfFilesTransferred ?? 0} files transferred.", WorkStatus.CompletedSuccessfully);
                    }
                }
            }

            // Every file still pending after all rounds is reported once through FileFailed, and
            // the directory result is marked as completed with errors.
            foreach (var failedTransfer in SingleFileTransfersToRetry)
            {
                string destPath = failedTransfer.Key;
                var blob = failedTransfer.Value;
                Log($"Failed to download single file '{blob.Uri.AbsolutePath}' -> '{destPath}' after {MaxNumberOfUploadRetries} tries.");
                SingleFileTransfersToRetry.TryRemove(destPath, out _);
                var transferEventArgs = new TransferEventArgs(blob, destPath);
                InvokeThreadSafeEvent(null, transferEventArgs, FileFailed);
            }

            return new FileTransferResult(blobDirectoryRef.Uri.AbsolutePath, $"{GetLogPrefix()}BLOB directory '{blobDirectoryRef.Uri.AbsolutePath}' failed to transfer after {MaxNumberOfUploadRetries} retries.", WorkStatus.CompletedWithErrors);
        }

        /// <summary>
        /// Upload multiple files to blob storage in parallel.
        /// NOTE: 'files' is the list of files / file names to upload, 'blobNames' is the list of blob names /
        /// destination names corresponding to the files).
        /// The number of parallel task is controlled by System.Environment.ProcessorCount * NumberOfUploadTasksPerCore.
        /// NOTE: Since calls to TransferManager.UploadAsync() with only a stream (instead of a descriptive transferContext), then no transfer events will
        /// be available to indicate success, failure or skips on a per file basis (unless using TransferContext for them, but this is not what it is
        /// intended to participate in). Therefore we can't use that version of TransferManager.UploadAsync() method.
        /// </summary>
        /// <param name="blobContainer">Blob container to upload to</param>
        /// <param name="files">List of files to upload</param>
        /// <param name="blobNames">Destination blob names correponding to the files to uploade</param>
        /// <returns>List of file transfer results</returns>
        private async Task<IEnumerable<FileTransferResult>> UploadFilesInParallel(CloudBlobContainer blobContainer, IReadOnlyList<string> files, IReadOnlyList<string> blobNames)
        {
            // NOTE: The actual parallel tasks limitation is enforced by AsyncParallel.ForAsync below.
            // Therefore we set ParallelOperations to a very high number.
            TransferManager.Configurations.ParallelOperations = Environment.ProcessorCount * 8;

            // Results are stored by file index. An entry stays null when ShouldTransfer rejects
            // that file, because no result is written for it.
            var fileTransferResults = new FileTransferResult[files.Count];

            // We limit the number of parallel tasks / requests.
            await AsyncParallel.ForAsync(0, files.Count, async i =>
               {
                   var blockBlob = blobContainer.GetBlockBlobReference(blobNames[i]);

                   // A file refused by ShouldTransfer is skipped without a transfer and without a
                   // FileSkipped event.
                   if (ShouldTransfer != null && !ShouldTransfer(files[i], blockBlob))
                   {
                       return;
                   }

                   // These options are set per blob reference, since each blob returned by
                   // GetBlockBlobReference is configured separately here.
                   blockBlob.ServiceClient.DefaultRequestOptions.ServerTimeout = TimeSpan.FromHours(2);
                   blockBlob.ServiceClient.DefaultRequestOptions.MaximumExecutionTime = TimeSpan.FromHours(2);

                   // Use retry policy that can recover from transient errors
                   // This is actually done at the client level on all operations.
                   blockBlob.ServiceClient.DefaultRequestOptions.RetryPolicy = new ExponentialRetry(TimeSpan.FromSeconds(InitialRequestRetryIntervalSeconds), MaxNumberOfRequestRetries);
                   // Each index is written by exactly one task, so the array needs no locking.
                   fileTransferResults[i] = await UploadFileAsync(files[i], blockBlob);
               }, Environment.ProcessorCount * NumberOfUploadTasksPerCore);
            return fileTransferResults;
        }

        /// <summary>
        /// Start single file upload and retry it, first as a whole and then
        /// as a single file retry, if the upload fails or doesn't pass validation.
        /// </summary>
        /// <param name="filePath">Path to the file</param>
        /// <param name="blob">Blob to upload</param>
        private async Task<FileTransferResult> UploadFileAsync(string filePath, CloudBlockBlob blob)
        {
            // Upload callbacks record failures keyed by the local file path, which is the key
            // looked up below.
            var singleFileContext = CreateSingleTransferContext(FileUploadedCallback, FileFailedUploadCallback, checkpoint: null);

            // Reads the size before any attempt, so a file that is missing or unreadable throws
            // here, outside the retry loop.
            long fileSize = new FileInfo(filePath).Length;
            Log($"Uploading '{filePath}' ({fileSize:#,###} bytes) -> '{blob.Uri.AbsolutePath}'");

            for (int i = 1; i <= MaxNumberOfUploadRetries; i++)
            {
                try
                {
                    if (i > 1)
                    {
                        Log($"Upload (re-)try #{i} of {MaxNumberOfUploadRetries} for file '{filePath}'.");
                    }

                    // Uploading from a path, not a stream, makes the 'uploaded' callback fire only
                    // once the whole file is in the blob.
                    await TransferManager.UploadAsync(filePath, blob, null, singleFileContext);

                    break; // If we got through without exceptions, end the loop.
                }
                catch (Exception e) // Exceptions in one or more file copy tasks, which will be caught by default single file transfer handling.
                {
                    Log(e);
                    // The next attempt resumes from the checkpoint of the context that just
                    // failed.
                    singleFileContext = CreateSingleTransferContext(FileUploadedCallback, FileFailedUploadCallback, singleFileContext.LastCheckpoint);
                    await WaitBeforeRetryTransferAsync();
                }
            }

            // If the progress callback indicates a failure, it means we need to repeat the upload (attempt).
            if (FailedFileTransfers.TryRemove(filePath, out blob))
            {
                Log($"Failed to upload '{filePath}' on first attempt, will retry...");
                SingleFileTransfersToRetry[filePath] = blob;
            }

            // Re-upload each file that failed, until max. retries is exceeded.
            if (!SingleFileTransfersToRetry.ContainsKey(filePath))
            {
                return new FileTransferResult(filePath, $"{GetLogPrefix()}File '{filePath}' transferred.", WorkStatus.CompletedSuccessfully);
            }

            for (int i = 1; i <= MaxNumberOfUploadRetries; i++)
            {
                // The file is taken out of the set before each round. The callbacks put it back if
                // the round fails or does not validate.
                if (SingleFileTransfersToRetry.TryRemove(filePath, out blob))
                {
                    // Each retry round starts from a new context with no checkpoint, so the file
                    // is uploaded again in full.
                    singleFileContext = CreateSingleTransferContext(FileUploadedCallback, FileFailedUploadCallback, checkpoint: null);
                    Log($"Upload retry #{i} of {MaxNumberOfUploadRetries} for single file '{filePath}'");

                    // Try duplicate single upload a few times, where whenever we succeed, we should exit the retry loop.
                    for (int j = 1; j <= MaxNumberOfUploadRetries; j++)
                    {
                        try
                        {
                            if (j > 1)
                            {
                                Log($"Upload retry #{i}-{j} of {MaxNumberOfUploadRetries} for single file '{filePath}', due to exception during the upload retry.");
                            }

                            await TransferManager.UploadAsync(filePath, blob, null, singleFileContext);

                            // Exit retry loop, since we either got an event that the upload succeeded, or we queued the file(s) up for further retries.
                            break; // Break for j = 1; j <= MaxNumberOfUploadRetries; loop.
                        }
                        catch (Exception e) // Exceptions in one or more file copy tasks, which will be caught by default single file transfer handling.
                        {
                            Log(e);
                            singleFileContext = CreateSingleTransferContext(FileUploadedCallback, FileFailedUploadCallback, singleFileContext.LastCheckpoint);
                            await WaitBeforeRetryTransferAsync();
                        }
                    }

                    if (FailedFileTransfers.TryRemove(filePath, out var failedBlob))
                    {
                        SingleFileTransfersToRetry[filePath] = failedBlob;
                    }

                    if (!SingleFileTransfersToRetry.ContainsKey(filePath))
                    {
                        return new FileTransferResult(filePath, $"{GetLogPrefix()}File '{filePath}' transferred.", WorkStatus.CompletedSuccessfully);
                    }
                }
            }

            // The file is reported as failed only if it is still pending after all rounds.
            if (SingleFileTransfersToRetry.TryRemove(filePath, out blob))
            {
                Log($"Failed to upload single file '{filePath}' -> '{blob.Uri.AbsolutePath}' after {MaxNumberOfUploadRetries} tries.");
                var transferEventArgs = new TransferEventArgs(blob, filePath);
                InvokeThreadSafeEvent(null, transferEventArgs, FileFailed);
            }

            return new FileTransferResult(filePath, $"{GetLogPrefix()}File '{filePath}' failed to transfer after {MaxNumberOfUploadRetries} retries.", WorkStatus.CompletedWithErrors);
        }

        /// <summary>
        /// 'Uploaded' event callback - called when an upload has been successfully completed.
        /// Depending on how TransferManager.UploadAsync is called, this callback may be called before the
        /// entire file has been transferred!!! If calling TransferManager.UploadAsync with only a descriptor (BlockBlob)
        /// and a file name, then the callback should be called after the file has completed transferring.
        /// Otherwise if using a file stream as input, then the 'Uploaded' callback will be called before
        /// the entire file has transferred.
        /// </summary>
        /// <param name="sender">Callback invoker</param>
        /// <param name="e">Callback arguments</param>
        private void FileUploadedCallback(object sender, TransferEventArgs e)
        {
            string logString = GetFileTransferFromToLogMessagePart(e);
            // Only a path-to-blob pair counts as an upload. Anything else is just logged.
            if (e.Destination is CloudBlockBlob destBlob && e.Source is string sourcePath)
            {
                if (!IsUploadedFileValid(destBlob, sourcePath))
                {
                    Log($"Upload succeeded, but didn't pass file validation, so will be retried. {logString}.");
                    // A failed validation does not raise FileTransferred. The file is queued,
                    // keyed by source path, for the single-file retry loop.
                    SingleFileTransfersToRetry[sourcePath] = destBlob;
                }
                else
                {
                    Log($"Upload succeeded. {logString}.");
                    InvokeThreadSafeEvent(sender, e, FileTransferred);
                }
            }
            else
            {
                Log($"ERROR: 'Uploaded' callback called with non-upload transfer context. {logString}.");
            }
        }

        /// <summary>
        /// Check if an uploaded file is valid for real.
        /// </summary>
        /// <param name="destBlob">Destination blob reference</param>
        /// <param name="sourcePath">Source path of the uploaded file</param>
        /// <returns>True if file is valid, and false if not</returns>
        private bool IsUploadedFileValid(CloudBlockBlob destBlob, string sourcePath)
        {
            // Without a validator, no upload is ever treated as valid.
            return fileTransferValidator != null && fileTransferValidator.IsValidUpload(destBlob, sourcePath);
        }

        /// <summary>
        /// 'Downloaded' event callback - called when an download has been successfully completed.
        /// Depending on how TransferManager.DownloadAsync is called, this callback may be called before the
        /// entire blob has been transferred!!! If calling TransferManager.DownloadAsync with only a source descriptor (CloudBlockBlob)
        /// and a destination path, then the callback should be called after the file has completed transferring.
        /// Otherwise if using e.g. a stream as input, then the 'Downloaded' callback will be called before
        /// the entire blob has transferred.
        /// </summary>
        /// <param name="sender">Callback invoker</param>
        /// <param name="e">Callback arguments</param>
        private void FileDownloadedCallback(object sender, TransferEventArgs e)
        {
            string logString = GetFileTransferFromToLogMessagePart(e);
            if (e.Destination is string destPath && e.Source is CloudBlockBlob sourceBlob)
            {
                // Validation decides the outcome here as well, because the library's MD5 check is
                // disabled for directory downloads.
                if (!IsDownloadedFileValid(destPath, sourceBlob))
                {
                    Log($"Download succeeded, but didn't pass file validation, so will be retried. {logString}.");
                    SingleFileTransfersToRetry[destPath] = sourceBlob;
                }
                else
                {
                    Log($"Download succeeded. {logString}.");
                    InvokeThreadSafeEvent(sender, e, FileTransferred);
                }
            }
            else
            {
                Log($"ERROR: 'Downloaded' callback called with non-download transfer context. {logString}.");
            }
        }

        /// <summary>
        /// Check if an downloaded file is valid for real.
        /// </summary>
        /// <param name="destPath">Destination path of the downloaded file</param>
        /// <param name="sourceBlob">Source blob that has been downloaded/param>
        /// <returns>True if file is valid, and false if not</returns>
        private bool IsDownloadedFileValid(string destPath, CloudBlockBlob sourceBlob)
        {
            // Without a validator, no download is ever treated as valid.
            return fileTransferValidator != null && fileTransferValidator.IsValidDownload(destPath, sourceBlob);
        }

        /// <summary>
        /// 'Upload failed' event callback - called when an upload fails.
        /// </summary>
        /// <param name="sender">Callback invoker</param>
        /// <param name="e">Callback arguments</param>
        private void FileFailedUploadCallback(object sender, TransferEventArgs e)
        {
            string logString = GetFileTransferFromToLogMessagePart(e);
            if (e.Destination is CloudBlockBlob destBlob && e.Source is string sourcePath)
            {
                Log($"File upload failed, so will be retried. {logString}. Error message:{e.Exception.Message}");
                // Only the failure is recorded here. The retry itself is driven by the loops in
                // UploadFileAsync.
                FailedFileTransfers[sourcePath] = destBlob;
            }
            else
            {
                Log($"ERROR: 'Upload failed' callback called with non-upload transfer context. {logString}.");
            }
        }

        /// <summary>
        /// 'Download failed' event callback - called when an download fails.
        /// </summary>
        /// <param name="sender">Callback invoker</param>
        /// <param name="e">Callback arguments</param>
        private void FileFailedDownloadCallback(object sender, TransferEventArgs e)
        {
            string logString = GetFileTransferFromToLogMessagePart(e);
            if (e.Destination is string destPath && e.Source is CloudBlockBlob sourceBlob)
            {
                Log($"File download failed, so will be retried. {logString}. Error message:{e.Exception.Message}");
                // The key is the local destination path, so a repeated failure of the same file
                // overwrites its entry instead of adding a second one.
                FailedFileTransfers[destPath] = sourceBlob;
            }
            else
            {
                Log($"ERROR: 'Download failed' callback called with non-download transfer context. {logString}.");
            }
        }

        /// <summary>
        /// 'Skipped' event callback - called when a file transfer is skipped
        /// </summary>
        /// <param name="sender">Callback invoker</param>
        /// <param name="e">Callback arguments</param>
        private void FileSkippedCallback(object sender, TransferEventArgs e)
        {
            Log($"Transfer skipped. {e.Source}.");
            // Skips are only logged and forwarded; they are never queued for retry.
            InvokeThreadSafeEvent(sender, e, FileSkipped);
        }

        /// <summary>
        /// Invoke event handler through a potential main thread to avoid cross-platform problems.
        /// </summary>
        /// <param name="sender">Callback invoker</param>
        /// <param name="e">Callback arguments</param>
        private void InvokeThreadSafeEvent(object sender, TransferEventArgs e, EventHandler<DataTransferEventArgs> eventHandler)
        {
            if (syncContext != null)
            {
                // Send is synchronous, so the transfer thread waits until every subscriber has
                // returned. A subscriber that blocks the captured context stalls the transfer.
                syncContext.Send(_ => eventHandler?.Invoke(sender, ToDataTransferEventArgs(e)), null);
            }
            else
            {
                eventHandler?.Invoke(sender, ToDataTransferEventArgs(e));
            }
        }

        /// <summary>
        /// Create a directory download transfer context (which is started when download is initiated), that
        /// can handle callbacks on transfers, overwrites and file transfer events.
        /// </summary>
        /// <param name="matcher">Matcher for the included/excluded files, or null if all files shall be considered</param>
        /// <param name="checkpoint">Progress checkpoint</param>
        /// <returns>Transfer context for directory download</returns>
        private DirectoryTransferContext CreateTransferContext(
            Matcher matcher,
            TransferCheckpoint checkpoint)
        {
            var context = new DirectoryTransferContext(checkpoint);
            // The progress handler is empty, so progress reports are received but discarded.
            context.ProgressHandler = new Progress<TransferStatus>(progress =>
               {
               });

            context.FileFailed += FileFailedDownloadCallback;
            context.FileSkipped += FileSkippedCallback;
            context.FileTransferred += FileDownloadedCallback;

            if (matcher != null)
            {
                // Only block blobs are filtered. Other sources always pass. The pattern is matched
                // against the blob's name, and caller-supplied ShouldTransfer must also agree.
                context.ShouldTransferCallbackAsync = async (source, destination) =>
                {
                    if (!(source is CloudBlockBlob sourceBlob))
                    {
                        return true;
                    }

                    await Task.CompletedTask;
                    return matcher.Match(sourceBlob.Name).HasMatches && (ShouldTransfer?.Invoke(source, destination) ?? true);
                };
            }
            else if (ShouldTransfer != null)
            {
                // Without patterns, a non-null ShouldTransfer alone decides for block blobs.
                context.ShouldTransferCallbackAsync = async (source, destination) =>
                {
                    if (!(source is CloudBlockBlob))
                    {
                        return true;
                    }

                    await Task.CompletedTask;
                    return ShouldTransfer(source, destination);
                };
            }

            context.ShouldOverwriteCallbackAsync = async (source, destination) =>
            {
                await Task.CompletedTask;
                // A null ShouldOverwrite means existing targets are always overwritten.
                return ShouldOverwrite == null || ShouldOverwrite(source, destination);
            };
            return context;
        }

        /// <summary>
        /// Create a transfer context (which is started when upload/download is initiated), that
        /// can handle callbacks on overwrites and file transfer events.
        /// </summary>
        /// <param name="onFileTransferred">File transferred callback</param>
        /// <param name="onFileFailed">File failed callback</param>
        /// <param name="checkpoint">Progress checkpoint</param>
        /// <returns>Transfer context for file upload/download</returns>
        private SingleTransferContext CreateSingleTransferContext(
            EventHandler<TransferEventArgs> onFileTransferred,
            EventHandler<TransferEventArgs> onFileFailed,
            TransferCheckpoint checkpoint)
        {
            var singleFileContext = new SingleTransferContext(checkpoint);
            // As for directories, progress reports are received but ignored.
            singleFileContext.ProgressHandler = new Progress<TransferStatus>(progress =>
            {
            });

            // The caller picks the upload or the download handlers, which decide whether failures
            // are keyed by source path or by destination path.
            singleFileContext.FileFailed += onFileFailed;
            singleFileContext.FileSkipped += FileSkippedCallback;
            singleFileContext.FileTransferred += onFileTransferred;
            singleFileContext.ShouldOverwriteCallbackAsync = async (source, destination) =>
            {
                await Task.CompletedTask;
                return ShouldOverwrite == null || ShouldOverwrite(source, destination);
            };
            return singleFileContext;
        }

        /// <summary>
        /// Wait before retrying a transfer.
        /// </summary>
        /// <returns>Operation awaitable</returns>
        private async Task WaitBeforeRetryTransferAsync()
        {
            // The wait is the same fixed length on every retry and does not grow. With the default
            // value of 5, each retry waits 5 seconds.
            await Task.Delay(TimeSpan.FromSeconds(InitialRequestRetryIntervalSeconds));
        }
    }
}
