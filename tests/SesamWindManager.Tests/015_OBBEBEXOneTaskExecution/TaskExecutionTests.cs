/*
 * Checks task execution at the job level. Jobs queued through a client run on the shared task
 * processor and report Completed, Faulted or Aborted. An external program runs in a working
 * directory, and a non-zero exit code fails. A priority queue orders its items, and the job
 * serialization helper round trips events while keeping only value attachments. The processor is
 * started in the first test and terminated in finally, and the TaskProcessor collection keeps the
 * other tests that use it from running at the same time.
 */
using System;
using System.IO;
using System.Threading;
using OBBEBEX.One.TaskExecution;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using OBBEBEX.One.TaskExecution.Utilities;
using Weldetec.TaskExecution;
using Xunit;

namespace SesamWindManager.Tests.TaskExecution
{
    [Collection("TaskProcessor")]
    public class TaskExecutionTests
    {
        [Fact]
        public void QueuedJobs_RunOnTheTaskProcessor_AndReportTheirState()
        {
            TaskProcessor.Start();
            try
            {
                var client = new TaskExecutionClient();
                var ran = 0;
                // The action counts its runs, so ran = 1 after Wait shows the job executed exactly
                // once.
                var ok = new TaskExecutionJob(new ExecuteActionTask(() => ran++), new object());
                client.QueueJob(ok, false);
                Assert.True(client.Wait(ok).JobHasCompleted);
                Assert.Equal(1, ran);
                Assert.Equal(TaskExecutionJobState.Completed, client.GetJobState(ok.JobId));
                Assert.Same(ok, client.GetJob(ok.JobId));

                // A throwing action makes Wait throw TaskExecutionException and leaves the job
                // Faulted.
                var bad = new TaskExecutionJob(new ExecuteActionTask(() => throw new InvalidOperationException("boom")), new object());
                client.QueueJob(bad, false);
                Assert.Throws<TaskExecutionException>(() => client.Wait(bad));
                Assert.Equal(TaskExecutionJobState.Faulted, client.GetJobState(bad.JobId));

                var gate = new ManualResetEventSlim();
                var started = new ManualResetEventSlim();
                // started tells the test that the job is executing before it sends Suspend, Resume
                // and Abort. The action then waits on gate, for at most 10 s, until the test opens
                // it. After that the job must end as Aborted, and Wait is called with false while
                // the state is checked separately.
                var blocked = new TaskExecutionJob(new ExecuteActionTask(() => { started.Set(); gate.Wait(10000); }), new object());
                client.QueueJob(blocked, false);
                Assert.True(started.Wait(10000));
                client.Suspend(blocked.JobId);
                client.Resume(blocked.JobId);
                client.Abort(blocked.JobId);
                gate.Set();
                client.Wait(blocked, false);
                Assert.Equal(TaskExecutionJobState.Aborted, client.GetJobState(blocked.JobId));
            }
            finally
            {
                // Runs even when an assertion fails, so the processor does not stay running into
                // later tests.
                TaskProcessor.Terminate(false);
                // Terminate empties the pool; its default processor is put back for the tests
                // that start the processors after this one.
                TaskProcessor.Count = 1;
            }
        }

        [Fact]
        public void ExecuteProgram_RunsAProcessAndFailsOnNonZeroExit()
        {
            var dir = Directory.CreateTempSubdirectory().FullName;
            // Runs through /bin/sh, so this test needs a Unix shell. The file written in
            // WorkingDirectory shows that the process ran there and that Execute waited through
            // the 0.5 s sleep. Exit code 3 must raise ApplicationException.
            new ExecuteProgram { Program = "/bin/sh", Arguments = "-c \"sleep 0.5; echo done > out.txt\"", WorkingDirectory = dir, ProgramName = "sh" }
                .Execute(new BasicTaskExecutionContext());
            Assert.Equal("done", File.ReadAllText(Path.Combine(dir, "out.txt")).Trim());
            Assert.Throws<ApplicationException>(() =>
                new ExecuteProgram { Program = "/bin/sh", Arguments = "-c \"sleep 0.5; exit 3\"", WorkingDirectory = dir, ProgramName = "sh" }
                    .Execute(new BasicTaskExecutionContext()));
        }

        [Fact]
        public void PrioritizedQueue_TakesHighestPriorityFirstAndTiesInOrder()
        {
            // Higher priority comes out first, equal priorities come out in insertion order, and
            // an empty queue returns null.
            var q = new PrioritizedQueue<string>();
            q.Add(1, "low");
            q.Add(5, "high1");
            q.Add(5, "high2");
            Assert.Equal(3, q.Count);
            Assert.Equal("high1", q.Dequeue());
            Assert.Equal("high2", q.Dequeue());
            Assert.Equal("low", q.Dequeue());
            Assert.Null(q.Dequeue());
        }

        [Fact]
        public void JobSerializationHelper_RoundTripsAnEvent()
        {
            var helper = new JobSerializationHelper();
            var e = new TaskExecutionEvent { JobId = Guid.NewGuid(), JobState = TaskExecutionJobState.Executing, Message = "running", Progress = 0.25 };
            var ms = new MemoryStream();
            // The test does not rewind ms between Serialize and Deserialize.
            helper.Serialize(e, ms);
            var back = helper.Deserialize<TaskExecutionEvent>(ms);
            Assert.Equal(e.JobId, back.JobId);
            Assert.Equal(TaskExecutionJobState.Executing, back.JobState);
            Assert.Equal("running", back.Message);
        }

        [Fact]
        public void JobSerializationHelper_ReadsAValueAttachmentButCreatesNoOtherType()
        {
            var helper = new JobSerializationHelper();
            var ms = new MemoryStream();
            // A string attachment comes back unchanged, while a Version attachment comes back
            // null, because the helper does not create that type from the stream.
            helper.Serialize(new TaskExecutionEvent { Message = "running", Attachment = "wave 3" }, ms);
            Assert.Equal("wave 3", helper.Deserialize<TaskExecutionEvent>(ms).Attachment);

            ms = new MemoryStream();
            helper.Serialize(new TaskExecutionEvent { Message = "running", Attachment = new Version() }, ms);
            Assert.Null(helper.Deserialize<TaskExecutionEvent>(ms).Attachment);
        }
    }
}
