/*
 * Tests the compute core library. It covers jobs made of parallel and sequential work, JSON round
 * trips that keep runtime types, dependency graphs, transfer specifications and the worker base
 * class. It also covers job monitoring, id validators, resource location, command-line parsing,
 * file helpers, a bounded async loop and relative paths. Monitoring is driven by a stub platform
 * client that reports Executing and then Completed. A stub scheduler starts the shared JobMonitor
 * on submit and records cancel requests.
 */
namespace SesamWindManager.Tests.ComputeCore
{
	using System;
	using System.Collections.Concurrent;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Text;
	using System.Threading;
	using System.Threading.Tasks;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;
	using OBBEBEX.One.Compute.Core.CommandLine;
	using OBBEBEX.One.Compute.Core.DataTransfer;
	using OBBEBEX.One.Compute.Core.Extensions;
	using OBBEBEX.One.Compute.Core.FlowModel;
	using OBBEBEX.One.Compute.Core.FlowModel.DataTransfer;
	using OBBEBEX.One.Compute.Core.IdValidation;
	using OBBEBEX.One.Compute.Core.PlatformClient;
	using OBBEBEX.One.Compute.Core.ResourceLocation;
	using OBBEBEX.One.Compute.Core.Scheduling;
	using OBBEBEX.One.Compute.Core.Serialization;
	using OBBEBEX.One.Compute.Core.Utilities;
	using OBBEBEX.One.Compute.Core.Worker;
	using Xunit;

	public class Load
	{
		public string Name { get; set; }
		public double Value { get; set; }
	}

	public class ComputeCoreTests
	{
		/// <summary>
		/// TypeNameHandling.Objects writes $type on every object, so a WorkUnit's input comes back
		/// as Load rather than as plain JSON. IgnoreAndPopulate leaves default values out and fills
		/// them in on read.
		/// </summary>
		private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Objects, DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate };

