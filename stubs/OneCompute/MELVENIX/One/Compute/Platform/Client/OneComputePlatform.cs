// Stand-in for the OneCompute platform service: in process, one platform per service address. It
// keeps the jobs it is sent with their work items, status and files, and runs each work unit on the
// worker deployed for the job's service, or else on the worker the work unit names. The users'
// files lie in a folder on this machine.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OBBEBEX.One.Compute.Core.Extensions;
using OBBEBEX.One.Compute.Core.FlowModel;
using OBBEBEX.One.Compute.Core.FlowModel.DataTransfer;
using OBBEBEX.One.Compute.Core.JobProperties;
using OBBEBEX.One.Compute.Core.Scheduling;
using OBBEBEX.One.Compute.Core.Worker;

namespace MELVENIX.One.Compute.Platform.Client
{
    /// <summary>
    /// The platform behind one service address.
    /// </summary>
    public class OneComputePlatform
    {
        private static readonly ConcurrentDictionary<string, OneComputePlatform> platforms = new ConcurrentDictionary<string, OneComputePlatform>(StringComparer.OrdinalIgnoreCase);

        private readonly ConcurrentDictionary<string, JobRecord> jobs = new ConcurrentDictionary<string, JobRecord>();
        private readonly ConcurrentDictionary<string, IWorker> workers = new ConcurrentDictionary<string, IWorker>(StringComparer.OrdinalIgnoreCase);

        private OneComputePlatform(string serviceBaseUrl)
        {
            // Each address gets its own storage folder, so two platforms never share files.
            var folderName = string.Concat(serviceBaseUrl.Select(c => char.IsLetterOrDigit(c) ? c : '_'));
            StorageDirectory = Path.Combine(Path.GetTempPath(), "OneComputeStandIn", folderName);
        }

        /// <summary>
        /// The folder that holds the users' containers, one sub folder per user.
        /// </summary>
        public string StorageDirectory { get; }

        /// <summary>
        /// The platform at the address; the first call for an address starts it.
        /// </summary>
        public static OneComputePlatform At(string serviceBaseUrl)
        {
            return platforms.GetOrAdd(serviceBaseUrl.TrimEnd('/'), url => new OneComputePlatform(url));
        }

        /// <summary>
        /// Deploys the worker that runs the work units of the jobs sent to the service.
        /// </summary>
        public void DeployWorker(string serviceName, IWorker worker)
        {
            workers[serviceName] = worker;
        }

        internal string GetContainerDirectory(string userId)
        {
            return Path.Combine(StorageDirectory, string.Concat(userId.Select(c => Path.GetInvalidFileNameChars().Contains(c) || c == '@' ? '_' : c)));
        }

        internal JobInfo Submit(Job job, string userId)
        {
            job.UserId = userId;
            job.Initialize();
            var record = new JobRecord(job);
            if (!jobs.TryAdd(job.JobId, record))
            {
                throw new InvalidOperationException($"A job with id {job.JobId} exists already.");
            }

            // The job runs on after the answer, as on the platform.
            Task.Run(() => RunAsync(record));
            return record.CopyInfo();
        }

        internal void Cancel(string jobId, string userId)
        {
            var record = GetJob(jobId, userId);
            record.Cancellation.Cancel();
            lock (record)
            {
                if (record.Info.Status.IsTerminal())
                {
                    return;
                }

                foreach (var workItem in record.WorkItems.Values.Where(w => !w.Status.IsTerminal()))
                {
                    workItem.Status = WorkStatus.Aborted;
                    workItem.Message = "Cancelled by the user.";
                }

                record.Info.Status = WorkStatus.Aborted;
                record.Info.Message = "Cancelled by the user.";
                record.Info.CompletionTime = DateTime.UtcNow;
            }
        }

