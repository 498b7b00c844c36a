/*
 * Tests a compute storage library against a storage account. The first test sends, receives and
 * completes job-queue messages. The others cover log filtering by level, worker settings read from
 * the command line and the environment, and reading stored work-item JSON. Each test makes its own
 * job id or temp log file and removes it at the end. Process-wide state (LogHelper.MaxLogLevel and
 * environment variables) is put back in finally blocks.
 */
namespace SesamWindManager.Tests.ComputeStorage
{
	using System;
	using System.Diagnostics;
	using System.IO;
	using System.Linq;
	using System.Threading.Tasks;
	using OBBEBEX.One.Compute.Core.FlowModel;
	using OBBEBEX.One.Compute.Core.Messages;
	using OBBEBEX.One.Compute.StorageLibrary.Azure.Factory;
	using OBBEBEX.One.Compute.StorageLibrary.ConnectionResolver;
	using OBBEBEX.One.Compute.StorageLibrary.Entities;
	using OBBEBEX.One.Compute.StorageLibrary.Logging;
	using OBBEBEX.One.Compute.StorageLibrary.MessageQueue;
	using OBBEBEX.One.Compute.StorageLibrary.Services;
	using OBBEBEX.One.Compute.StorageLibrary.Settings;
	using Newtonsoft.Json;
	using Xunit;

	public class ComputeStorageLibraryTests
	{
		/// <summary>
		/// The message must come back with its job id, tag and typed input. Once completed, it is
		/// no longer returned. A queue name that is too long must fail and leave an error line in
		/// the log.
		/// </summary>
		[Fact]
		public async Task MessageSenderAndReceiverCarryWorkThroughTheJobQueue()
		{
			var jobId = StorageAccount.NewId("job");
			var logFile = StorageAccount.TempFile();
			using (var logger = new FileLogger(logFile))
			{
				// The job queue name below is built from "work" and this job id, and the sender is
				// given the same job id. That is how "work" in the calls further down meets this
				// queue.
				var factory = new AzureTableStorageServiceFactory(new StorageConnectionStringResolver(), logger);
				// The sender does not create queues, so the queue of the job is made first.
				factory.CreateMessageQueue<ScheduleWorkMessage>(MessageQueueHelper.GetJobMessageQueueName("work", jobId), willReceiveMessages: false);
				var messages = new MessageSenderAndReceiver(logger);
				messages.SetStorageService(factory);
				messages.SetJobId(jobId);

				await messages.SendMessageAsync("work", new ScheduleWorkMessage { JobId = jobId, Work = new WorkUnit("wave 3") { Tag = "w3" } });
				var received = await messages.GetMessageAsync<ScheduleWorkMessage>("work");
				Assert.Equal(jobId, received.JobId);
				Assert.Equal("w3", received.Work.Tag);
				// Work must be cast to WorkUnit to read its typed input, here the string it was
				// made with.
				Assert.Equal("wave 3", ((WorkUnit)received.Work).GetInput<string>());
				await messages.CompleteMessageAsync("work", received);
				// After CompleteMessageAsync the message is gone, so the next read gives null
				// rather than the same message again.
				Assert.Null(await messages.GetMessageAsync<ScheduleWorkMessage>("work"));

				// "q" plus 70 letters makes a 71-character name, which the sender rejects with
				// ArgumentException.
				await Assert.ThrowsAsync<ArgumentException>(() => messages.SendMessageAsync("q" + new string('a', 70), new ScheduleWorkMessage()));
				factory.DeleteMessageQueue(MessageQueueHelper.GetJobMessageQueueName("work", jobId));
			}

			// The file is read only after the using block has disposed the logger, so the logged
			// error is in it.
			Assert.Contains("ERROR - The queue name", File.ReadAllText(logFile));
			File.Delete(logFile);
		}