		/// <summary>
		/// Serializes and deserializes with the same settings, returning a new copy of the value.
		/// </summary>
		private static T RoundTrip<T>(T value) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value, Settings), Settings);

		[Fact]
		public void JobInitializeLinksParallelAndSequentialWorkAndSurvivesJson()
		{
			var a = new WorkUnit(new Load { Name = "a", Value = 1 });
			var b = new WorkUnit(new Load { Name = "b", Value = 2 });
			var reduce = new WorkUnit(new Load { Name = "sum" });
			var parallel = new ParallelWork(a, b) { ReductionTask = reduce };
			var job = new Job("job-1", "user") { Work = new SequentialWork(parallel), Name = "wind" };
			// Initialize sets parent ids, the job id of each item and the reduction task's role,
			// as the asserts below check.
			job.Initialize();

			Assert.Same(b, job.GetWorkItem(b.Id));
			Assert.Equal(parallel.Id, a.ParentId);
			Assert.Equal(parallel.Id, reduce.ParentId);
			Assert.Equal(TaskRoles.ReductionTask, reduce.TaskRole);
			Assert.All(job.Work.Select(w => w.JobId), id => Assert.Equal("job-1", id));
			// a, b and the reduction task are the three items under parallel, so a's weight
			// relative to it is 1.0 / 3.
			Assert.Equal(1.0 / 3, a.GetRelativeWeight(parallel));

			var copy = RoundTrip(job);
			// The copy is initialized again before lookup, just as the original was.
			copy.Initialize();
			var unit = (WorkUnit)copy.GetWorkItem(b.Id);
			Assert.Equal("b", unit.GetInput<Load>().Name);
			Assert.Equal(2, unit.GetInput<Load>().Value);
			Assert.Equal("wind", copy.Name);
		}

		[Fact]
		public void JobRejectsIdsOutsideTheAllowedCharacters()
		{
			// An id with '/' is rejected, as is one of 65 characters.
			Assert.Throws<ArgumentException>(() => new Job("a/b", "user"));
			Assert.Throws<ArgumentException>(() => new Job(new string('x', 65), "user"));
			// A job with no Work fails at Initialize, not at construction.
			Assert.Throws<InvalidOperationException>(() => new Job("ok", "user").Initialize());
		}

		[Fact]
		public void FlowGraphResolvesDependenciesAddedOnce()
		{
			var first = new WorkUnit("in");
			var second = new WorkUnit("in");
			var third = new WorkUnit("in");
			second.AddDependency(first);
			// The same dependency added twice is kept once, as Assert.Single checks.
			second.AddDependency(first);
			third.AddDependencies(first, second);
			var graph = new FlowGraph(first, second, third);

			Assert.Single(second.Dependencies);
			// Only first has no dependencies, so it is the only initial unit. Second and third are
			// listed, in that order, as dependents of first.
			Assert.Equal(new[] { first }, graph.GetInitialWorkUnits());
			Assert.Equal(new[] { second, third }, graph.GetDependents(first));
			Assert.Equal(new[] { first, second }, third.GetDependencies());
			// The id "x" names no known item. ToList forces the enumeration inside the lambda so
			// any deferred throw is caught there.
			Assert.Throws<InvalidOperationException>(() => new WorkUnit { Dependencies = new List<string> { "x" } }.GetDependencies().ToList());
		}

		[Fact]
		public void ResultAndDataContainerKeepTheirDataThroughJson()
		{
			var result = RoundTrip(new Result(new Load { Name = "r", Value = 3.5 }) { JobId = "j" });
			Assert.Equal(3.5, result.GetResult<Load>().Value);
			Assert.Equal("r", (string)result.GetContent()["Name"]);
			// A Result with no data gives null for its typed value instead of throwing.
			Assert.Null(new Result().GetResult<Load>());

			// A container without a version (older data) is read as the type it names.
			var legacy = new DataContainer { Content = JToken.FromObject(new[] { "x", "y" }), ContentType = typeof(List<string>).AssemblyQualifiedName };
			Assert.Equal(new[] { "x", "y" }, legacy.Get<List<string>>());
		}

		[Fact]
		public void JsonSerializationContextRoundTripsDataContracts()
		{
			var context = new JsonSerializationContext();
			var stream = new MemoryStream();
			// WorkItemStorageInfo is written to a stream as JSON with its property names. It is
			// then read back both from the decoded text and from the raw bytes.
			context.Serialize(stream, new WorkItemStorageInfo { WorkItemId = "w", ContainerUri = "http://127.0.0.1/c" });
			var text = Encoding.UTF8.GetString(stream.ToArray());

			Assert.Contains("\"WorkItemId\":\"w\"", text);
			Assert.Equal("http://127.0.0.1/c", context.Deserialize<WorkItemStorageInfo>(text).ContainerUri);
			Assert.Equal("w", context.Deserialize<WorkItemStorageInfo>(stream.ToArray()).WorkItemId);
			Assert.Equal("application/json", context.GetContentType());
		}

		[Fact]
		public void TransferSpecificationsNormalizeDirectoriesAndHideSignatures()
		{
			var spec = FileTransferSpecification.TransferFilesToResultLake(new[] { "*.txt" });
			Assert.IsType<ResultLakeStorageSpecification>(spec.DestinationSpecification);
			// An unset exclusion list shows as "[not set]" in the description.
			Assert.Contains("ExcludedFiles: [not set]", spec.ToString());

			// Job and unit ids become the directory "job/unit". The sig value in the query string
			// is cut after four characters, so "efgh" never appears in the text.
			var blob = ResultLakeStorageSpecification.ToBlobDirectorySpecification("http://127.0.0.1/c?sv=1&sig=abcdefgh", "job", "unit");
			Assert.Equal("job/unit", blob.GetNormalizedDirectory());
			// In source "a\\\\b//c" is a\\b//c. Repeated separators of both kinds collapse to a
			// single '/' for blobs, while the file-system form uses the platform separator.
			Assert.Equal("a/b/c", new BlobDirectorySpecification { Directory = "a\\\\b//c" }.GetNormalizedDirectory());
			Assert.Contains("sig=abcd[redacted]", blob.ToString());
			Assert.DoesNotContain("efgh", blob.ToString());
			Assert.Equal(Path.Combine("a", "b"), new FileSystemDirectorySpecification { Directory = "a//b" }.GetNormalizedDirectory());
		}

		/// <summary>
		/// Gives 2 × input value plus the number of dependency results, and throws for a negative
		/// value. For example, value 2 with one result gives 5.
		/// </summary>
		private class Doubler : WorkerBase<Load, Load>
		{
			protected override Task<Load> ProcessAsync(IWorkerExecutionStatusNotificationService notificationService, Load input, IEnumerable<IResult> dependencyResult)
			{
				if (input.Value < 0)
				{
					throw new InvalidOperationException("negative");
				}

				return Task.FromResult(new Load { Name = input.Name, Value = input.Value * 2 + dependencyResult.Count() });
			}
		}

		[Fact]
		public async Task WorkerBaseReadsTheInputAndPassesFailuresOn()
		{
			var worker = new Doubler();
			// The notification service is null because Doubler never uses it.
			var output = (Load)await worker.ExecuteAsync(null, new WorkUnit(new Load { Name = "x", Value = 2 }), new[] { new Result() });
			Assert.Equal(5, output.Value);

			// Input that is not a Load fails with ArgumentException before ProcessAsync. The
			// worker's own exception comes out unchanged as InvalidOperationException.
			await Assert.ThrowsAsync<ArgumentException>(() => worker.ExecuteAsync(null, new WorkUnit("not a load"), new Result[0]));
			await Assert.ThrowsAsync<InvalidOperationException>(() => worker.ExecuteAsync(null, new WorkUnit(new Load { Value = -1 }), new Result[0]));
		}

		/// <summary>
		/// Each status call takes the next state from the queue: Executing (progress 0.5), then
		/// Completed (progress 1). The work-item call always reports item "w" as Faulted.
		/// </summary>
		private class PlatformClient : IOneComputePlatformClient
		{
			private readonly ConcurrentQueue<WorkStatus> states = new ConcurrentQueue<WorkStatus>(new[] { WorkStatus.Executing, WorkStatus.Completed });

			public Task<JobInfo> GetJobStatusAsync(string jobId)
			{
				// Once the queue is empty, state keeps its default value. A None state is reported
				// as Completed so that polling still ends.
				this.states.TryDequeue(out var state);
				return Task.FromResult(new JobInfo { JobId = jobId, Status = state == WorkStatus.None ? WorkStatus.Completed : state, Progress = state == WorkStatus.Executing ? 0.5 : 1 });
			}

			public Task<IEnumerable<WorkItemInfo>> GetWorkItemInfoAsync(string jobId)
			{
				return Task.FromResult<IEnumerable<WorkItemInfo>>(new[] { new WorkItemInfo { JobId = jobId, Id = "w", Status = WorkStatus.Faulted } });
			}

			public Task<OBBEBEX.One.Compute.Core.JobProperties.JobProperties> GetJobPropertiesAsync(string jobId) => throw new NotSupportedException();

			public Task<IEnumerable<JobInfo>> GetJobsAsync() => throw new NotSupportedException();

			public Task<OBBEBEX.One.Compute.Core.JobProperties.JobPropertiesSegment> GetJobPropertiesInSegmentsAsync(string continuationToken) => throw new NotSupportedException();
		}

		/// <summary>
		/// A single Monitor per scheduler is shared by submit and cancel, so a test can hook its
		/// events before submitting.
		/// </summary>
		private class Scheduler : IJobScheduler
		{
			public JobMonitor Monitor { get; } = new JobMonitor(0, new PlatformClient());

			/// <summary>
			/// Submitting sends nothing anywhere; it only starts monitoring the job id.
			/// </summary>
			public Task<IJobMonitor> SubmitJobAsync(Job job) => this.BeginMonitorJobAsync(job.JobId);

			public Task<IJobMonitor> BeginMonitorJobAsync(string jobId)
			{
				this.Monitor.BeginMonitorJob(jobId, CancellationToken.None);
				return Task.FromResult<IJobMonitor>(this.Monitor);
			}

			public List<string> Cancelled { get; } = new List<string>();

			public Task CancelJobAsync(string jobId)
			{
				this.Cancelled.Add(jobId);
				return Task.CompletedTask;
			}
		}

		[Fact]
		public async Task SubmitJobAndWaitReturnsTheTerminalStatusThatTheMonitorPolls()
		{
			var scheduler = new Scheduler();
			var progress = new List<double>();
			var failedItems = new List<string>();
			scheduler.Monitor.JobProgressChanged += (s, e) => progress.Add(e.Progress);
			// Every WorkItemStatusChanged event adds the item id, whatever the status.
			scheduler.Monitor.WorkItemStatusChanged += (s, e) => failedItems.Add(e.WorkItemId);

			var status = await scheduler.SubmitJobAndWaitForTerminationAsync(new Job("job-2", "user"));

			Assert.Equal(WorkStatus.Completed, status);
			// The last progress event follows the terminal status event on the polling thread.
			SpinWait.SpinUntil(() => progress.Count == 2, 5000);
			Assert.Equal(new[] { 0.5, 1.0 }, progress);
			// "w" appears twice: the event fires on each of the two polls, although the item stays
			// Faulted.
			Assert.Equal(new[] { "w", "w" }, failedItems);
			// Awaiting termination again after the job has ended still gives Completed.
			Assert.Equal(WorkStatus.Completed, await scheduler.Monitor.AwaitJobTerminationAsync());
		}

		[Fact]
		public async Task CancelJobAndWaitSendsTheCancelRequestThenWaits()
		{
			var scheduler = new Scheduler();

			Assert.Equal(WorkStatus.Completed, await scheduler.CancelJobAndWaitForTerminationAsync("job-3"));
			// The cancel request is recorded once, and the wait then ends on the stub's terminal
			// status.
			Assert.Equal(new[] { "job-3" }, scheduler.Cancelled);
		}

		[Fact]
		public void IdValidatorsApplyTheirRules()
		{
			// The basic validator accepts a space and '@', but rejects '#' and a length of 1025.
			// An empty string makes the GUID validator throw rather than return an invalid result.
			Assert.True(new BasicIdValidator().Validate("user name@x").IsValid);
			Assert.False(new BasicIdValidator().Validate("a#b").IsValid);
			Assert.False(new BasicIdValidator().Validate(new string('a', 1025)).IsValid);
			Assert.True(new EmailAddressValidator().Validate("ann.lee@example.com").IsValid);
			Assert.False(new EmailAddressValidator().Validate("ann.lee").IsValid);
			Assert.True(new GuidValidator().Validate(Guid.NewGuid().ToString("B")).IsValid);
			Assert.False(new GuidValidator().Validate("1234").IsValid);
			Assert.Throws<ArgumentException>(() => new GuidValidator().Validate(""));
		}

		[Fact]
		public void ResourceLocatorResolvesHomeAndRegisteredRepositories()
		{
			// Resources without a repository resolve against the home base URI. Repository names
			// match without regard to case: "lib" finds "Lib", and registering "LIB" is refused as
			// a duplicate.
			var locator = new ResourceLocator("http://127.0.0.1/home/");
			locator.RegisterRepository("Lib", "http://127.0.0.1/lib");

			Assert.Equal(new Uri("http://127.0.0.1/home/a/b.txt"), locator.LocateResource(WorkspaceResource.CreateWorkspaceResourceUri("/a/b.txt")));
			Assert.Equal(new Uri("http://127.0.0.1/lib/c.txt"), locator.LocateResource(WorkspaceResource.CreateWorkspaceResourceUri("c.txt", "lib")));
			Assert.Throws<ArgumentException>(() => locator.LocateResource(WorkspaceResource.CreateWorkspaceResourceUri("c.txt", "other")));
			Assert.Throws<ArgumentException>(() => locator.RegisterRepository("LIB", "http://127.0.0.1/x"));
			// A plain URI that is not a workspace resource cannot be located.
			Assert.Throws<ArgumentException>(() => locator.LocateResource(new Uri("http://127.0.0.1/c.txt")));
		}

		[Fact]
		public void CommandLineParsesNamesValuesAndFlags()
		{
			// "=" and ':' both separate a name from its value, and "/n 3" takes the next argument
			// as the value. The second n and "stray" add no parameter, so there are four: url, n,
			// debug, level.
			var line = new CommandLine(new[] { "--url=http://127.0.0.1:8080/x", "/n", "3", "-debug", "-level:'Warning'", "-n=4", "stray" });

			Assert.Equal("http://127.0.0.1:8080/x", line["url"]);
			Assert.Equal(3, line.GetValue("n", 0));
			Assert.True(line.GetValue("debug", false));
			// "Warning" is no DayOfWeek, so the default Friday is returned.
			Assert.Equal(DayOfWeek.Friday, line.GetValue("level", DayOfWeek.Friday));
			Assert.Equal(1.5, line.GetValue("missing", 1.5));
			Assert.Equal(4, line.Parameters.Count);
			// Asking for n as a long throws instead of converting the stored value.
			Assert.Throws<ArgumentException>(() => line.GetValue("n", 0L));
		}

		[Fact]
		public void CommandLineTakesPathsAndNegativeNumbersAfterANameAsItsValue()
		{
			// An argument after a name is its value even when it starts with '-' or '/' or holds
			// backslashes. So "-5" is the offset, not a flag.
			var line = new CommandLine(new[] { "-in", @"C:\data\run", "/offset", "-5", "-out", "/tmp/run/out", "-debug" });

			Assert.Equal(@"C:\data\run", line["in"]);
			Assert.Equal(-5, line.GetValue("offset", 0));
			Assert.Equal("/tmp/run/out", line["out"]);
			Assert.True(line.GetValue("debug", false));
			Assert.Equal(4, line.Parameters.Count);
		}

		[Fact]
		public void FileHelperChecksumsDeletesAndCreatesFolders()
		{
			// A fresh folder under the temp path, so parallel runs do not collide.
			var dir = Path.Combine(Path.GetTempPath(), "oc020-" + Guid.NewGuid().ToString("N"));
			var file = Path.Combine(dir, "sub", "f.txt");
			FileHelper.CreateDirectoryForFileIfNotExists(file);
			File.WriteAllText(file, "abc");

			Assert.Equal("kAFQmDzST7DWlj99KOF/cg==", FileHelper.GetLocalFileCheckSum(file));
			Assert.Equal(3, FileHelper.GetLocalFileLength(file));
			// A missing file gives an empty checksum and length -1 instead of an exception.
			Assert.Equal(string.Empty, FileHelper.GetLocalFileCheckSum(file + ".none"));
			Assert.Equal(-1, FileHelper.GetLocalFileLength(file + ".none"));
			// The file is made read-only to show DeleteFileIfExists still removes it.
			File.SetAttributes(file, FileAttributes.ReadOnly);
			FileHelper.DeleteFileIfExists(file);
			Assert.False(File.Exists(file));
			Directory.Delete(dir, true);
		}

		[Fact]
		public async Task AsyncParallelRunsEachIndexOnceWithinTheDegree()
		{
			var seen = new ConcurrentBag<int>();
			int running = 0, peak = 0;
			// The range 3 to 23 excludes the end: 20 indices, 3 to 22, with at most 4 bodies
			// running at once.
			await AsyncParallel.ForAsync(3, 23, async i =>
			{
				var now = Interlocked.Increment(ref running);
				// The lock keeps the read and write of peak together across bodies running at the
				// same time.
				lock (seen) { peak = Math.Max(peak, now); }
				await Task.Delay(10);
				seen.Add(i);
				Interlocked.Decrement(ref running);
			}, 4);

			Assert.Equal(Enumerable.Range(3, 20), seen.OrderBy(i => i));
			Assert.InRange(peak, 1, 4);
		}

		[Fact]
		public void PathUtilityMakesPathsRelativeToTheBase()
		{
			// The base has no trailing slash but is still treated as a folder, giving "out/a.txt".
			Assert.True(PathUtility.TryMakeRelativePath("file:///data/run", "file:///data/run/out/a.txt", out var relative));
			Assert.Equal("out/a.txt", relative);
			// A rooted path has its leading '/' dropped and its backslash turned into '/', giving
			// "x/y.txt".
			Assert.True(PathUtility.TryMakeRelativePath("file:///data/run", "/x\\y.txt", out relative));
			Assert.Equal("x/y.txt", relative);
			// A target outside the base gives false, whether or not the base ends with '/'.
			Assert.False(PathUtility.TryMakeRelativePath("file:///data/run/", "file:///data/other/a.txt", out _));
			Assert.False(PathUtility.TryMakeRelativePath("file:///data/run", "file:///data/other/a.txt", out _));
			Assert.True(PathUtility.IsAbsolutePath("file:///data/a.txt"));
			Assert.Throws<ArgumentException>(() => PathUtility.NormalizePath("rel/a.txt"));
		}
	}
}
