using System;
using System.Threading.Tasks;
using GALDALOR.Sesam.ExecutionModel;

namespace MELVENIX.Sesam.Wind.StructureCompute
{
    /// <summary>
    /// What a download task fetches: the files of one work item of a finished cloud job, from its
    /// directory in the user's container to the load case directory.
    /// </summary>
    public class DownloadSpecification : SesamWindExecutableContext
    {
        private readonly WindComputeClient client;

        public DownloadSpecification(string name, WindComputeClient client, string jobId, string workItemId, string relativeBlobDirectoryPath,
            string localDestinationDirectory, Func<string, bool> fileShallBeDownloaded)
        {
            Name = name;
            this.client = client;
            JobId = jobId;
            WorkItemId = workItemId;
            RelativeBlobDirectoryPath = relativeBlobDirectoryPath;
            LocalDestinationDirectory = localDestinationDirectory;
            FileShallBeDownloaded = fileShallBeDownloaded;
            WorkingDirectory = localDestinationDirectory;
        }

        public string Name { get; }

        public string JobId { get; }

        public string WorkItemId { get; }

        public string RelativeBlobDirectoryPath { get; }

        public string LocalDestinationDirectory { get; }

        public Func<string, bool> FileShallBeDownloaded { get; }

        /// <summary>
        /// Downloads the files and returns how many were downloaded.
        /// </summary>
        public Task<int> DownloadAsync()
        {
            return client.DownloadFilesAsync(RelativeBlobDirectoryPath, LocalDestinationDirectory, FileShallBeDownloaded);
        }
    }
}
