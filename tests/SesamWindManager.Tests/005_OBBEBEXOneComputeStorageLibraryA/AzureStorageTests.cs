/*
 * Tests the Azure-backed compute storage services against the account in
 * StorageAccount.ConnectionString. It covers work items and results, job and work-item status, job
 * properties, a message queue with a failure queue, the dynamic work monitor, and blob file
 * transfer. Factory builds a new AzureTableStorageServiceFactory for each use, while every test
 * shares one logger. NewJob gives most tests the same three-item job. Ids, queue names and
 * container names all come from StorageAccount.NewId, so separate runs do not meet in the same
 * rows, queues or containers.
 */
namespace SesamWindManager.Tests.ComputeStorage
{
	using System;
	using System.IO;
	using System.Linq;
	using System.Threading.Tasks;
	using Azure.Storage.Blobs;
	using Azure.Storage.Queues;
	using Azure.Storage.Sas;
	using OBBEBEX.One.Compute.Core.Extensions;
	using OBBEBEX.One.Compute.Core.FlowModel;
	using OBBEBEX.One.Compute.Core.FlowModel.DataTransfer;
	using OBBEBEX.One.Compute.Core.JobProperties;
	using OBBEBEX.One.Compute.Core.JobStatus;
	using OBBEBEX.One.Compute.Core.Scheduling;
	using OBBEBEX.One.Compute.StorageLibrary.Azure.Account;
	using OBBEBEX.One.Compute.StorageLibrary.Azure.Factory;
	using OBBEBEX.One.Compute.StorageLibrary.Azure.FileTransfer;
	using OBBEBEX.One.Compute.StorageLibrary.Azure.MessageQueue;
	using OBBEBEX.One.Compute.StorageLibrary.Azure.Table;
	using OBBEBEX.One.Compute.StorageLibrary.Azure.TableEntityAdapters;
	using OBBEBEX.One.Compute.StorageLibrary.Azure.Utilities;
	using OBBEBEX.One.Compute.StorageLibrary.Entities;
	using OBBEBEX.One.Compute.StorageLibrary.Logging;
	using Xunit;

	/// <summary>
	/// A minimal payload used as work-unit input, as result data and as a queue message; the queue
	/// test looks for its Height in the stored JSON text.
	/// </summary>
	public class Wave
	{
		public double Height { get; set; }
	}

	public class AzureStorageTests
	{
		/// <summary>
		/// Static, so every test and every queue in this class writes to one FilteredLogger over a
		/// single temp file.
		/// </summary>
		private static readonly FilteredLogger Logger = new FilteredLogger(new FileLogger(StorageAccount.TempFile()));

		private static AzureTableStorageServiceFactory Factory() => new AzureTableStorageServiceFactory(StorageAccount.ConnectionString, Logger);

		/// <summary>
		/// The job's parts come back through out parameters so tests can address each work item by
		/// its Id. Work is a ParallelWork over two units, which gives three work items in all. The
		/// second unit asks for its output files to go to the result lake, which the properties
		/// test reads back as ResultStorageType. Initialize is called last, after Work and the
		/// EnvironmentId entry are set.
		/// </summary>
		private static Job NewJob(out WorkUnit first, out WorkUnit second, out ParallelWork parallel)
		{
			first = new WorkUnit(new Wave { Height = 1.5 }) { Tag = "first" };
			second = new WorkUnit(new Wave { Height = 2.5 }) { Tag = "second", OutputFileSpecifications = new[] { FileTransferSpecification.TransferFilesToResultLake() } };
			parallel = new ParallelWork(first, second);
			var job = new Job(StorageAccount.NewId("job"), StorageAccount.NewId("user")) { Work = parallel, Name = "storm", Tags = "wind" };
			job["EnvironmentId"] = "env-1";
			job.Initialize();
			return job;
		}

