// Stand-in for the OneCompute platform client (MELVENIX.One.Compute.Platform.Client): talks, in
// process, to the platform stand-in at the service address, as the signed-in user.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using MELVENIX.One.Compute.Platform.Client.Extensions;
using OBBEBEX.One.Compute.Core.FlowModel;
using OBBEBEX.One.Compute.Core.JobProperties;
using OBBEBEX.One.Compute.Core.PlatformClient;
using OBBEBEX.One.Compute.Core.Scheduling;

namespace MELVENIX.One.Compute.Platform.Client
{
    /// <summary>
    /// Client of the platform at one service address. Every call needs a signed-in user and sees only
    /// that user's jobs and files.
    /// </summary>
    public class OneComputePlatformClient : IOneComputePlatformClient, IJobScheduler
    {
        /// <summary>
        /// Job properties are answered in pages of this many jobs.
        /// </summary>
        private const int SegmentSize = 100;

        private readonly OneComputePlatform platform;
        private readonly OneComputePlatformClientAuthenticatorNativeAutoRefresh authenticator;

        public OneComputePlatformClient(string serviceBaseUrl, OneComputePlatformClientAuthenticatorNativeAutoRefresh authenticator)
        {
            platform = OneComputePlatform.At(serviceBaseUrl);
            this.authenticator = authenticator;
        }

        /// <summary>
        /// Seconds between two status polls of a job monitor.
        /// </summary>
        public int PollingIntervalSeconds { get; set; } = 2;

        private string UserId => authenticator?.UserName ?? throw new UnauthorizedAccessException("The user is not signed in.");

        private string ContainerDirectory => platform.GetContainerDirectory(UserId);

        public Task<JobInfo> GetJobStatusAsync(string jobId)
        {
            return Task.FromResult(platform.GetJob(jobId, UserId).CopyInfo());
        }

        public Task<IEnumerable<WorkItemInfo>> GetWorkItemInfoAsync(string jobId)
        {
            return Task.FromResult<IEnumerable<WorkItemInfo>>(platform.GetJob(jobId, UserId).CopyWorkItems());
        }

        public Task<JobProperties> GetJobPropertiesAsync(string jobId)
        {
            return Task.FromResult(platform.GetJob(jobId, UserId).Properties);
        }

        public Task<IEnumerable<WorkItemProperties>> GetWorkItemPropertiesAsync(string jobId)
        {
            return Task.FromResult<IEnumerable<WorkItemProperties>>(platform.GetJob(jobId, UserId).WorkItemProperties.ToList());
        }

        public Task<IEnumerable<JobInfo>> GetJobsAsync()
        {
            return Task.FromResult<IEnumerable<JobInfo>>(platform.GetJobs(UserId).Select(j => j.CopyInfo()).ToList());
        }

        /// <summary>
        /// The token is the number of jobs already answered, oldest first.
        /// </summary>
        public Task<JobPropertiesSegment> GetJobPropertiesInSegmentsAsync(string continuationToken)
        {
            var all = platform.GetJobs(UserId).OrderBy(j => j.Info.StartTime).ToList();
            var start = string.IsNullOrEmpty(continuationToken) ? 0 : int.Parse(continuationToken);
            var next = start + SegmentSize;
            return Task.FromResult(new JobPropertiesSegment
            {
                JobProperties = all.Skip(start).Take(SegmentSize).Select(j => j.Properties).ToArray(),
                ContinuationToken = next < all.Count ? next.ToString() : string.Empty
            });
        }

        public async Task<IJobMonitor> SubmitJobAsync(Job job)
        {
            var userId = UserId;
            if (string.IsNullOrEmpty(job.ServiceName))
            {
                throw new WebException("The job names no service.");
            }

            platform.Submit(job, userId);
            return await BeginMonitorJobAsync(job.JobId);
        }

        public Task<IJobMonitor> BeginMonitorJobAsync(string jobId)
        {
            var monitor = new JobMonitor(PollingIntervalSeconds, this);
            monitor.BeginMonitorJob(jobId, CancellationToken.None);
            return Task.FromResult<IJobMonitor>(monitor);
        }

        public Task CancelJobAsync(string jobId)
        {
            platform.Cancel(jobId, UserId);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Names of the files in a directory of the user's container, relative to it, with '/'
        /// between folders.
        /// </summary>
        public Task<IEnumerable<string>> GetFilesAsync(string directory)
        {
            var path = Path.Combine(ContainerDirectory, directory);
            IEnumerable<string> files = Directory.Exists(path)
                ? Directory.GetFiles(path, "*", SearchOption.AllDirectories).Select(f => Path.GetRelativePath(path, f).Replace('\\', '/')).ToList()
                : new List<string>();
            return Task.FromResult(files);
        }

        public async Task UploadFileAsync(string localFilePath, string containerFilePath)
        {
            var target = Path.Combine(ContainerDirectory, containerFilePath);
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            await using var source = File.OpenRead(localFilePath);
            await using var destination = File.Create(target);
            await source.CopyToAsync(destination);
        }

        public async Task DownloadFileAsync(string containerFilePath, string localFilePath)
        {
            var source = Path.Combine(ContainerDirectory, containerFilePath);
            if (!File.Exists(source))
            {
                throw new FileNotFoundException($"No file '{containerFilePath}' in the container.", containerFilePath);
            }

            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(localFilePath)));
            await using var input = File.OpenRead(source);
            await using var output = File.Create(localFilePath);
            await input.CopyToAsync(output);
        }

        public Task DeleteDirectoryAsync(string directory)
        {
            var path = Path.Combine(ContainerDirectory, directory);
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }

            return Task.CompletedTask;
        }
    }
}