        internal JobRecord GetJob(string jobId, string userId)
        {
            if (!jobs.TryGetValue(jobId, out var record) || record.Info.UserId != userId)
            {
                throw new KeyNotFoundException($"No job with id {jobId}.");
            }

            return record;
        }

        internal IEnumerable<JobRecord> GetJobs(string userId)
        {
            return jobs.Values.Where(j => j.Info.UserId == userId).ToList();
        }

        private async Task RunAsync(JobRecord record)
        {
            var job = record.Job;
            var container = GetContainerDirectory(job.UserId);
            SetJobStatus(record, WorkStatus.Pending);
            SetJobStatus(record, WorkStatus.Executing);

            // In this stub, work units run one at a time, in the order FindItems returned them.
            // Each one is awaited before the next starts, whereas the OneCompute platform
            // schedules a job's work units on its compute nodes.
            foreach (var workUnit in record.WorkUnits)
            {
                if (record.Cancellation.IsCancellationRequested)
                {
                    return;
                }

                var workItem = record.WorkItems[workUnit.Id];
                lock (record)
                {
                    workItem.Status = WorkStatus.Executing;
                }

                try
                {
                    var worker = GetWorker(workUnit.ServiceName ?? job.ServiceName, workUnit);
                    var workingDirectory = Path.Combine(StorageDirectory, "_work", job.JobId, workUnit.Id);
                    Directory.CreateDirectory(workingDirectory);
                    CopyFiles(workUnit.InputFileSpecifications, container, workingDirectory, true);
                    workUnit.WorkingDirectory = workingDirectory;
                    var result = await worker.ExecuteAsync(new WorkItemStatusNotificationService(record, workItem), workUnit, Array.Empty<Result>());
                    CopyFiles(workUnit.OutputFileSpecifications, container, workingDirectory, false);
                    Directory.Delete(workingDirectory, true);
                    // The worker's answer is the message of its completed work item.
                    SetWorkItemStatus(record, workItem, WorkStatus.Completed, result?.ToString());
                }
                catch (Exception e)
                {
                    SetWorkItemStatus(record, workItem, WorkStatus.Faulted, e.Message);
                }
            }

            lock (record)
            {
                if (record.Info.Status.IsTerminal())
                {
                    return;
                }

                var faulted = record.WorkItems.Values.Count(w => w.Status == WorkStatus.Faulted);
                record.Info.Status = faulted > 0 ? WorkStatus.Faulted : WorkStatus.Completed;
                record.Info.Message = faulted > 0 ? $"{faulted} of {record.WorkItems.Count} work items failed." : null;
                record.Info.CompletionTime = DateTime.UtcNow;
                record.Info.TotalComputeSeconds = (long)(record.Info.CompletionTime - record.Info.StartTime).TotalSeconds;
            }
        }

        /// <summary>
        /// The worker deployed for the service, or else the worker the work unit names: the type
        /// named by its contract name in its worker assembly, which the program has with it.
        /// </summary>
        private IWorker GetWorker(string serviceName, WorkUnit workUnit)
        {
            if (serviceName != null && workers.TryGetValue(serviceName, out var worker))
            {
                return worker;
            }

            if (string.IsNullOrEmpty(workUnit.WorkerContractName))
            {
                throw new InvalidOperationException($"No worker is deployed for the service '{serviceName}'.");
            }

            var workerType = Type.GetType(workUnit.WorkerContractName + ", " + Path.GetFileNameWithoutExtension(workUnit.WorkerAssemblyFileName), true);
            return (IWorker)Activator.CreateInstance(workerType);
        }