		[Fact]
		public async Task WorkItemAndResultServicesStoreFlowModelItemsByJob()
		{
			var factory = Factory();
			var job = NewJob(out var first, out var second, out var parallel);
			var workItems = factory.CreateWorkItemStorageService(StorageAccount.ConnectionString);

			// Saves the parallel item and both children. GetItems with parallel.Id returns only
			// the two children, and the tags are sorted so the check does not rely on the order
			// the table returns. GetItemProperties counts all three.
			await workItems.SaveItemsAsync(new WorkItem[] { parallel, first, second });
			Assert.Equal(2.5, ((WorkUnit)workItems.GetItem(job.JobId, second.Id)).GetInput<Wave>().Height);
			Assert.Equal(new[] { "first", "second" }, workItems.GetItems(job.JobId, parallel.Id).Select(w => w.Tag).OrderBy(t => t));
			Assert.Equal(3, workItems.GetItemProperties(job.JobId).Count());
			// An unknown item id gives null rather than an exception.
			Assert.Null(await workItems.GetItemAsync(job.JobId, "none"));
			await workItems.DeleteItemsAsync(job.JobId);
			Assert.Empty(workItems.GetItems(job.JobId));
			// A connection string with an extra key/value pair is refused with ArgumentException.
			Assert.Throws<ArgumentException>(() => factory.CreateWorkItemStorageService(StorageAccount.ConnectionString + "x=y;"));

			var results = factory.CreateResultStorageService(StorageAccount.ConnectionString);
			// A result is stored under its JobId, and its ParentId points at the unit that
			// produced it.
			var result = new Result(new Wave { Height = 9 }) { JobId = job.JobId, ParentId = first.Id };
			await results.SaveItemAsync(result);
			Assert.Equal(9, (await results.GetItemAsync(job.JobId, result.Id)).GetResult<Wave>().Height);
		}

		[Fact]
		public void StatusServiceFollowsJobAndWorkItemStatus()
		{
			// One object serves three roles. The casts give the publisher and work-item views of
			// that same instance, so events sent through one view show up in the others.
			var service = Factory().CreateJobStatusService(StorageAccount.ConnectionString);
			var publisher = (IJobStatusPublisher)service;
			var items = (IWorkItemStatusService)service;
			var job = NewJob(out var first, out var second, out var parallel);

			// A job created with a null UserId is refused.
			Assert.Throws<ArgumentException>(() => publisher.HandleJobCreatedEvent(new Job(StorageAccount.NewId("job"), null) { Work = new WorkUnit() }));
			publisher.HandleJobCreatedEvent(job);
			Assert.Equal(WorkStatus.Pending, service.GetJobStatus(job).Status);
			// The created event registers the job as Pending and adds info for all three work
			// items.
			Assert.Equal(3, items.GetJobItemInfo(job.JobId).Count());

			// The first unit is completed through the single-item overload. The second is set
			// Executing through the batch overload, with WorkDuration 7.
			items.UpdateWorkItemStatus(job.JobId, first.Id, parallel.Id, WorkStatus.Completed, 1, "done");
			items.UpdateWorkItemStatus(new[] { new WorkItemInfo { JobId = job.JobId, Id = second.Id, Status = WorkStatus.Executing, Progress = 0.5, WorkDuration = 7 } });
			// By default the completed first unit is left out, so only second is listed; passing
			// false returns both children.
			Assert.Equal(new[] { second.Id }, items.GetPartItemInfo(job.JobId, parallel.Id).Select(i => i.Id));
			Assert.Equal(2, items.GetPartItemInfo(job.JobId, parallel.Id, false).Count());
			Assert.Equal("done", items.GetWorkItemInfo(job.JobId, first.Id).Message);
			// Only the second item was given a duration, so the aggregate is 7.
			Assert.Equal(7, items.AggregateJobDuration(job.JobId));

			// Both overloads, by Job and by JobId, update the same record. The later call wins, so
			// the status reads Completed with the message "finished".
			service.UpdateJobStatus(job, WorkStatus.Executing, 0.5);
			service.UpdateJobStatus(job.JobId, WorkStatus.Completed, 1, "finished");
			var info = service.GetJobStatus(job.JobId);
			Assert.Equal(WorkStatus.Completed, info.Status);
			Assert.Equal("finished", info.Message);
			Assert.Equal(job.JobId, service.GetJobs(job.UserId).Single().JobId);
			// Updating an id that was never created throws instead of adding a record.
			Assert.Throws<ArgumentException>(() => service.UpdateJobStatus("unknown-job", WorkStatus.Failed, 0));

			// The deleted event removes the job status and all of its work-item info.
			publisher.HandleJobDeletedEvent(job);
			Assert.Null(service.GetJobStatus(job.JobId, job.UserId));
			Assert.Empty(items.GetJobItemInfo(job.JobId));
		}