		[Fact]
		public async Task FilteredLoggerPassesOnlyLevelsUpToTheMaximum()
		{
			var logFile = StorageAccount.TempFile();
			// A log of an earlier run, longer than the new one, is replaced.
			File.WriteAllText(logFile, new string('x', 300) + "\nold\n");
			// MaxLogLevel is static and shared by every logger. The old value is kept so the
			// finally block can restore it for other tests.
			var level = LogHelper.MaxLogLevel;
			LogHelper.MaxLogLevel = TraceLevel.Warning;
			try
			{
				using (var logger = new FilteredLogger(new FileLogger(logFile)))
				{
					logger.LogInformation("src", "hidden");
					logger.LogWarning("src", "shown");
					await logger.LogErrorAsync("src", "failed");
				}
			}
			finally
			{
				LogHelper.MaxLogLevel = level;
			}

			var lines = File.ReadAllLines(logFile);
			File.Delete(logFile);
			// Exactly two lines means the 300-character line and "old" from the earlier content
			// are both gone.
			Assert.Equal(2, lines.Length);
			Assert.EndsWith("\tsrc:\tWARNING - shown", lines[0]);
			Assert.EndsWith("\tsrc:\tERROR - failed", lines[1]);
			Assert.Throws<ArgumentNullException>(() => new FilteredLogger(null));
		}

		[Fact]
		public void SettingsHelperFillsWorkerSettingsFromCommandLineAndEnvironment()
		{
			// The arguments mix "/", "-" and "--" prefixes, "=" and a separate value, a flag
			// without a value, and a name the settings type does not have.
			var args = new[] { "/JobId=job-7", "-BatchNumber", "3", "--LaunchDebugger", "/Unknown=x" };
			var settings = SettingsHelper.FromCommandLine<FlowModelWorkerSettings>(args);

			Assert.Same(args, settings.CommandLineArguments);
			Assert.Equal("job-7", settings.JobId);
			Assert.Equal(3, settings.BatchNumber);
			Assert.True(settings.LaunchDebugger);
			Assert.Equal(3, settings.MaxLogLevel);
			Assert.Null(settings.WorkerPath);
			// MaxLogLevel comes out as 3 though it was never given. WorkerPath (null) and the
			// unknown name are left out, and values are quoted.
			Assert.Equal(" /MaxLogLevel='3' /JobId='job-7' /BatchNumber='3' /LaunchDebugger='True'", SettingsHelper.ToCommandLine(settings, true));

			var again = SettingsHelper.FromCommandLine<FlowModelWorkerSettings>(SettingsHelper.ToSettingsArray(settings));
			Assert.Equal(settings.BatchNumber, again.BatchNumber);

			// Each name is taken by dropping the entry's first character and everything from its
			// first '='. The names are collected before ToEnvironment so the finally block can
			// clear the variables under the same names.
			var names = SettingsHelper.ToSettingsArray(settings).Select(a => a.Substring(1, a.IndexOf('=') - 1)).ToArray();
			SettingsHelper.ToEnvironment(settings);
			try
			{
				var fromEnvironment = SettingsHelper.FromEnvironment<FlowModelWorkerSettings>();
				Assert.Equal("job-7", fromEnvironment.JobId);
				Assert.True(fromEnvironment.LaunchDebugger);
			}
			finally
			{
				foreach (var name in names)
				{
					// Setting a variable to null removes it from the process, so later tests do
					// not read these values.
					Environment.SetEnvironmentVariable(name, null);
				}
			}
		}

		[Fact]
		public void StoredWorkItemJsonBindsOnlyFlowModelTypes()
		{
			// The item JSON is written from a stored entity wrapping a WorkUnit whose input is a
			// Wave.
			var json = new FlowModelItemEntity(new WorkUnit(new Wave { Height = 2 }) { Tag = "w2" }).ExtractWorkItemContentAsJson();
			var unit = Assert.IsType<WorkUnit>(FlowModelReader.Read<WorkItem>(json));
			Assert.Equal("w2", unit.Tag);
			Assert.Equal(2, unit.GetInput<Wave>().Height);

			// A top-level $type naming a test type is refused with JsonSerializationException,
			// even though Wave reads fine as WorkUnit input.
			var other = "{\"$type\":\"" + typeof(Wave).FullName + ", SesamWindManager.Tests\",\"Height\":1}";
			Assert.Throws<JsonSerializationException>(() => FlowModelReader.Read<object>(other));
		}

		/// <summary>
		/// This subclass exists only to reach the protected static DeserializeObjectFromJson from
		/// the tests.
		/// </summary>
		private class FlowModelReader : StorageFlowModelService
		{
			public static T Read<T>(string json) => DeserializeObjectFromJson<T>(json);
		}
	}
}
