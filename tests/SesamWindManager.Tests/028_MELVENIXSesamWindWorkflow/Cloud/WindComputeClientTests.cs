/*
 * Tests WindComputeClient against the compute platform named by per-test environment settings,
 * deploying LoadCaseWorker as the remote worker where needed. A typical test signs in, uploads the
 * input model and sets download filters. It then submits a job and polls WaitForEnd until the job
 * reaches Completed, Faulted or Aborted. Finally it checks the downloaded files, job properties or
 * work-item states. Each instance has a unique folder and environment name, and the TaskProcessor
 * collection attribute makes xUnit run these tests one after another with the other tests in that
 * collection.
 */
namespace SesamWindManager.Tests.Workflow.Cloud
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Threading;
	using System.Threading.Tasks;
	using GALDALOR.Sesam.Wind.ExecutionModel;
	using MELVENIX.One.Compute.Platform.Client;
	using MELVENIX.Sesam.Wind.Cloud.Shared.CloudEnvironmentSettings;
	using MELVENIX.Sesam.Wind.Common;
	using MELVENIX.Sesam.Wind.Helpers.File;
	using MELVENIX.Sesam.Wind.StructureCompute;
	using MELVENIX.Sesam.Wind.Workflow;
	using OBBEBEX.One.Compute.Core.FlowModel;
	using OBBEBEX.One.Compute.Core.Scheduling;
	using OBBEBEX.One.Compute.Core.ServiceContracts;
	using OBBEBEX.One.Compute.Core.Worker;
	using OBBEBEX.One.TaskExecution;
	using SesamWindManager.Tests.GALDALORSesam;
	using SesamWindModel;
	using Xunit;

	[Collection("TaskProcessor")]
	public class WindComputeClientTests : IDisposable
	{
		/// <summary>
		/// Not created here; UploadInput or the test creates it, which is why Dispose first checks
		/// that it exists.
		/// </summary>
		private readonly string folder = Path.Combine(Path.GetTempPath(), "wcc_" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// A unique name, so each instance gets its own environment settings.
		/// </summary>
		private readonly string environmentName = "Env" + Guid.NewGuid().ToString("N");

		/// <summary>
		/// The cloud side of a load case: reads the uploaded input and writes a result and a log.
		/// </summary>
		private class LoadCaseWorker : IWorker
		{
			/// <summary>
			/// When set, each work unit waits for one release before doing anything, so a test can
			/// cancel while work is held back.
			/// </summary>
			public SemaphoreSlim Gate { get; set; }

			public ILogger Logger { get; set; }

			public async Task<object> ExecuteAsync(IWorkerExecutionStatusNotificationService service, IWorkUnit workInstance, IEnumerable<Result> dependencyResults)
			{
				if (Gate != null)
				{
					await Gate.WaitAsync();
				}

				var workUnit = (WorkUnit)workInstance;
				var input = File.ReadAllText(Path.Combine(workUnit.WorkingDirectory, "model.inp"));
				var loadCase = workInstance.GetInput<string>();
				var results = Directory.CreateDirectory(Path.Combine(workUnit.WorkingDirectory, workUnit.Tag, "Results")).FullName;
				// Writes the input text, a bar, and whether the case input contains the last
				// underscore-separated part of the tag, so "model|True" proves each unit read the
				// upload and got its own case.
				File.WriteAllText(Path.Combine(results, "sestra.lis"), input + "|" + loadCase.Contains(workUnit.Tag.Split('_').Last()));
				// run.log sits outside Results, so a test can show that the filters leave it
				// behind.
				File.WriteAllText(Path.Combine(workUnit.WorkingDirectory, workUnit.Tag, "run.log"), "log");
				return null;
			}
		}

		public void Dispose()
		{
			if (Directory.Exists(folder))
			{
				Directory.Delete(folder, true);
			}
		}

		private (WindComputeClient client, OneComputePlatform platform) CreateClient(IWorker worker)
		{
			var settings = new CloudComputeEnvironmentSettings(environmentName);
			var platform = OneComputePlatform.At(settings.ServiceBaseUrl);
			// The worker is deployed under the service name before the client exists, so submitted
			// work reaches it.
			platform.DeployWorker(settings.ServiceName, worker);
			return (new WindComputeClient(settings), platform);
		}

		private List<SesamWindLoadcase> LoadCases(params string[] names)
		{
			return names.Select(n => new SesamWindLoadcase
			{
				Combination = new SesamWindExtensionSetUpWaveWindCombination { Name = n, UniqueId = Guid.NewGuid().ToString() },
				ProjectDirectory = folder
			}).ToList();
		}

		private async Task<List<FileInformation>> UploadInput(WindComputeClient client)
		{
			Directory.CreateDirectory(folder);
			var inputFile = Path.Combine(folder, "model.inp");
			File.WriteAllText(inputFile, "model");
			var files = new List<FileInformation> { new FileInformation("Input", inputFile) };
			var uploaded = 0;
			// Counts success callbacks and rethrows failures, so an upload error fails the test;
			// one file should give one callback.
			await client.UploadInputFilesToUserBlobAsync(files, (s, e) => uploaded++, (s, e) => throw e.Exception);
			Assert.Equal(1, uploaded);
			return files;
		}

		private static async Task<JobInfo> WaitForEnd(WindComputeClient client, string jobId, Func<bool> alsoDone = null)
		{
			// Polls up to 300 times with 200 ms between polls, about a minute, then throws
			// TimeoutException.
			for (var i = 0; i < 300; i++)
			{
				var info = await client.OneComputeClient.GetJobStatusAsync(jobId);
				// alsoDone lets a test also wait for side effects, such as downloaded files, after
				// the job status is terminal.
				if ((info.Status == WorkStatus.Completed || info.Status == WorkStatus.Faulted || info.Status == WorkStatus.Aborted) && (alsoDone == null || alsoDone()))
				{
					return info;
				}

				await Task.Delay(200);
			}

			throw new TimeoutException();
		}

		[Fact]
		public async Task LoadCasesAreSubmittedFollowedToTheEndAndTheirResultsDownloaded()
		{
			var (client, _) = CreateClient(new LoadCaseWorker());
			await client.AuthenticateForCloudComputeAsync();
			var files = await UploadInput(client);
			// Only *.lis files of the AnalysisResultFiles group are downloaded, and nothing is
			// excluded.
			client.SetDownloadFilters(new Dictionary<string, List<string>> { ["AnalysisResultFiles"] = new List<string> { "*.lis" } },
				new Dictionary<string, List<string>> { ["AnalysisResultFiles"] = new List<string>() }, "Folder:");
			var loadCases = LoadCases("DLC1.1", "DLC6.1");
			// The expected download path of each case's result, under the folder named for its
			// combination.
			var resultFiles = loadCases.Select(lc => Path.Combine(folder, FileUtils.GenerateDirectoryNameForWaveWindCombination(lc.Combination), "Results", "sestra.lis")).ToList();

			var jobId = await client.SubmitJobAsync(false, "ws_20240101_120000", "id1", "StructuralAnalysis", null, files, loadCases, new List<WindAnalysisJob>(), new List<SesamWindLoadcase>());

			var info = await WaitForEnd(client, jobId, () => resultFiles.All(File.Exists));
			Assert.Equal(WorkStatus.Completed, info.Status);
			// ClientReference keeps only the leading "ws" of the workspace name passed in.
			Assert.Equal("ws", info.ClientReference);
			Assert.All(resultFiles, f => Assert.Equal("model|True", File.ReadAllText(f)));
			// The log is not in the download filter.
			Assert.Empty(Directory.GetFiles(folder, "run.log", SearchOption.AllDirectories));
			var properties = await client.OneComputeClient.GetJobPropertiesAsync(jobId);
			// The full time-stamped workspace name is stored as a job property.
			Assert.Equal("ws_20240101_120000", properties[nameof(CommonConstants.TimeStampedWorkspaceName)]);
		}

		[Fact]
		public async Task CloudRunComputesEachLoadCaseFromItsInputAndTheFinishedWorkspaceIsDownloadedWithItsFolders()
		{
			Directory.CreateDirectory(folder);
			// Two load cases that differ only in wave height, 4 and 8.
			var loadCases = new[] { "4", "8" }.Select(height => EndToEndTests.FixedFlsLoadCase(project: folder, waveHeight: height)).ToList();
			// As the program submits a cloud run: its analysis jobs, its input files, its download filters.
			var analysisJobs = loadCases.Select(lc => new WindAnalysisJob(TaskRepository.GetTaskDefinition("WaveWindLoadCaseAnalysisTask"), lc.Combination, lc)).ToList();
			var files = new[] { "jacket_T1.FEM", "WAJAC.INP" }.Select(f => new FileInformation { WorkspaceDirectory = folder, FileName = f, FilePathInWorkspace = Path.Combine(folder, f) }).ToList();
			var filters = new Dictionary<string, List<string>> { ["Results"] = new List<string> { "WAJAC.LIS", "Folder: Framework0" } };
			var exclusions = new Dictionary<string, List<string>> { ["Results"] = new List<string>() };
			var client = new WindComputeClient(new CloudComputeEnvironmentSettings(environmentName));
			await client.AuthenticateForCloudComputeAsync();
			await client.UploadInputFilesToUserBlobAsync(files, null, (s, e) => throw e.Exception);
			client.SetDownloadFilters(filters, exclusions, "Folder:");

			var jobId = await client.SubmitJobAsync(false, "ws_20240101_120000", "id1", "StructuralAnalysis", null, files, loadCases, analysisJobs, new List<SesamWindLoadcase>());

			// Also waits for every analysis job to report progress 100.
			Assert.Equal(WorkStatus.Completed, (await WaitForEnd(client, jobId, () => analysisJobs.All(j => j.Progress == 100))).Status);
			Assert.All(analysisJobs, j => Assert.Equal(TaskExecutionJobState.Completed, j.JobState));
			// The finished workspace is downloaded as the program does it, its filters set without the folder prefix.
			client.SetDownloadFilters(filters, exclusions);
			var workItems = await client.GetWorkItemPropertiesAsync(jobId);
			foreach (var lc in loadCases)
			{
				var tag = FileUtils.GenerateDirectoryNameForWaveWindCombination(lc.Combination);
				// Work items are matched to load cases by tag, the combination's directory name.
				var workItemId = workItems.Single(w => w.Tag == tag).Id;
				var directory = Path.Combine(folder, "download", tag);
				await new DownloadSpecification(tag, client, jobId, workItemId, WindComputeClient.GetRelativeBlobDirectoryPathWithinUserContainer(jobId, workItemId), directory, client.FileShallBeDownloaded).DownloadAsync();
				// Each WAJAC.LIS must name its own case's wave height, showing each case was
				// computed from its own input.
				Assert.Contains($"height {lc.Combination.WaveHeight} m", File.ReadAllText(Path.Combine(directory, "WAJAC.LIS")));
				// The "Folder:" filter entry brings down the whole Framework0 folder with its
				// files.
				Assert.True(File.Exists(Path.Combine(directory, "Framework0", lc.UniqueId + "_0.fatdam.zip")));
			}
		}

		[Fact]
		public async Task CancelledJobIsAbortedWithItsWorkItems()
		{
			// The gate starts at zero, so both work units block until they are released.
			var worker = new LoadCaseWorker { Gate = new SemaphoreSlim(0) };
			var (client, _) = CreateClient(worker);
			await client.AuthenticateForCloudComputeAsync();
			var files = await UploadInput(client);

			var jobId = await client.SubmitJobAsync(false, "ws_20240101_120000", "id1", "StructuralAnalysis", null, files, LoadCases("A", "B"), new List<WindAnalysisJob>(), new List<SesamWindLoadcase>());
			await client.CancelJobAsync(jobId);
			// Releases the two units only after the cancel, so neither can finish first.
			worker.Gate.Release(2);

			Assert.Equal(WorkStatus.Aborted, (await WaitForEnd(client, jobId)).Status);
			// Every work item ends Aborted, not only the job.
			Assert.All(await client.OneComputeClient.GetWorkItemInfoAsync(jobId), w => Assert.Equal(WorkStatus.Aborted, w.Status));
		}

		[Fact]
		public async Task PostProcessingExcludesLoadCasesWithoutResultsInTheEarlierJob()
		{
			var (client, _) = CreateClient(new LoadCaseWorker());
			await client.AuthenticateForCloudComputeAsync();
			var files = await UploadInput(client);
			var first = LoadCases("A");
			var firstJobId = await client.SubmitJobAsync(false, "ws_20240101_120000", "id1", "StructuralAnalysis", null, files, first, new List<WindAnalysisJob>(), new List<SesamWindLoadcase>());
			var firstJob = await WaitForEnd(client, firstJobId);

			var excluded = new List<SesamWindLoadcase>();
			var second = first.Concat(LoadCases("B")).ToList();
			// Case B has no results in firstJob, so it is added to excluded and gets no work item.
			var jobId = await client.SubmitJobAsync(false, "ws_20240102_120000", "id1", "PostProcessing", firstJob, files, second, new List<WindAnalysisJob>(), excluded);

			Assert.Equal("B", excluded.Single().Combination.Name);
			var workItems = (await client.GetWorkItemPropertiesAsync(jobId)).ToList();
			// The only work item left is the one for case A.
			Assert.Equal(FileUtils.GenerateDirectoryNameForWaveWindCombination(first[0].Combination), workItems.Single().Tag);
			// Case C alone has no results in the earlier job, so submission throws
			// InvalidOperationException.
			await Assert.ThrowsAsync<InvalidOperationException>(() =>
				client.SubmitJobAsync(false, "ws_20240103_120000", "id1", "PostProcessing", firstJob, files, LoadCases("C"), new List<WindAnalysisJob>(), new List<SesamWindLoadcase>()));
		}

		[Fact]
		public void DownloadFilterTakesFolderPatternsAndExclusionsPerGroup()
		{
			var client = new WindComputeClient(new CloudComputeEnvironmentSettings(environmentName));
			// "Folder:" entries select a whole folder; the tests show that # matches digits (R12
			// but not Rx) and that exclusions override a match in their group.
			client.SetDownloadFilters(
				new Dictionary<string, List<string>> { ["Results"] = new List<string> { "*R#.sin", "Folder:PileCapacityData" }, ["Logs"] = new List<string> { "*.lis" } },
				new Dictionary<string, List<string>> { ["Results"] = new List<string> { "*R0.sin" }, ["Logs"] = new List<string>() },
				"Folder:");

			Assert.True(client.FileShallBeDownloaded("wasimR12.sin"));
			Assert.False(client.FileShallBeDownloaded("wasimR0.sin"));
			Assert.False(client.FileShallBeDownloaded("wasimRx.sin"));
			Assert.True(client.FileShallBeDownloaded("PileCapacityData/any.txt"));
			// A file passes if any group accepts it: *.lis in Logs also matches inside a
			// subfolder.
			Assert.True(client.FileShallBeDownloaded("sub/sestra.lis"));
			// Matches no pattern in any group.
			Assert.False(client.FileShallBeDownloaded("sestra.mlg"));
		}

		[Fact]
		public async Task NothingRunsBeforeSigningIn()
		{
			var (client, _) = CreateClient(new LoadCaseWorker());
			// OneComputeClient exists only after sign-in.
			Assert.Null(client.OneComputeClient);
			// Before sign-in, calls fail with UnauthorizedAccessException.
			await Assert.ThrowsAsync<UnauthorizedAccessException>(() => client.CancelJobAsync("x"));
			string user = null;
			client.AuthenticationStateChanged += (s, e) => user = e.UserName;
			await client.AuthenticateForCloudComputeAsync();
			// The reported user name is the environment user name followed by "@" and the machine
			// name.
			Assert.Equal(Environment.UserName + "@" + Environment.MachineName, user);
			client.LogOut();
			// LogOut raises the event with a null user name and drops the client.
			Assert.Null(user);
			Assert.Null(client.OneComputeClient);
		}
	}
}
