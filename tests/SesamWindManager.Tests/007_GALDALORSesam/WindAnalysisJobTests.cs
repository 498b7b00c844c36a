/*
 * Runs a wind analysis job from start to finish. Each test builds a load case with its own working
 * folder inside a new temporary project, wraps one task in a WindAnalysisJob, runs it, and then
 * checks the final job state, the files left in the working folder and the state recorded on the
 * load case. Tests that run work call TaskProcessor.Start first. The xUnit collection attribute
 * groups these tests so they share that processor and do not run in parallel with each other. Two
 * helper types let a test run a named program and see which applications a finder was asked for.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using GALDALOR.Sesam.Wind.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel.Contexts;
using GALDALOR.Sesam.Wind.ExecutionModel.Tasks;
using OBBEBEX.One.TaskExecution;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using SesamWindModel;
using Xunit;

namespace SesamWindManager.Tests.GALDALORSesam
{
    [Collection("TaskProcessor")]
    public class WindAnalysisJobTests
    {
        /// <summary>
        /// A task that runs the Sesam program named by the application through the version
        /// manager, after recording itself in ApplicationsUsed.xml, as the Sesam program tasks do.
        /// </summary>
        private class ProgramTask : GALDALOR.Sesam.ExecutionModel.SesamExecutableTask<SesamWindLoadcase>
        {
            public ProgramTask(string application)
            {
                Application = application;
                Name = "Run " + application;
            }

            /// <summary>
            /// The base setup runs first. The version record is then written into the load case's
            /// working folder, and the failing-program test expects that record to exist after the
            /// job ends Faulted.
            /// </summary>
            protected override void PreExecute(IScope scope, object context)
            {
                base.PreExecute(scope, context);
                // The context must be the load case; any other object makes this cast throw
                // InvalidCastException.
                var lc = (SesamWindLoadcase)context;
                WriteApplicationVersionUsedToDisk(lc, lc.WorkingDirectory);
            }
        }

        /// <summary>
        /// Looks programs up in a local folder laid out as
        /// folder/applicationId/versionFolder/executable, and records every application id it is
        /// asked for, in order.
        /// </summary>
        private class FolderApplicationFinder : IApplicationFinder
        {
            private readonly string folder;

            public FolderApplicationFinder(string folder)
            {
                this.folder = folder;
            }

            public List<string> Asked { get; } = new List<string>();

            public string FindApplicationExecutable(string applicationId, string versionId, string executableName = null)
            {
                Asked.Add(applicationId);
                // Single throws unless the application folder holds exactly one subfolder. The
                // executable name defaults to the application id, so asking for id A with no name
                // gives folder/A/v/A.
                return Path.Combine(Directory.GetDirectories(Path.Combine(folder, applicationId)).Single(), executableName ?? applicationId);
            }

            /// <summary>
            /// Every application reports the same fixed version, whatever its id.
            /// </summary>
            public string FindApplicationVersion(string applicationId) => "10.0.0";
        }

        /// <summary>
        /// CreateDirectory does not fail if LC1 already exists. The load case gets fresh unique
        /// ids, empty project settings and a combination named LC1.
        /// </summary>
        internal static SesamWindLoadcase LoadCase(string project)
        {
            var workingDirectory = Directory.CreateDirectory(Path.Combine(project, "LC1")).FullName;
            return new SesamWindLoadcase
            {
                ProjectDirectory = project,
                WorkingDirectory = workingDirectory,
                UniqueId = Guid.NewGuid().ToString(),
                Model = new SesamWindExtensionSetUp { ProjectSettings = new SesamWindExtensionSetUpProjectSettings() },
                Combination = new SesamWindExtensionSetUpWaveWindCombination { Name = "LC1", UniqueId = Guid.NewGuid().ToString() },
            };
        }

        /// <summary>
        /// The definition's factory returns the same task instance every time it is called. The job
        /// is bound to the load case's combination.
        /// </summary>
        private static WindAnalysisJob Job(IExecutableTask task, SesamWindLoadcase lc)
        {
            return new WindAnalysisJob(new WindAnalysisTaskDefinition("Test", "test chain", () => task), lc.Combination, lc);
        }

        [Fact]
        public void RunLoadCaseAnalysis_RunsTheChainOnTheTaskProcessor_AndReportsTheStates()
        {
            TaskProcessor.Start();
            var project = Directory.CreateTempSubdirectory().FullName;
            var lc = LoadCase(project);
            File.WriteAllText(Path.Combine(lc.WorkingDirectory, "old.tmp"), "x");
            File.WriteAllText(Path.Combine(lc.WorkingDirectory, "keep.txt"), "x");
            // Only *.tmp files are marked for deletion, with an empty second list, so the cleanup
            // should remove old.tmp and leave keep.txt in place.
            lc.CleanUpData = new CleanUpContext { CleanUpSpecifications = new List<DeleteSpecification> { new DeleteSpecification(new List<string> { "*.tmp" }, new List<string>()) } };
            lc.RunCleanUp = true;

            var job = Job(new CleanUpTask(), lc);
            var states = new List<TaskExecutionJobState>();
            // The handler can run on processor threads, so the list is locked both here and when
            // it is read at the end. Only JobEvent arguments for the JobState property are
            // recorded.
            job.PropertyChanged += (_, e) => { if (e is JobEvent je && e.PropertyName == "JobState") lock (states) states.Add(je.ExecutionEvent.JobState); };

            Assert.True(job.CanRun);
            job.RunLoadCaseAnalysis();
            var last = job.WaitForJobToComplete();

            Assert.Equal(TaskExecutionJobState.Completed, last.JobState);
            Assert.False(File.Exists(Path.Combine(lc.WorkingDirectory, "old.tmp")));
            Assert.True(File.Exists(Path.Combine(lc.WorkingDirectory, "keep.txt")));
            // Running the analysis is expected to set the static load case folder to a
            // PermanentLoads subfolder of the working folder.
            Assert.Equal(Path.Combine(lc.WorkingDirectory, "PermanentLoads"), lc.StaticLoadCaseWorkingDirectory);
            // The job's own JobState and the combination's state can be updated after
            // WaitForJobToComplete returns, so the test polls for up to five seconds before
            // asserting.
            SpinWait.SpinUntil(() => job.JobState == TaskExecutionJobState.Completed, 5000);
            Assert.Equal(AnalysisState.Completed, lc.Combination.AnalysisState);
            lock (states)
            {
                Assert.Contains(TaskExecutionJobState.Completed, states);
            }
        }

        [Fact]
        public void SuppressedEvents_KeepOnlyTheLatest_UntilFlushed()
        {
            var lc = LoadCase(Directory.CreateTempSubdirectory().FullName);
            var job = Job(new CleanUpTask(), lc);
            // While events are suppressed, property changes are held back. The test expects only
            // the latest one (StatusMessage, set after Progress) to be raised on flush, and a
            // second flush to raise nothing.
            job.SuppressEvents = true;
            var seen = new List<string>();
            job.PropertyChanged += (_, e) => seen.Add(e.PropertyName);

            job.Progress = 0.3;
            job.StatusMessage = "half way";
            Assert.Empty(seen);

            job.FlushLatestEvent();
            Assert.Equal(new[] { "StatusMessage" }, seen);
            job.FlushLatestEvent();
            Assert.Single(seen);
        }

        [Fact]
        public void RunLoadCaseAnalysis_RejectsALoadCaseWithoutAProjectFolder()
        {
            var lc = LoadCase(Directory.CreateTempSubdirectory().FullName);
            // The project now points at a folder that was never created. This must make CanRun
            // false and make RunLoadCaseAnalysis throw instead of queueing the job.
            lc.ProjectDirectory = Path.Combine(lc.ProjectDirectory, "missing");
            var job = Job(new CleanUpTask(), lc);

            Assert.False(job.CanRun);
            Assert.Throws<InvalidOperationException>(job.RunLoadCaseAnalysis);
        }

        [Fact]
        public void Cancel_AbortsTheRunningJob()
        {
            TaskProcessor.Start();
            var lc = LoadCase(Directory.CreateTempSubdirectory().FullName);
            var started = new ManualResetEventSlim();
            // The action checks for suspend or abort every 50 ms, for at most 200 rounds (about 10
            // seconds). Each check gives Cancel a point at which to stop the run.
            var job = Job(new ExecuteActionTask<SesamWindLoadcase>((scope, _) =>
            {
                started.Set();
                for (var i = 0; i < 200; i++)
                {
                    scope.CheckIfSuspendOrAbort();
                    Thread.Sleep(50);
                }
            }), lc);

            job.RunTask();
            // Cancel is called only after the action has signalled that it started, so the test
            // aborts a running job rather than a queued one.
            Assert.True(started.Wait(10000));
            job.Cancel();
            var last = job.WaitForJobToComplete();

            Assert.Equal(TaskExecutionJobState.Aborted, last.JobState);
        }

        [Fact]
        public void AProgramThatFails_FaultsTheJob_WithItsExitCode_AfterItIsRecordedInApplicationsUsed()
        {
            TaskProcessor.Start();
            SesamProgramsFolder.Install();
            var lc = LoadCase(Directory.CreateTempSubdirectory().FullName);

            // No SESTRA.INP in the working folder: the Sestra stand-in stops with exit code 1.
            var job = Job(new ProgramTask("Sestra"), lc);
            job.RunLoadCaseAnalysis();
            // A faulted job comes out of WaitForJobToComplete as a TaskExecutionException that
            // carries the final execution event.
            var error = Assert.Throws<TaskExecutionException>(() => job.WaitForJobToComplete());

            Assert.Equal(TaskExecutionJobState.Faulted, error.ExecutionEvent.JobState);
            // The exit code text may be in either the error info or the event message, so the two
            // are joined. A null ErrorInfo adds an empty string to the join.
            Assert.Contains("exit code 1", error.ExecutionEvent.ErrorInfo?.Message + error.ExecutionEvent.Message);
            SpinWait.SpinUntil(() => job.JobState == TaskExecutionJobState.Faulted, 5000);
            Assert.Equal(TaskExecutionJobState.Faulted, job.JobState);
            Assert.Contains("*** ERROR", File.ReadAllText(Path.Combine(lc.WorkingDirectory, "SESTRA.LIS")));
            // The version record written in PreExecute is still there after the failure.
            Assert.Contains("Sestra", File.ReadAllText(Path.Combine(lc.WorkingDirectory, "ApplicationsUsed.xml")));
        }

        [Fact]
        public void InTheCloud_TheApplicationFinderNamesTheProgram()
        {
            TaskProcessor.Start();
            var programs = SesamProgramsFolder.Install();
            // This clears the variable for the whole process, not just this test. The static
            // finder set below is shared as well, and the finally block resets the finder but not
            // the variable.
            Environment.SetEnvironmentVariable("SESAM_AVM_FOLDER", null);
            var finder = new FolderApplicationFinder(programs);
            GALDALOR.Sesam.ExecutionModel.SesamWindExecutableContext.CurrentApplicationFinder = finder;
            try
            {
                var lc = LoadCase(Directory.CreateTempSubdirectory().FullName);
                // The input and model files are written as given for the program to read. The test
                // expects a result file named after the model prefix to appear.
                File.WriteAllText(Path.Combine(lc.WorkingDirectory, "SESTRA.INP"), "SUPE 1\nMODEL pile_\nRESU pile_\nEND\n");
                File.WriteAllText(Path.Combine(lc.WorkingDirectory, "pile_T1.FEM"),
                    "GCOORD    1.00000000E+00  0.00000000E+00  0.00000000E+00 -1.00000000E+01\n" +
                    "GCOORD    2.00000000E+00  0.00000000E+00  0.00000000E+00  0.00000000E+00\n" +
                    "GELMNT1   1.00000000E+00  1.00000000E+00  1.50000000E+01  0.00000000E+00\n" +
                    "          1.00000000E+00  2.00000000E+00  0.00000000E+00  0.00000000E+00\n");

                var job = Job(new ProgramTask("Sestra"), lc);
                job.RunLoadCaseAnalysis();
                Assert.Equal(TaskExecutionJobState.Completed, job.WaitForJobToComplete().JobState);
                // Exactly one lookup is expected, for the one program run.
                Assert.Equal(new[] { "Sestra" }, finder.Asked);
                Assert.True(File.Exists(Path.Combine(lc.WorkingDirectory, "pile_R1.SIN")));
            }
            finally
            {
                // Resets the shared static finder so later tests in the collection do not look in
                // this folder.
                GALDALOR.Sesam.ExecutionModel.SesamWindExecutableContext.CurrentApplicationFinder = null;
            }
        }
    }
}
