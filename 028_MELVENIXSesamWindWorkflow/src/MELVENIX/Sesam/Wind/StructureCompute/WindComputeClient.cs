using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.Serialization;
using GALDALOR.Sesam.Wind.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;
using MELVENIX.One.Compute.Platform.Client;
using MELVENIX.One.Compute.Platform.Client.Extensions;
using MELVENIX.Sesam.Wind.Cloud.Shared;
using MELVENIX.Sesam.Wind.Cloud.Shared.CloudEnvironmentSettings;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Logger;
using OBBEBEX.One.Compute.Core.DataTransfer;
using OBBEBEX.One.Compute.Core.Extensions;
using OBBEBEX.One.Compute.Core.FlowModel;
using OBBEBEX.One.Compute.Core.FlowModel.DataTransfer;
using OBBEBEX.One.Compute.Core.JobProperties;
using OBBEBEX.One.Compute.Core.PlatformClient;
using OBBEBEX.One.Compute.Core.Scheduling;
using OBBEBEX.One.TaskExecution;

namespace MELVENIX.Sesam.Wind.StructureCompute
{
    /// <summary>
    /// Runs wind load cases in the OneCompute cloud: signs in, uploads the input files, submits one
    /// work unit per load case, follows the job and puts its status on the analysis jobs, and
    /// downloads the files of each finished load case into its directory.
    /// </summary>
    public class WindComputeClient
    {
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        /// <summary>
        /// The input files uploaded since the last submission, by file name; the next job reads them
        /// from this directory of the user's container.
        /// </summary>
        private const string UploadDirectoryPrefix = "Uploads/";

        private readonly ICloudComputeEnvironmentSettings environment;
        private OneComputePlatformClientAuthenticatorNativeAutoRefresh authenticator;
        private OneComputePlatformClient platformClient;
        private string uploadDirectory;
        private Dictionary<string, List<string>> downloadFilters = new Dictionary<string, List<string>>();
        private Dictionary<string, List<string>> downloadExclusionFilters = new Dictionary<string, List<string>>();
        private string folderPatternSpecification;

        public WindComputeClient(ICloudComputeEnvironmentSettings environment)
        {
            this.environment = environment;
        }

        public event EventHandler<LogStatusUpdateEventArgs> LogStatusUpdated;

        public event EventHandler<AuthenticationStateChangedEventArgs> AuthenticationStateChanged;

        /// <summary>
        /// Set only in the command-line mode; a null member takes the environment's value.
        /// </summary>
        public (string AuthServerBaseUrl, string AuthClientId, string AuthClientSecret, string AuthScope, string ServiceBaseUrl, string AzurePoolName) ClientCredentials { get; set; }

        /// <summary>
        /// A downloaded file does not replace a local file of the same name.
        /// </summary>
        public bool KeepLocalFiles { get; set; }

        public bool DeveloperModeEnabled { get; set; }

        /// <summary>
        /// Null until signed in, and again after signing out.
        /// </summary>
        public IOneComputePlatformClient OneComputeClient => platformClient;

        public async Task AuthenticateForCloudComputeAsync()
        {
            if (platformClient != null)
            {
                return;
            }

            authenticator = new OneComputePlatformClientAuthenticatorNativeAutoRefresh(
                ClientCredentials.AuthServerBaseUrl ?? environment.AuthenticationAuthority,
                ClientCredentials.AuthScope ?? environment.ApiScope,
                ClientCredentials.AuthClientId ?? environment.AuthenticationClientId);
            var userName = await authenticator.AuthenticateAsync();
            platformClient = new OneComputePlatformClient(ClientCredentials.ServiceBaseUrl ?? environment.ServiceBaseUrl, authenticator);
            AuthenticationStateChanged?.Invoke(this, new AuthenticationStateChangedEventArgs(userName));
            UpdateStatus($"Signed in to {environment.EnvironmentName} as {userName}.");
        }