		[Fact]
		public async Task JobPropertiesServiceKeepsJobAndWorkItemProperties()
		{
			// Takes two connection strings, both pointed at the same account here.
			var properties = Factory().CreateJobPropertiesService(StorageAccount.ConnectionString, StorageAccount.ConnectionString);
			var job = NewJob(out var first, out var second, out var parallel);

			await properties.SaveJobPropertiesAsync(job);
			var stored = await properties.GetJobPropertiesAsync(job.JobId);
			Assert.Equal("storm", stored.Name);
			Assert.Equal("env-1", stored.EnvironmentId);
			Assert.Equal(job.UserId, (await properties.GetJobPropertiesForUserAsync(job.UserId)).Single().UserId);
			// All three work items get properties. The lookup for second shows ResultLake, taken
			// from its output spec, and a directory of the form jobId/itemId.
			Assert.Equal(3, (await properties.GetWorkItemProperties(job.JobId)).Count());
			var unit = await properties.GetWorkItemProperties(job.JobId, second.Id);
			Assert.Equal(ResultStorageTypes.ResultLake, unit.ResultStorageType);
			Assert.Equal(job.JobId + "/" + second.Id, unit.WorkItemDirectory);

			// Round trip: a field changed on the fetched copy is written back by
			// UpdateJobPropertiesAsync.
			stored.Tags = "calm";
			await properties.UpdateJobPropertiesAsync(stored);
			Assert.Equal("calm", (await properties.GetJobPropertiesAsync(job.JobId)).Tags);

			// Deleting the job's properties also removes its work-item properties.
			await properties.DeleteJobPropertiesAsync(job.JobId);
			Assert.Null(await properties.GetJobPropertiesAsync(job.JobId));
			Assert.Empty(await properties.GetWorkItemProperties(job.JobId));
		}

		[Fact]
		public async Task MessageQueueSendsReceivesAndMovesFailedMessagesAside()
		{
			// A failed message is moved to a queue named name + "-fail", which the test reads
			// directly with QueueClient after the wrapper is disposed.
			var name = StorageAccount.NewId("q");
			using (var queue = new AzureMessageQueue<Wave>(StorageAccount.ConnectionString, name, Logger))
			{
				await queue.SendMessage(new Wave { Height = 1 });
				await queue.SendMessage(new Wave { Height = 2 });
				// Peeking leaves messages in place and shows them in the order sent. Azure queues
				// peek at most 32 messages, and 33 raises ArgumentOutOfRangeException.
				Assert.Equal(new[] { 1.0, 2.0 }, (await queue.PeekMessages(2)).Select(w => w.Height));
				await Assert.ThrowsAsync<ArgumentOutOfRangeException>(() => queue.PeekMessages(33));

				// The first message received (Height 1) is failed with a reason and the second is
				// completed, so the queue is left empty and GetMessage returns null.
				var failing = await queue.GetMessage();
				await queue.FailMessage(failing, "bad wave");
				var done = await queue.GetMessage();
				await queue.CompleteMessage(done);
				Assert.Null(await queue.GetMessage());
			}

			var errors = new QueueClient(StorageAccount.ConnectionString, name + "-fail");
			// The failed message's JSON body still carries Height 1.0.
			Assert.Contains("\"Height\": 1.0", (await errors.PeekMessageAsync()).Value.MessageText);
			// Deleting the queue through the factory also removes its "-fail" queue.
			Factory().DeleteMessageQueue(name);
			Assert.False((await errors.ExistsAsync()).Value);
		}

