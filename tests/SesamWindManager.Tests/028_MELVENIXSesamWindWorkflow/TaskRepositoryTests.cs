/*
 * Checks which tasks the named chains from the task repository run for a load case. Each chain's
 * task tree is walked with the switches the load case sets, and the resulting ordered list of task
 * names is compared with the expected one. Framework tasks are told apart by the journal file
 * number they use, so chains built for several framework files can be checked. The last test
 * covers registering a definition at run time and looking up an unknown name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALDALOR.Sesam.Wind.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel.Contexts;
using MELVENIX.Sesam.Wind.Workflow;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using SesamWindModel;
using Xunit;

namespace SesamWindManager.Tests.Workflow
{
    public class TaskRepositoryTests
    {
        /// <summary>
        /// The names of the tasks the chain runs for the load case, in order.
        /// </summary>
        private static List<string> TasksRun(IExecutableTask task, SesamWindLoadcase lc)
        {
            // Composites are flattened in sub-task order, conditionals follow only the branch
            // their condition picks for this load case, and any other task counts as a leaf.
            switch (task)
            {
                case CompositeExecutableTask composite:
                    return composite.SubTasks.SelectMany(t => TasksRun(t, lc)).ToList();
                case ConditionalTask<SesamWindLoadcase> conditional:
                    var branch = conditional.If(lc) ? conditional.Then : conditional.Else;
                    // A missing branch adds nothing, so a switched-off optional step just drops
                    // out of the list.
                    return branch == null ? new List<string>() : TasksRun(branch, lc);
                case GALDALOR.Sesam.Wind.ExecutionModel.FrameworkTask framework:
                    // Every framework task has the same type, so the journal file number is the
                    // only way to tell them apart in the list.
                    return new List<string> { $"FrameworkTask{framework.NumberOfFrameworkJnlFileToUse}" };
                default:
                    return new List<string> { task.GetType().Name };
            }
        }

        /// <summary>
        /// Each test starts from this load case and sets only the switches it cares about.
        /// </summary>
        private static SesamWindLoadcase LoadCase() => new SesamWindLoadcase
        {
            Model = new SesamWindExtensionSetUp { ProjectSettings = new SesamWindExtensionSetUpProjectSettings() },
        };

        [Fact]
        public void WaveWindChains_RunTheStepsTheLoadCaseSwitchesOn()
        {
            var lc = LoadCase();
            lc.RunWajac = true;
            lc.RunSestra = true;
            lc.RunFramework = true;
            lc.RunCleanUp = true;
            // Asking for 2 gives framework tasks numbered 0 to 2, while the lookup without a
            // number below gives only number 0.
            var fixedChain = TaskRepository.GetTaskDefinition("WaveWindLoadCaseAnalysisTask", 2).TaskModel;
            Assert.Equal(new[] { "WajacTask", "SestraTask", "FrameworkTask0", "FrameworkTask1", "FrameworkTask2", "CleanUpTask" }, TasksRun(fixedChain, lc));

            // Multiple loads files take the MLF Sestra; the wind merge runs when switched on.
            lc.UseMultipleLoadsFiles = true;
            lc.RunMerger = true;
            // With clean-up off, the chain ends at the framework step, and the MLF Sestra takes
            // the place of the plain Sestra after the wind merge.
            lc.RunCleanUp = false;
            Assert.Equal(new[] { "WajacTask", "WindMergeTask", "MLFSestraTask", "FrameworkTask0" },
                TasksRun(TaskRepository.GetTaskDefinition("WaveWindLoadCaseAnalysisTask").TaskModel, lc));

            lc.UseMultipleLoadsFiles = false;
            lc.RunMerger = false;
            lc.RunGensod = true;
            lc.RunSplice = true;
            // In the pile-soil chain, Gensod and Splice sit between Wajac and the framework step,
            // and Sestra is off here, so it does not appear.
            lc.RunSestra = false;
            Assert.Equal(new[] { "WajacTask", "GensodTask", "SpliceTask", "FrameworkTask0" },
                TasksRun(TaskRepository.GetTaskDefinition("WaveWindLoadCasePileSoilAnalysisTask").TaskModel, lc));
        }

        [Fact]
        public void FloatingChains_UseSesamCore_WhenTheLoadCaseHasSesamCoreInput()
        {
            var lc = LoadCase();
            lc.RunFloatingWasimSetup = lc.RunFloatingWasimSolve = lc.RunFloatingWasimSnapshots = lc.RunFloatingWasimStru = true;
            lc.RunSestra = true;
            lc.RunFramework = true;
            var chain = TaskRepository.GetTaskDefinition("FloatingAnalysisTask").TaskModel;
            Assert.Equal(new[] { "WasimSetupTask", "WasimSolveTask", "WasimSnapshotsTask", "WasimStruTask", "SestraTask", "FrameworkTask0" }, TasksRun(chain, lc));

            // Once SesamCore input is present, the Sestra and framework steps are expected to be
            // replaced by one SesamCore fatigue task after the Wasim steps.
            lc.SesamCoreInput = new SesamCoreContext();
            Assert.Equal(new[] { "WasimSetupTask", "WasimSolveTask", "WasimSnapshotsTask", "WasimStruTask", "SesamCoreFatigueAnalysisTask" }, TasksRun(chain, lc));

            lc.RunSestra = false;
            // With Sestra off, the SesamCore branch is expected to end with post-processing
            // instead.
            Assert.Equal("SesamCorePostprocessingTask", TasksRun(chain, lc).Last());
        }

        [Fact]
        public void SuperElementChain_RunsTheCalmSeaAndEigenvalueCasesBeforeTheWaveLoadCase()
        {
            var lc = LoadCase();
            lc.RunCalmSeaGravityBHawCLoadCase = true;
            lc.RunBHawCEigenvalueLoadCase = true;
            lc.CreateWaveHeightFileLoadCase = lc.RunWajac = lc.RunConversionToBHawC = lc.RunSestra = true;
            // The calm-sea gravity case and its Sestra run, then the eigenvalue case, must all
            // come before the Wajac and Sestra runs for the wave load case.
            Assert.Equal(new[] { "CalmSeaGravityBHawCLoadCaseTask", "SestraCalmSeaGravityBHawCLoadCaseTask", "SestraBHawCEigenValueLoadCaseTask", "WajacForBHawCTask", "SestraForBHawCTask" },
                TasksRun(TaskRepository.GetTaskDefinition("SuperElementLoadCaseAnalysisTask", 0).TaskModel, lc));
        }

        [Fact]
        public void AnAddedDefinition_IsFoundByName_AndAnUnknownNameIsRefused()
        {
            // The factory is stored with the name and description, and the lookup below returns
            // the task it builds.
            TaskRepository.AddTaskDefinition("TestDownloadTask", "downloads", () => new ExecuteActionTask(() => { }));
            var definition = TaskRepository.GetTaskDefinition("TestDownloadTask");
            Assert.Equal("downloads", definition.Description);
            Assert.IsType<ExecuteActionTask>(definition.TaskModel);

            // An unregistered name throws ArgumentException instead of returning null.
            Assert.Throws<ArgumentException>(() => TaskRepository.GetTaskDefinition("NoSuchTask"));
        }
    }
}