        public void LogOut()
        {
            authenticator?.LogOut();
            authenticator = null;
            platformClient = null;
            AuthenticationStateChanged?.Invoke(this, new AuthenticationStateChangedEventArgs(null));
        }

        /// <summary>
        /// Tells which environment, service and pool the coming jobs run in.
        /// </summary>
        public void InitializeCloudVersionChecking()
        {
            var pool = ClientCredentials.AzurePoolName ?? "default pool";
            UpdateStatus($"Cloud jobs run in {environment.EnvironmentName}, service {environment.ServiceName}, {pool}, client version {typeof(WindComputeClient).Assembly.GetName().Version}.");
        }

        /// <summary>
        /// Sets which files a download fetches: the groups of file patterns, the patterns excluded
        /// from each group, and the prefix that marks a pattern naming a folder.
        /// </summary>
        public void SetDownloadFilters(Dictionary<string, List<string>> filters, Dictionary<string, List<string>> exclusionFilters, string folderPatternSpecification = "Folder:")
        {
            downloadFilters = filters ?? new Dictionary<string, List<string>>();
            downloadExclusionFilters = exclusionFilters ?? new Dictionary<string, List<string>>();
            this.folderPatternSpecification = folderPatternSpecification;
        }

        /// <summary>
        /// True when a pattern of a group matches the file, or a folder pattern names a folder the
        /// file lies in, and no excluded pattern of that group matches the file.
        /// </summary>
        public bool FileShallBeDownloaded(string relativeFilePath)
        {
            var path = relativeFilePath.Replace('\\', '/');
            var fileName = Path.GetFileName(path);
            foreach (var group in downloadFilters)
            {
                var included = group.Value.Any(pattern =>
                    !string.IsNullOrEmpty(folderPatternSpecification) && pattern.StartsWith(folderPatternSpecification)
                        ? path.StartsWith(pattern.Substring(folderPatternSpecification.Length).Trim().Replace('\\', '/').TrimEnd('/') + "/", StringComparison.OrdinalIgnoreCase)
                        : ExecutionFileHelper.ConvertFilePatternToRegex(pattern).IsMatch(fileName));
                if (!included)
                {
                    continue;
                }

                if (downloadExclusionFilters.TryGetValue(group.Key, out var excluded) &&
                    excluded.Any(pattern => ExecutionFileHelper.ConvertFilePatternToRegex(pattern).IsMatch(fileName)))
                {
                    continue;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// The directory of the user's container where a work item's results lie.
        /// </summary>
        public static string GetRelativeBlobDirectoryPathWithinUserContainer(string jobId, string workItemId)
        {
            return jobId + "/" + workItemId;
        }

        /// <summary>
        /// Uploads the files into the directory the next job reads its input from. Each file is
        /// reported as uploaded or failed; a failure does not stop the others.
        /// </summary>
        public async Task UploadInputFilesToUserBlobAsync(List<FileInformation> files, EventHandler<DataTransferEventArgs> fileUploaded, EventHandler<DataTransferEventArgs> fileFailed)
        {
            var client = GetSignedInClient();
            uploadDirectory ??= UploadDirectoryPrefix + Guid.NewGuid().ToString("N");
            await Task.WhenAll(files.Select(async file =>
            {
                var start = DateTime.Now;
                var destination = uploadDirectory + "/" + file.FileName;
                try
                {
                    await client.UploadFileAsync(file.FilePath, destination);
                    fileUploaded?.Invoke(this, new DataTransferEventArgs(file.FilePath, destination, start, DateTime.Now));
                }
                catch (Exception e)
                {
                    Log.Error($"Upload of {file.FilePath} failed: ", e);
                    fileFailed?.Invoke(this, new DataTransferEventArgs(file.FilePath, destination, start, DateTime.Now, e));
                }
            }));
        }

        /// <summary>
        /// Submits one work unit per load case and follows the job. With the job of an earlier
        /// workspace, each work unit also gets that job's results of its load case; load cases
        /// without such results are not submitted and are added to the excluded list.
        /// </summary>
        /// <returns>The id of the job.</returns>
        public async Task<string> SubmitJobAsync(bool floatingWorkflow, string workspaceNameTimestamped, string workspaceId, string jobDescription, JobInfo existingJob,
            List<FileInformation> requiredFiles, List<SesamWindLoadcase> loadCases, IEnumerable<WindAnalysisJob> analysisJobs, List<SesamWindLoadcase> excludedLoadCases)
        {
            var client = GetSignedInClient();
            var inputDirectory = uploadDirectory ?? UploadDirectoryPrefix + Guid.NewGuid().ToString("N");
            uploadDirectory = null;

            Dictionary<string, WorkItemProperties> existingResults = null;
            if (existingJob != null)
            {
                existingResults = (await client.GetWorkItemPropertiesAsync(existingJob.JobId)).Where(w => w.Tag != null).ToDictionary(w => w.Tag);
            }

            var job = new Job
            {
                Name = workspaceNameTimestamped,
                // The workspace name without the "_yyyyMMdd_HHmmss" time stamp.
                ClientReference = Regex.Replace(workspaceNameTimestamped, @"_\d{8}_\d{6}$", string.Empty),
                ServiceName = environment.ServiceName,
                PoolId = ClientCredentials.AzurePoolName
            };
            job[CommonConstants.TimeStampedWorkspaceName] = workspaceNameTimestamped;
            job[CommonConstants.JobDescription] = jobDescription;
            job["WorkspaceId"] = workspaceId;
            job["FloatingWorkflow"] = floatingWorkflow.ToString();
            job["InputFiles"] = string.Join(";", requiredFiles.Select(f => f.FileName));

            var workUnits = new List<WorkUnit>();
            foreach (var loadCase in loadCases)
            {
                var tag = FileUtils.GenerateDirectoryNameForWaveWindCombination(loadCase.Combination);
                var inputs = new List<FileTransferSpecification>
                {
                    new FileTransferSpecification { SourceSpecification = new BlobDirectorySpecification { Directory = inputDirectory } }
                };
                if (existingResults != null)
                {
                    if (!existingResults.TryGetValue(tag, out var existing))
                    {
                        excludedLoadCases.Add(loadCase);
                        continue;
                    }

                    inputs.Add(new FileTransferSpecification
                    {
                        SourceSpecification = new BlobDirectorySpecification { Directory = GetRelativeBlobDirectoryPathWithinUserContainer(existingJob.JobId, existing.Id) },
                        DestinationSpecification = new FileSystemDirectorySpecification { Directory = tag }
                    });
                }

                // The work unit names the worker that runs it and the task definition of its load
                // case; the load case runs in its folder of the working folder, as in its folder of
                // the workspace locally, and its results are that folder.
                var workUnit = new WorkUnit(SerializeLoadCase(loadCase))
                {
                    Tag = tag, ServiceName = environment.ServiceName,
                    WorkerContractName = typeof(SesamWindWorker).FullName, WorkerAssemblyFileName = Path.GetFileName(typeof(SesamWindWorker).Assembly.Location)
                };
                workUnit[SesamWindWorker.TaskDefinitionProperty] = analysisJobs.FirstOrDefault(j => j.Loadcase == loadCase)?.TaskDefinition.Name;
                workUnit.InputFileSpecifications = inputs.ToArray();
                workUnit.OutputFileSpecifications = new[]
                {
                    new FileTransferSpecification
                    {
                        SourceSpecification = new FileSystemDirectorySpecification { Directory = tag },
                        DestinationSpecification = new BlobDirectorySpecification { Directory = GetRelativeBlobDirectoryPathWithinUserContainer(job.JobId, workUnit.Id) }
                    }
                };
                workUnits.Add(workUnit);
            }

            if (!workUnits.Any())
            {
                throw new InvalidOperationException("None of the load cases can be run in the cloud.");
            }

            job.Work = new ParallelWork(workUnits);
            var submitted = loadCases.Except(excludedLoadCases).ToList();
            var monitor = await client.SubmitJobAsync(job);
            UpdateStatus($"Job {job.JobId} submitted with {workUnits.Count} load cases.");
            Follow(job.JobId, monitor, workUnits.ToDictionary(w => w.Id, w => w.Tag), submitted, analysisJobs);
            return job.JobId;
        }

        /// <summary>
        /// Follows a job that runs already, as if it had just been submitted.
        /// </summary>
        public async Task ConnectJobAsync(string jobId, List<SesamWindLoadcase> loadCases, IEnumerable<WindAnalysisJob> analysisJobs)
        {
            var client = GetSignedInClient();
            var tags = (await client.GetWorkItemPropertiesAsync(jobId)).Where(w => w.Tag != null).ToDictionary(w => w.Id, w => w.Tag);
            var monitor = await client.BeginMonitorJobAsync(jobId);
            Follow(jobId, monitor, tags, loadCases, analysisJobs);
        }

        public async Task CancelJobAsync(string jobId)
        {
            await GetSignedInClient().CancelJobAsync(jobId);
            UpdateStatus($"Job {jobId} cancelled.");
        }

        public Task<IEnumerable<WorkItemProperties>> GetWorkItemPropertiesAsync(string jobId)
        {
            return GetSignedInClient().GetWorkItemPropertiesAsync(jobId);
        }

        /// <summary>
        /// Downloads the files of a directory of the user's container that the filter lets through
        /// into the local directory, keeping their sub folders, and returns how many were downloaded.
        /// </summary>
        public async Task<int> DownloadFilesAsync(string relativeBlobDirectoryPath, string localDirectory, Func<string, bool> fileShallBeDownloaded)
        {
            var client = GetSignedInClient();
            var count = 0;
            foreach (var file in await client.GetFilesAsync(relativeBlobDirectoryPath))
            {
                if (fileShallBeDownloaded != null && !fileShallBeDownloaded(file))
                {
                    continue;
                }

                var localFile = Path.Combine(localDirectory, file);
                if (KeepLocalFiles && File.Exists(localFile))
                {
                    continue;
                }

                await client.DownloadFileAsync(relativeBlobDirectoryPath + "/" + file, localFile);
                count++;
            }

            return count;
        }

        /// <summary>
        /// Deletes, from the user's container, the files of every ended job of the user, and lists
        /// the deleted jobs in "DeletedCloudJobs.log" in the log directory.
        /// </summary>
        public async Task DeleteRegressionTestDataAsync(string logOverrideDirectory)
        {
            var client = GetSignedInClient();
            var deleted = new List<string>();
            foreach (var job in (await client.GetJobsAsync()).Where(j => j.Status.IsTerminal()))
            {
                await client.DeleteDirectoryAsync(job.JobId);
                deleted.Add($"{job.JobId} {job.JobName} {job.Status}");
            }

            Directory.CreateDirectory(logOverrideDirectory);
            File.AppendAllLines(Path.Combine(logOverrideDirectory, "DeletedCloudJobs.log"), deleted);
            UpdateStatus($"Deleted the cloud data of {deleted.Count} jobs.");
        }

        private OneComputePlatformClient GetSignedInClient()
        {
            return platformClient ?? throw new UnauthorizedAccessException("Not signed in to the cloud.");
        }

        private static string SerializeLoadCase(SesamWindLoadcase loadCase)
        {
            using var writer = new StringWriter();
            new XmlSerializer(typeof(SesamWindLoadcase)).Serialize(writer, loadCase);
            return writer.ToString();
        }

        /// <summary>
        /// Puts the work items' progress and status on the analysis jobs of their load cases, and
        /// downloads the files of each load case whose work item has completed.
        /// </summary>
        private void Follow(string jobId, IJobMonitor monitor, Dictionary<string, string> tagsByWorkItemId, List<SesamWindLoadcase> loadCases, IEnumerable<WindAnalysisJob> analysisJobs)
        {
            var loadCasesByTag = new Dictionary<string, SesamWindLoadcase>();
            foreach (var loadCase in loadCases)
            {
                loadCasesByTag[FileUtils.GenerateDirectoryNameForWaveWindCombination(loadCase.Combination)] = loadCase;
            }

            var jobsByTag = analysisJobs.Where(j => j.Combination != null).GroupBy(j => FileUtils.GenerateDirectoryNameForWaveWindCombination(j.Combination)).ToDictionary(g => g.Key, g => g.ToList());
            var ended = new ConcurrentDictionary<string, bool>();

            List<WindAnalysisJob> JobsOf(string workItemId) =>
                tagsByWorkItemId.TryGetValue(workItemId, out var tag) && jobsByTag.TryGetValue(tag, out var jobs) ? jobs : new List<WindAnalysisJob>();

            monitor.WorkItemProgressChanged += (sender, e) =>
            {
                foreach (var analysisJob in JobsOf(e.WorkItemId))
                {
                    analysisJob.JobState = TaskExecutionJobState.Executing;
                    analysisJob.Progress = Math.Min(99, e.Progress * 100);
                    if (!string.IsNullOrEmpty(e.Message))
                    {
                        analysisJob.StatusMessage = e.Message;
                    }
                }
            };

            monitor.WorkItemStatusChanged += async (sender, e) =>
            {
                // The monitor reports an ended work item on every poll; it is handled once.
                if (!ended.TryAdd(e.WorkItemId, true))
                {
                    return;
                }

                var jobs = JobsOf(e.WorkItemId);
                try
                {
                    if (e.WorkStatus == WorkStatus.Completed && tagsByWorkItemId.TryGetValue(e.WorkItemId, out var tag) && loadCasesByTag.TryGetValue(tag, out var loadCase))
                    {
                        jobs.ForEach(j => j.StatusMessage = "Downloading");
                        var localDirectory = Path.Combine(loadCase.ProjectDirectory, tag);
                        var count = await DownloadFilesAsync(GetRelativeBlobDirectoryPathWithinUserContainer(jobId, e.WorkItemId), localDirectory, FileShallBeDownloaded);
                        UpdateStatus($"Downloaded {count} files of {loadCase.Combination.Name}.");
                    }

                    foreach (var analysisJob in jobs)
                    {
                        analysisJob.StatusMessage = e.Message ?? e.WorkStatus.ToString();
                        analysisJob.Progress = 100;
                        analysisJob.JobState = ToJobState(e.WorkStatus);
                    }
                }
                catch (Exception exception)
                {
                    Log.Error($"Download of work item {e.WorkItemId} failed: ", exception);
                    foreach (var analysisJob in jobs)
                    {
                        analysisJob.StatusMessage = "Download failed: " + exception.Message;
                        analysisJob.JobState = TaskExecutionJobState.Faulted;
                    }
                }
            };

            monitor.JobStatusChanged += (sender, e) => UpdateStatus($"Cloud job {e.JobId}: {e.WorkStatus}. {e.Message}".Trim());
        }

        private static TaskExecutionJobState ToJobState(WorkStatus status)
        {
            switch (status)
            {
                case WorkStatus.Completed:
                    return TaskExecutionJobState.Completed;
                case WorkStatus.Aborted:
                    return TaskExecutionJobState.Aborted;
                default:
                    return TaskExecutionJobState.Faulted;
            }
        }

        private void UpdateStatus(string status)
        {
            if (Log.IsInfoEnabled)
            {
                Log.Info(status);
            }

            LogStatusUpdated?.Invoke(this, new LogStatusUpdateEventArgs(status));
        }
    }
}