		[Fact]
		public void DynamicWorkMonitorWaitsForScheduledWorkAndReportsItsWorstState()
		{
			var job = new Job(StorageAccount.NewId("job"), "user");
			// Seeds the "worktoschedule" table with two scheduled tasks, t1 and t2, under the
			// job's id, which the test later queries as the partition.
			var table = new AzureStorageTableHelper<ScheduleWorkToAzureStorageTableEntityAdapter>("worktoschedule", new AccountInfo(StorageAccount.ConnectionString));
			table.Add(new ScheduleWorkToAzureStorageTableEntityAdapter(new ScheduleWorkEntity { JobId = job.JobId, TaskId = "t1" }));
			table.Add(new ScheduleWorkToAzureStorageTableEntityAdapter(new ScheduleWorkEntity { JobId = job.JobId, TaskId = "t2" }));
			var monitor = Factory().CreateDynamicWorkMonitorFactory(StorageAccount.ConnectionString).Create();

			// A job with no scheduled work returns the status passed in, Completed, straight away.
			Assert.Equal(WorkStatus.Completed, Factory().CreateDynamicWorkMonitorFactory(StorageAccount.ConnectionString).Create().WaitForDynamicWorkToComplete(new Job(StorageAccount.NewId("job"), "user"), WorkStatus.Completed));
			monitor.AddWorkTask("t1", Task.FromResult(WorkStatus.Completed));
			monitor.AddWorkTask("t2", Task.FromResult(WorkStatus.Cancelled));
			// Once both task ids have been added, the job's partition in the table is empty.
			Assert.Empty(table.ExecuteQuery(table.GetPartition(job.JobId)));
			// Of Completed and Cancelled, the monitor reports Cancelled.
			Assert.Equal(WorkStatus.Cancelled, monitor.WaitForDynamicWorkToComplete(job, WorkStatus.Completed));
			// A task id with no scheduled row is refused with an exception.
			Assert.ThrowsAny<Exception>(() => monitor.AddWorkTask("unknown", Task.FromResult(WorkStatus.Completed)));
		}