        /// <summary>
        /// Input specifications copy from the user's container into the working folder, output
        /// specifications from the working folder to the user's container; a file system
        /// specification names a sub folder of the working folder.
        /// </summary>
        private static void CopyFiles(IEnumerable<FileTransferSpecification> specifications, string container, string workingDirectory, bool input)
        {
            foreach (var specification in specifications ?? Enumerable.Empty<FileTransferSpecification>())
            {
                var blob = (input ? specification.SourceSpecification : specification.DestinationSpecification) as BlobDirectorySpecification;
                if (blob == null)
                {
                    continue;
                }

                var local = (input ? specification.DestinationSpecification : specification.SourceSpecification) as FileSystemDirectorySpecification;
                var localDirectory = Path.Combine(workingDirectory, local?.Directory ?? string.Empty);
                var containerDirectory = Path.Combine(container, blob.Directory ?? string.Empty);
                var from = input ? containerDirectory : localDirectory;
                var to = input ? localDirectory : containerDirectory;
                if (!Directory.Exists(from))
                {
                    continue;
                }

                foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
                {
                    var relative = Path.GetRelativePath(from, file);
                    if (specification.SelectedFiles != null && !specification.SelectedFiles.Contains(relative.Replace('\\', '/')))
                    {
                        continue;
                    }

                    var target = Path.Combine(to, relative);
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    File.Copy(file, target, true);
                }
            }
        }

        private static void SetJobStatus(JobRecord record, WorkStatus status)
        {
            lock (record)
            {
                if (!record.Info.Status.IsTerminal())
                {
                    record.Info.Status = status;
                }
            }
        }

        private static void SetWorkItemStatus(JobRecord record, WorkItemInfo workItem, WorkStatus status, string message)
        {
            lock (record)
            {
                if (workItem.Status.IsTerminal())
                {
                    return;
                }

                workItem.Status = status;
                workItem.Message = message;
                workItem.Progress = 1;
                record.UpdateProgress();
            }
        }

        internal class JobRecord
        {
            public JobRecord(Job job)
            {
                Job = job;
                Properties = new JobProperties(job);
                WorkUnits = job.Work.FindItems(w => w is WorkUnit).Cast<WorkUnit>().ToList();
                WorkItems = WorkUnits.ToDictionary(w => w.Id, w => new WorkItemInfo { Id = w.Id, JobId = job.JobId, ParentId = w.ParentId, Status = WorkStatus.Pending });
                WorkItemProperties = WorkUnits.Select(w => new WorkItemProperties(w)).ToList();
                Info = new JobInfo
                {
                    JobId = job.JobId,
                    JobName = job.Name,
                    UserId = job.UserId,
                    ServiceName = job.ServiceName,
                    PoolId = job.PoolId,
                    ClientReference = job.ClientReference,
                    Status = WorkStatus.Created,
                    StartTime = DateTime.UtcNow
                };
            }

            public Job Job { get; }
            public JobInfo Info { get; }
            public JobProperties Properties { get; }
            public List<WorkUnit> WorkUnits { get; }
            public Dictionary<string, WorkItemInfo> WorkItems { get; }
            public List<WorkItemProperties> WorkItemProperties { get; }
            public CancellationTokenSource Cancellation { get; } = new CancellationTokenSource();

            /// <summary>
            /// The job's progress is the mean progress of its work items; an ended work item
            /// counts as done.
            /// </summary>
            public void UpdateProgress()
            {
                Info.Progress = WorkItems.Values.Average(w => w.Progress);
            }

            public JobInfo CopyInfo()
            {
                lock (this)
                {
                    return new JobInfo
                    {
                        JobId = Info.JobId, JobName = Info.JobName, UserId = Info.UserId, ServiceName = Info.ServiceName, PoolId = Info.PoolId,
                        EnvironmentId = Info.EnvironmentId, Progress = Info.Progress, Status = Info.Status, Message = Info.Message,
                        StartTime = Info.StartTime, CompletionTime = Info.CompletionTime, TotalComputeSeconds = Info.TotalComputeSeconds,
                        ClientReference = Info.ClientReference
                    };
                }
            }

            public List<WorkItemInfo> CopyWorkItems()
            {
                lock (this)
                {
                    return WorkItems.Values.Select(w => w.Clone()).ToList();
                }
            }
        }
    }
}