		[Fact]
		public async Task BlobFileTransferUploadsAndDownloadsSelectedFiles()
		{
			// The transfer service reaches the container only through this SAS URL, which has
			// every permission and lasts one hour.
			var container = new BlobContainerClient(StorageAccount.ConnectionString, StorageAccount.NewId("c"));
			await container.CreateAsync();
			var containerUrl = container.GenerateSasUri(BlobContainerSasPermissions.All, DateTimeOffset.UtcNow.AddHours(1)).ToString();
			var root = Path.Combine(Path.GetTempPath(), StorageAccount.NewId("oc005"));
			Directory.CreateDirectory(Path.Combine(root, "in", "sub"));
			File.WriteAllText(Path.Combine(root, "in", "a.txt"), "alpha");
			File.WriteAllText(Path.Combine(root, "in", "sub", "b.txt"), "beta");
			File.WriteAllText(Path.Combine(root, "in", "run.log"), "log");
			// Two upload retries at a one-second initial interval keep failing transfers short.
			var transfer = new BlobStorageFileTransferService(false) { MaxNumberOfUploadRetries = 2, InitialRequestRetryIntervalSeconds = 1 };

			var uploaded = await transfer.UploadFilesAsync(new[]
			{
				new FileTransferSpecification
				{
					SourceSpecification = new FileSystemDirectorySpecification { Directory = Path.Combine(root, "in") },
					DestinationSpecification = new BlobDirectorySpecification { ContainerUrl = containerUrl, Directory = "job\\unit" },
					ExcludedFiles = new[] { "*.log" }
				}
			});
			Assert.Equal(2, uploaded.Count());
			Assert.All(uploaded, r => Assert.Equal(WorkStatus.CompletedSuccessfully, r.TransferStatus));

			var blobs = new BlobContainerHelper(Logger, container.Name, StorageAccount.ConnectionString);
			Assert.Equal(new[] { "job/unit/a.txt", "job/unit/sub/b.txt" }, (await blobs.GetBlobClientsAsync("job/unit")).Select(b => b.Name).OrderBy(n => n));
			// 9 bytes: "alpha" (5) plus "beta" (4), summed over every blob under "job".
			Assert.Equal(9, await blobs.GetSizeOfDirectoryAsync("job"));
			Assert.True(blobs.DoesBlobExist("job/unit/a.txt"));
			var text = new MemoryStream();
			await new BlobHelper(Logger, blobs.GetBlockBlobClient("job/unit/sub/b.txt")).DownloadToStreamAsync(text);
			Assert.Equal("beta", System.Text.Encoding.UTF8.GetString(text.ToArray()));

			// Of the two blobs, only sub/b.txt matches, and it lands under out/sub, keeping its
			// path below the source directory. A download spec gives a single result, not one per
			// file.
			var downloaded = await transfer.DownloadFilesAsync(new[]
			{
				new FileTransferSpecification
				{
					SourceSpecification = new BlobDirectorySpecification { ContainerUrl = containerUrl, Directory = "job/unit" },
					DestinationSpecification = new FileSystemDirectorySpecification { Directory = Path.Combine(root, "out") },
					// Download patterns match the whole blob name, not the name below the directory.
					SelectedFiles = new[] { "**/sub/*.txt" }
				}
			});
			Assert.Equal(WorkStatus.CompletedSuccessfully, downloaded.Single().TransferStatus);
			Assert.Equal("beta", File.ReadAllText(Path.Combine(root, "out", "sub", "b.txt")));
			Assert.False(File.Exists(Path.Combine(root, "out", "a.txt")));

			// Removes the container and the local temp tree so later runs start clean.
			await blobs.DeleteContainerAsync();
			Directory.Delete(root, true);
		}

		[Fact]
		public async Task BlobFileTransferReportsTransfersWithAMissingContainerAsFailed()
		{
			// A SAS URL for a container that is never created.
			var containerUrl = new BlobContainerClient(StorageAccount.ConnectionString, StorageAccount.NewId("c")).GenerateSasUri(BlobContainerSasPermissions.All, DateTimeOffset.UtcNow.AddHours(1)).ToString();
			var root = Path.Combine(Path.GetTempPath(), StorageAccount.NewId("oc005"));
			Directory.CreateDirectory(root);
			File.WriteAllText(Path.Combine(root, "a.txt"), "alpha");
			var transfer = new BlobStorageFileTransferService(false) { MaxNumberOfUploadRetries = 2, InitialRequestRetryIntervalSeconds = 1 };

			// Upload and download to the missing container both finish and report
			// CompletedWithErrors instead of throwing.
			var uploaded = await transfer.UploadFilesAsync(new[]
			{
				new FileTransferSpecification
				{
					SourceSpecification = new FileSystemDirectorySpecification { Directory = root },
					DestinationSpecification = new BlobDirectorySpecification { ContainerUrl = containerUrl, Directory = "job" }
				}
			});
			Assert.Equal(WorkStatus.CompletedWithErrors, uploaded.Single().TransferStatus);

			var downloaded = await transfer.DownloadFilesAsync(new[]
			{
				new FileTransferSpecification
				{
					SourceSpecification = new BlobDirectorySpecification { ContainerUrl = containerUrl, Directory = "job" },
					DestinationSpecification = new FileSystemDirectorySpecification { Directory = Path.Combine(root, "out") }
				}
			});
			Assert.Equal(WorkStatus.CompletedWithErrors, downloaded.Single().TransferStatus);
			Directory.Delete(root, true);
		}
	}
}
