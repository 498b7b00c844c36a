/*
 * Builds small monopile projects on disk, runs them through the task processor's wind analysis
 * jobs and checks the files each job leaves. Shared helpers write the structure file as
 * fixed-width cards, round-trip the workspace through XML and assemble a SesamWindLoadcase whose
 * Run flags choose the steps. Each test then changes that load case before handing it to Run,
 * which starts the job and waits for it. Results are read back from the working directory, its
 * Framework0 subfolder and ApplicationsUsed.xml under InitialWorkingDirectory. Every builder
 * starts the task processor and installs the programs folder before touching the project. The
 * TaskProcessor collection keeps xUnit from running these tests in parallel with each other.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using GALDALOR.Sesam.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel.Contexts;
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.Workflow;
using OBBEBEX.One.TaskExecution;
using SesamWindModel;
using Xunit;

namespace SesamWindManager.Tests.GALDALORSesam
{
    [Collection("TaskProcessor")]
    public class EndToEndTests
    {
        /// <summary>
        /// Formats one card as fixed-width text. The identifier is left-justified in 8 columns,
        /// then the values follow four to a line in 16-column E-notation fields, and later lines
        /// start with 8 blanks. For example, Card("GELMNT1", 1, 1, 15, 0, 1, 2) has six values, so
        /// it writes two rows, the second holding 1, 2 and two zero fillers.
        /// </summary>
        private static string Card(string ident, params double[] values)
        {
            var lines = new List<string>();
            // The row count is the number of values divided by four, rounded up: 3 values give one
            // row and 6 give two. Math.Max with 1 still writes one row of four zeros when no
            // values are given.
            for (var row = 0; row * 4 < Math.Max(values.Length, 1); row++)
            {
                // Indexes past the last value pad the final row with 0. The invariant culture
                // keeps the decimal point a dot, so 1 becomes 1.00000000E+00, right-aligned in 16
                // columns.
                var fields = Enumerable.Range(row * 4, 4).Select(i => (i < values.Length ? values[i] : 0).ToString("0.00000000E+00", CultureInfo.InvariantCulture).PadLeft(16));
                lines.Add((row == 0 ? ident : string.Empty).PadRight(8) + string.Concat(fields));
            }

            // Rows are joined with \n alone and no newline follows the last one, so callers add
            // the final newline.
            return string.Join("\n", lines);
        }

        /// <summary>
        /// A vertical monopile of five elements from 30 m below to 10 m above the sea surface, its
        /// base fixed (1) or prescribed (2).
        /// </summary>
        internal static void WriteStructureFile(string path, int baseFixCode = 1)
        {
            var cards = new List<string> { Card("IDENT", 1, 1, 3) };
            // Node z runs from -30 in 8 m steps (-30, -22, -14, -6, 2, 10), so node 1 is the base
            // and node 6 the top.
            for (var node = 1; node <= 6; node++)
            {
                cards.Add(Card("GCOORD", node, 0, 0, -30 + (node - 1) * 8));
                cards.Add(Card("GNODE", node, node, 6, 123456));
            }

            // Element e joins nodes e and e+1, which gives five elements of 8 m each.
            for (var element = 1; element <= 5; element++)
            {
                cards.Add(Card("GELMNT1", element, element, 15, 0, element, element + 1));
            }

            // All six fields after node 1 take baseFixCode, so the base is set as a whole.
            cards.Add(Card("BNBCD", 1, 6, baseFixCode, baseFixCode, baseFixCode, baseFixCode, baseFixCode, baseFixCode));
            // The tower interface at the top is a supernode.
            cards.Add(Card("BNBCD", 6, 6, 4, 4, 4, 4, 4, 4));
            cards.Add(Card("IEND", 0));
            // Any existing file at path is overwritten; the seismic test relies on this to swap
            // the base code in an already built project.
            File.WriteAllText(path, string.Join("\n", cards) + "\n");
        }

        /// <summary>
        /// Writes the workspace file of a project with one combination and reads it back, as the
        /// program opens a workspace.
        /// </summary>
        private static SesamWindExtensionSetUp Workspace(string project, SesamWindExtensionSetUp model)
        {
            // Any workspace.xml already in the project is replaced.
            var path = Path.Combine(project, "workspace.xml");
            var serializer = new XmlSerializer(typeof(SesamWindExtensionSetUp));
            using (var writer = File.CreateText(path))
            {
                serializer.Serialize(writer, model);
            }

            using var reader = File.OpenText(path);
            // Deserializing builds a new object graph, so the returned model holds copies and not
            // the combination object the caller built. Callers must re-read WaveWindCombination[0]
            // from the result.
            return (SesamWindExtensionSetUp)serializer.Deserialize(reader);
        }

        /// <summary>
        /// The fatigue damage of element 1 in Framework's damage listing of the load case.
        /// </summary>
        private static double LowestElementDamage(SesamWindLoadcase lc)
        {
            // Single throws unless exactly one line starts with "E1 ", so a missing listing or a
            // repeated row fails the test here.
            var damage = File.ReadLines(Path.Combine(lc.WorkingDirectory, "Framework0", "FATDAM.TXT")).Single(l => l.StartsWith("E1 "));
            // The line is split on single spaces, so the sixth field is the damage only while the
            // listing separates its columns by exactly one space.
            return double.Parse(damage.Split(' ')[5], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Runs the job to its end; a failed job fails the test with the job's error.
        /// </summary>
        internal static TaskExecutionEvent Run(WindAnalysisJob job)
        {
            // RunLoadCaseAnalysis starts the job, and WaitForJobToComplete then blocks until its
            // last execution event, which callers check for JobState.
            job.RunLoadCaseAnalysis();
            try
            {
                return job.WaitForJobToComplete();
            }
            catch (TaskExecutionException e)
            {
                // The null-conditional chain keeps the message from throwing when the exception
                // has no event or error info. The job's StatusMessage is appended so the failing
                // step is visible.
                throw new Xunit.Sdk.XunitException($"The job failed: {e.ExecutionEvent?.ErrorInfo?.Message} {e.ExecutionEvent?.Message} {job.StatusMessage}");
            }
        }

        /// <summary>
        /// A fixed-structure FLS load case of a monopile in a new project folder, or the one given,
        /// made from its workspace file; the Sesam programs stand-in is installed and the task
        /// processor started.
        /// </summary>
        internal static SesamWindLoadcase FixedFlsLoadCase(string windInputFile = null, string project = null, string waveHeight = "4")
        {
            TaskProcessor.Start();
            SesamProgramsFolder.Install();
            // Only a null project gets a fresh temporary folder. A given folder is reused, and its
            // structure, WAJAC.INP and workspace files are written again.
            project ??= Directory.CreateTempSubdirectory("fls").FullName;
            WriteStructureFile(Path.Combine(project, "jacket_T1.FEM"));
            WajacInputFile.CopyTemplateWajacInpToFolder(project, "WAJAC.INP", WajacWaveSpecification.Regular);
            var combination = new SesamWindExtensionSetUpWaveWindCombination
            {
                Name = "DLC1", UniqueId = Guid.NewGuid().ToString(), Selected = true, SeaStateFileNumber = 0,
                WaveHeight = waveHeight, ZeroCrossingPeriod = "8", SeastatsSimulationLength = 20, WindInputFile = windInputFile,
            };
            var model = Workspace(project, new SesamWindExtensionSetUp
            {
                Version = "4.3",
                ProjectSettings = new SesamWindExtensionSetUpProjectSettings
                {
                    StructureType = StructureType.Fixed, WorkflowType = WorkflowType.SuperelementSequential, WorkspaceType = WorkspaceType.FLS,
                    StructureFile = "jacket_T1.FEM", Depth = 30, TimeStep = 0.5, TimeIncrement = 0.5, OutputPostProcessingTimeIncrement = 0.5,
                    SeastatsSimulationLength = 20,
                },
                WaveWindCombination = new[] { combination },
            });
            // The load case must hold the deserialized combination so that later edits to
            // lc.Combination reach the same object that lc.Model holds.
            combination = model.WaveWindCombination[0];

            // RunMerger follows windInputFile, so without a wind file the merger flag is false.
            // InterfaceNodeExternalNodeNumber 6 is the top node that WriteStructureFile creates.
            var lc = new SesamWindLoadcase
            {
                Model = model, Combination = combination, UniqueId = combination.UniqueId,
                ProjectDirectory = project, WorkingDirectory = Directory.CreateDirectory(Path.Combine(project, "DLC1")).FullName,
                RelativeStructureFilePath = "jacket_T1.FEM",
                RunWajac = true, RunSestra = true, RunFramework = true,
                WajacContext = new WajacExecutionContext { WaveLoadCaseNumber = 1, SeastateSimlength = 20, SmallestWavePeriod = 3, TimeStep = 0.5, Depth = 30 },
                WindMergeData = new WindMergeContext { TimeIncrement = 0.5, FemFileNumber = 1, InterfaceNodeExternalNodeNumber = 6 },
                RunMerger = windInputFile != null,
            };
            return lc;
        }

        [Fact]
        public void FixedStructureFlsLoadCase_RunsWajacSestraAndFramework_AndRecordsThem()
        {
            // The combination names dlc1.wind before the file exists; the file only has to be
            // written before Run.
            var lc = FixedFlsLoadCase("dlc1.wind");
            // A steady 8 kN interface load along x on the tower top (node 6), above the waves.
            File.WriteAllText(Path.Combine(lc.ProjectDirectory, "dlc1.wind"), "# time Fx Fy Fz Mx My Mz\n0 8000 0 0 0 0 0\n20 8000 0 0 0 0 0\n");
            var combination = lc.Combination;
            var job = new WindAnalysisJob(TaskRepository.GetTaskDefinition("WaveWindLoadCaseAnalysisTask"), combination, lc);
            var last = Run(job);

            Assert.Equal(TaskExecutionJobState.Completed, last.JobState);
            // Wajac's wave loads, Sestra's results, and Framework's damage packed for the summary.
            Assert.True(File.Exists(Path.Combine(lc.WorkingDirectory, "jacket_withWave_L1.FEM")));
            Assert.True(File.Exists(Path.Combine(lc.WorkingDirectory, "jacket_R1.SIN")));
            var framework = Path.Combine(lc.WorkingDirectory, "Framework0");
            // The archive name starts with the combination's GUID, so it differs for every project
            // this test builds.
            Assert.True(File.Exists(Path.Combine(framework, $"{combination.UniqueId}_0.fatdam.zip")));
            // Sestra reads the merged wave and wind loads: the top element's utilisation is 8 kN x 8 m / 1e7 Nm.
            Assert.Contains("jacket_withWave_new_", File.ReadAllText(Path.Combine(lc.WorkingDirectory, "SESTRA.INP")));
            // Assert.Contains on the line array needs one whole line equal to this text, so the
            // listing's spacing and number format must match exactly; 8000 N × 8 m = 64000 Nm.
            Assert.Contains("E5 0.0 0.0064", File.ReadAllLines(Path.Combine(framework, "ULS_MCHK1.LIS")));
            // This is a substring search of the raw XML, so it only proves that each name appears
            // somewhere in the file.
            var applications = File.ReadAllText(Path.Combine(lc.InitialWorkingDirectory, "ApplicationsUsed.xml"));
            Assert.Contains("Wajac", applications);
            Assert.Contains("Sestra", applications);
            Assert.Contains("Framework", applications);
        }
    
        /// <summary>
        /// A floating load case of the monopile, coupled to a Bladed run in waves of 2 m amplitude,
        /// in a new project folder made from its workspace file; the Sesam programs stand-in is
        /// installed and the task processor started.
        /// </summary>
        private static SesamWindLoadcase FloatingLoadCase()
        {
            TaskProcessor.Start();
            SesamProgramsFolder.Install();
            // Unlike FixedFlsLoadCase, this builder always uses a new temporary folder.
            var project = Directory.CreateTempSubdirectory("floating").FullName;
            WriteStructureFile(Path.Combine(project, "jacket_T1.FEM"));
            // The floater and mass files only have to exist under the names the project settings
            // give; each holds a single word.
            File.WriteAllText(Path.Combine(project, "floater.ssg"), "floater\n");
            File.WriteAllText(Path.Combine(project, "mass.inp"), "mass\n");
            var combination = new SesamWindExtensionSetUpWaveWindCombination
            {
                Name = "DLC1", UniqueId = Guid.NewGuid().ToString(), Selected = true, SeastatsSimulationLength = 20,
                BladedOutputFilesFolder = "bladed", BladedOutputFilesName = "dlc1",
            };
            var model = Workspace(project, new SesamWindExtensionSetUp
            {
                Version = "4.3",
                ProjectSettings = new SesamWindExtensionSetUpProjectSettings
                {
                    StructureType = StructureType.Floating, WorkflowType = WorkflowType.SuperelementSequential, WorkspaceType = WorkspaceType.FLS,
                    CoupledAnalysisType = CoupledAnalysisType.Bladed, WasimSsgFile = "floater.ssg", WasimMassInputFile = "mass.inp", WasimUseStructureModelFile = true,
                    StructureFile = "jacket_T1.FEM", Depth = 30, Gravity = 9.81, TimeStep = 0.5, TimeIncrement = 0.5, OutputPostProcessingTimeIncrement = 0.5,
                    SeastatsSimulationLength = 20,
                },
                WaveWindCombination = new[] { combination },
            });
            // This re-reads the combination from the deserialized model for the same reason as in
            // FixedFlsLoadCase.
            combination = model.WaveWindCombination[0];
            var lc = new SesamWindLoadcase
            {
                Model = model, Combination = combination, UniqueId = combination.UniqueId,
                ProjectDirectory = project, WorkingDirectory = Directory.CreateDirectory(Path.Combine(project, "DLC1")).FullName,
                RelativeStructureFilePath = "jacket_T1.FEM",
                RunFloatingWasimSetup = true, RunFloatingWasimSolve = true, RunFloatingWasimSnapshots = true, RunFloatingWasimStru = true,
                RunSestra = true, RunFramework = true,
                WindMergeData = new WindMergeContext { TimeIncrement = 0.5, FemFileNumber = 1, InterfaceNodeExternalNodeNumber = 6 },
            };
            // The sea-state file goes into the folder "bladed" under BladedOutputFilesName with
            // one wave component: amplitude 2, period 8, phase 0. Nothing reads it before Run, so
            // writing it after the load case is built is enough.
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(project, "bladed")).FullName, "dlc1.SEA"), "amplitude period phase\n2 8 0\n");
            return lc;
        }

        [Fact]
        public void FloatingLoadCase_RunsTheWasimStepsSestraAndFramework_AndRecordsThem()
        {
            var lc = FloatingLoadCase();
            var combination = lc.Combination;

            var last = Run(new WindAnalysisJob(TaskRepository.GetTaskDefinition("FloatingAnalysisTask"), combination, lc));

            Assert.Equal(TaskExecutionJobState.Completed, last.JobState);
            // Wasim's snapshots and loads, Sestra's results, and Framework's damage.
            Assert.True(File.Exists(Path.Combine(lc.WorkingDirectory, "Wasim_snap_1.txt")));
            Assert.True(File.Exists(Path.Combine(lc.WorkingDirectory, "jacket_L1.FEM")));
            Assert.True(File.Exists(Path.Combine(lc.WorkingDirectory, "jacket_R1.SIN")));
            Assert.True(File.Exists(Path.Combine(lc.WorkingDirectory, "Framework0", $"{combination.UniqueId}_0.fatdam.zip")));
            // The Bladed sea state moves the floater, so the lowest element takes fatigue damage.
            Assert.True(LowestElementDamage(lc) > 0);
            var applications = File.ReadAllText(Path.Combine(lc.InitialWorkingDirectory, "ApplicationsUsed.xml"));
            // Each step is recorded under its own executable name, so all four step names must
            // appear alongside the two later programs.
            foreach (var program in new[] { "Wasim_Setup", "Wasim_Solve", "Wasim_Snapshots", "Wasim_Stru", "Sestra", "Framework" })
            {
                Assert.Contains(program, applications);
            }
        }

        /// <summary>
        /// The Sesam Core input of a hot spot check with the default journal.
        /// </summary>
        private static SesamCoreContext HotSpotCheck(string project)
        {
            // Copies the template journal into the project root under the name that
            // CommandFilePath gives. The JSON lists a single check point.
            FrameworkInputFile.CopyTemplateSesamCoreJnlToFolder(project, "SesamCore_const.jnl");
            File.WriteAllText(Path.Combine(project, "hotspots.json"), "[ { \"CheckPointId\": 1 } ]");
            // CommandFilePath is a bare file name, while ModelFilePath is a full path into the
            // project.
            return new SesamCoreContext
            {
                HotSpotCheckInput = new SesamCoreContext.FatigueCheckInput { CommandFilePath = "SesamCore_const.jnl", ModelFilePath = Path.Combine(project, "hotspots.json") },
            };
        }

        /// <summary>
        /// The moments of an element, one per load case, in a results file.
        /// </summary>
        private static List<double> Moments(string resultsFile, int element)
        {
            var forces = MELVENIX.Sesam.Wind.Helpers.FEMFile.Cards.GetCardsWithName(MELVENIX.Sesam.Wind.Helpers.FEMFile.Cards.ReadCardsFromFile(resultsFile), "RVFORCES");
            // Card values are indexed from zero after the identifier, as Card writes them.
            // Card("RVFORCES", 1, 1, 100, 0, 1000) therefore has element 1 at index 1 and moment
            // 1000 at index 4. The result keeps file order, one value per matching card.
            return forces.Where(c => c[1] == element).Select(c => c[4]).ToList();
        }

        [Fact]
        public void FloatingLoadCaseWithSesamCore_RunsTheWasimStepsAndSestraThroughSesamCore()
        {
            var lc = FloatingLoadCase();
            // Setting SesamCoreInput is the only change from the plain floating test.
            // ApplicationsUsed.xml then records the solver as "Sestra + Sesam Core".
            lc.SesamCoreInput = HotSpotCheck(lc.ProjectDirectory);

            var last = Run(new WindAnalysisJob(TaskRepository.GetTaskDefinition("FloatingAnalysisTask"), lc.Combination, lc));

            Assert.Equal(TaskExecutionJobState.Completed, last.JobState);
            // Sesam Core's results interface holds the response of the lowest element to the waves.
            Assert.Contains(Moments(Path.Combine(lc.WorkingDirectory, "jacket_R1.SIU"), 1), m => m > 0);
            Assert.Contains("Sestra + Sesam Core", File.ReadAllText(Path.Combine(lc.InitialWorkingDirectory, "ApplicationsUsed.xml")));
        }

        [Fact]
        public void FloatingLoadCaseWithSesamCore_InAFolderWhoseNameHasASpace_RunsThroughSesamCore()
        {
            var lc = FloatingLoadCase();
            // The DLC1 folder that FloatingLoadCase created is left unused; results are looked up
            // in the folder whose name has a space.
            lc.WorkingDirectory = Directory.CreateDirectory(Path.Combine(lc.ProjectDirectory, "DLC1 Hs4")).FullName;
            lc.SesamCoreInput = HotSpotCheck(lc.ProjectDirectory);

            var last = Run(new WindAnalysisJob(TaskRepository.GetTaskDefinition("FloatingAnalysisTask"), lc.Combination, lc));

            Assert.Equal(TaskExecutionJobState.Completed, last.JobState);
            Assert.Contains(Moments(Path.Combine(lc.WorkingDirectory, "jacket_R1.SIU"), 1), m => m > 0);
        }

        [Fact]
        public void FloatingPrecompute_WritesTheUnitResponsesIntoThePrecomputeFolder()
        {
            var lc = FloatingLoadCase();
            var wadam = Directory.CreateDirectory(Path.Combine(lc.ProjectDirectory, "wadam")).FullName;
            // The input folder holds a single WADAM1.FEM of three cards, and
            // PrecomputeInputFolderPath below points at this folder.
            File.WriteAllText(Path.Combine(wadam, "WADAM1.FEM"), string.Join("\n", Card("IDENT", 1, 1, 3), Card("WGLOBDEF", 1, 9.81, 1025, 1, 30), Card("IEND", 0)) + "\n");
            lc.Model.General = new SesamWindExtensionSetUpGeneral();
            lc.Model.ProjectSettings.ResponseReconstruction = new SesamWindExtensionSetUpProjectSettingsResponseReconstruction
            {
                PrecomputeInputFolderPath = wadam, PrecomputeSubFolderPath = "precompute",
            };
            // This is an empty context with no hot spot check input, unlike the other tests that
            // call HotSpotCheck.
            lc.SesamCoreInput = new SesamCoreContext();

            var last = Run(new WindAnalysisJob(TaskRepository.GetTaskDefinition("FloatingPrecomputeUnitResponseTask"), lc.Combination, lc));

            Assert.Equal(TaskExecutionJobState.Completed, last.JobState);
            // Every unit response the reconstruction reads is there; the wave bends the lowest element.
            var files = MELVENIX.Sesam.Wind.Helpers.File.PrecomputeFiles.GetPrecomputedUnitResponseFilesAndMessages(lc.Model, lc.ProjectDirectory);
            Assert.Equal(string.Empty, files.Item1);
            // Item2 is the results file read here. Assert.Single requires exactly one moment for
            // element 1 and returns it for the sign check.
            Assert.True(Assert.Single(Moments(files.Item2, 1)) > 0);
        }

        [Fact]
        public void FloatingResponseReconstruction_RebuildsTheResponsesFromTheUnitResponsesAndTheSimaMotions()
        {
            var lc = FloatingLoadCase();
            var precompute = Directory.CreateDirectory(Path.Combine(lc.ProjectDirectory, "precompute")).FullName;
            // Every radiation file plus the diffraction, wave and static files get the same card:
            // element 1 with a moment of 1000 at index 4.
            foreach (var file in MELVENIX.Sesam.Wind.Helpers.File.PrecomputeFiles.RadiationUnitResponsesFiles.Concat(new[] { "DiffractionUnitResponsesR1.SIN", "WaveUnitResponsesR1.SIN", "StaticUnitResponsesR1.SIN" }))
            {
                File.WriteAllText(Path.Combine(precompute, file), string.Join("\n", Card("IDENT", 1, 1, 3), Card("RVFORCES", 1, 1, 100, 0, 1000), Card("IEND", 0)) + "\n");
            }

            File.WriteAllText(Path.Combine(precompute, "ResponseDatabase.json"), "{}");
            var sima = Directory.CreateDirectory(Path.Combine(lc.ProjectDirectory, "sima")).FullName;
            // The motion has a surge Tx of 0 at 0 s and 0.5 at 1 s, with all other motions zero.
            File.WriteAllText(Path.Combine(sima, "dlc1.motion"), "time Tx Ty Tz Rx Ry Rz\n0 0 0 0 0 0 0\n1 0.5 0 0 0 0 0\n");
            File.WriteAllText(Path.Combine(sima, "dlc1.wavecomponents"), "amplitude period phase\n2 8 0\n");
            File.WriteAllText(Path.Combine(sima, "dlc1.force"), "time force\n");
            lc.Combination.SimaOutputFilesFolder = sima;
            lc.Combination.SimaOutputFilesName = "dlc1";
            // This replaces the settings object. PrecomputeSubFolderPath "precompute" names the
            // folder created under the project above.
            lc.Model.ProjectSettings.ResponseReconstruction = new SesamWindExtensionSetUpProjectSettingsResponseReconstruction
            {
                PrecomputeSubFolderPath = "precompute", WasimSolveSimaUseWaveComponentsElevationFile = true,
            };
            lc.SesamCoreInput = HotSpotCheck(lc.ProjectDirectory);

            var last = Run(new WindAnalysisJob(TaskRepository.GetTaskDefinition("FloatingAnalysisResponseReconstructionTask"), lc.Combination, lc));

            Assert.Equal(TaskExecutionJobState.Completed, last.JobState);
            // At 0 s the 2 m wave crest alone; at 1 s the wave, 2 cos(45°) m, and the 0.5 m surge.
            var moments = Moments(Path.Combine(lc.WorkingDirectory, "jacket_R1.SIU"), 1);
            // Worked values: 2 × 1000 = 2000 at 0 s, and 1000 × (1.41421 + 0.5) ≈ 1914.21 at 1 s.
            // The comparer allows 1e-3, and the sequence must hold exactly these two moments in
            // this order.
            Assert.Equal(new[] { 2000, 1000 * (Math.Sqrt(2) + 0.5) }, moments, (a, b) => Math.Abs(a - b) < 1e-3);
        }

        [Fact]
        public void WindMerge_AddsTheInterfaceLoadsToTheWaveLoads()
        {
            var lc = FixedFlsLoadCase("dlc1.wind");
            // Interface loads at the tower bottom (node 6): 1 kN along x growing to 3 kN at 20 s.
            File.WriteAllText(Path.Combine(lc.ProjectDirectory, "dlc1.wind"), "# time Fx Fy Fz Mx My Mz\n0 1000 0 0 0 0 0\n20 3000 0 0 0 0 0\n");
            // With the damage step off, the job ends after the merged loads file and the solver.
            lc.RunFramework = false;
            var last = Run(new WindAnalysisJob(TaskRepository.GetTaskDefinition("WaveWindLoadCaseAnalysisTask"), lc.Combination, lc));

            Assert.Equal(TaskExecutionJobState.Completed, last.JobState);
            var windLoads = new List<double[]>();
            // Reads the merged file card by card until ReadCard returns null; the using block
            // closes the stream.
            using (var reader = new GALDALOR.Sesam.Commons.IO.SifReader(File.OpenRead(Path.Combine(lc.WorkingDirectory, "jacket_withWave_new_L1.FEM"))))
            {
                GALDALOR.Sesam.Commons.IO.SifCard card;
                while ((card = reader.ReadCard()) != null)
                {
                    // Keeps the BNLOAD cards whose field 1 is 0, the set counted below.
                    if (card.Ident == "BNLOAD" && card[1] == 0)
                    {
                        windLoads.Add(card.Data);
                    }
                }
            }

            // One interface load per load case (41 over 20 s); load case 21 is at 10 s, half way: 2 kN on node 6.
            Assert.Equal(41, windLoads.Count);
            // Field 0 is the load case. Load case 21 is at (21 − 1) × 0.5 = 10 s, where the linear
            // ramp gives 1000 + (3000 − 1000) × 10 / 20 = 2000 N. The count is 20 / 0.5 + 1 = 41.
            var halfWay = Assert.Single(windLoads, l => l[0] == 21);
            // Field 4 is compared with node 6 and field 6 with the 2000 N force along x.
            Assert.Equal((6, 2000.0), (halfWay[4], halfWay[6]));
            Assert.Contains("Interface Loads Merge", File.ReadAllText(Path.Combine(lc.InitialWorkingDirectory, "ApplicationsUsed.xml")));
        }

        [Fact]
        public void SeismicMerge_AddsTheAccelerationsOfThePrescribedBaseToTheWaveLoads()
        {
            var lc = FixedFlsLoadCase();
            // Rewrites the project's structure file with code 2 on node 1.
            WriteStructureFile(lc.StructureFilePath, 2);
            File.WriteAllText(Path.Combine(lc.ProjectDirectory, "site.quakeAcc"), "# z time ax ay az\n-30 0 0.5 0 0\n-30 20 2.5 0 0\n");
            // The chained assignment sets both flags to true.
            lc.Model.ProjectSettings.UseSeismicApplicationPerZLevel = lc.Model.ProjectSettings.DoDynamicAnalysis = true;
            lc.Combination.SeismicAccelerationInputFile = "site.quakeAcc";
            lc.SeismicAccelerationMergeData = new SeismicAccelerationMergeContext { TimeIncrement = 0.5 };
            lc.RunSeismicAccelerationMerger = true;
            // The chained assignment turns both steps off, so only the wave loads and the
            // acceleration merge run.
            lc.RunSestra = lc.RunFramework = false;

            var last = Run(new WindAnalysisJob(TaskRepository.GetTaskDefinition("WaveWindLoadCaseAnalysisTask"), lc.Combination, lc));

            Assert.Equal(TaskExecutionJobState.Completed, last.JobState);
            // One base acceleration per load case (41 over 20 s), 1.5 m/s2 half way at 10 s.
            var accelerations = MELVENIX.Sesam.Wind.Helpers.FEMFile.Cards.GetCardsWithName(
                MELVENIX.Sesam.Wind.Helpers.FEMFile.Cards.ReadCardsFromFile(Path.Combine(lc.WorkingDirectory, "jacket_withWave_L1.FEM")), "BNACCLO");
            Assert.Equal(41, accelerations.Count);
            // Field 0 selects load case 21 (10 s). The x acceleration ramps 0.5 + (2.5 − 0.5) × 10
            // / 20 = 1.5 and is compared to 6 decimal places.
            Assert.Equal(1.5, accelerations.Single(c => c[0] == 21)[6], 6);
            Assert.Contains("Seismic Merge", File.ReadAllText(Path.Combine(lc.InitialWorkingDirectory, "ApplicationsUsed.xml")));
        }

        [Fact]
        public void LoadFactorsCase_ChecksTheTimeStepsCombinedWithEachPermanentLoadSet()
        {
            var lc = FixedFlsLoadCase();
            lc.Model.ProjectSettings.WorkspaceType = WorkspaceType.ULS;
            lc.RunUlsStaticLoadCase = true;
            lc.Combination.LoadFactorEnvironment = 1.35;
            // Both factors list two values separated by ';'. The assertion below expects these to
            // give two permanent load sets and therefore two member check listings.
            lc.Combination.LoadFactorGravity = lc.Combination.LoadFactorBuoyancy = "1.1;0.9";

            var last = Run(new WindAnalysisJob(TaskRepository.GetTaskDefinition("WaveWindLoadCaseLoadFactorsAnalysisTask"), lc.Combination, lc));

            Assert.Equal(TaskExecutionJobState.Completed, last.JobState);
            // The static results of the permanent loads are written under PermanentLoads in the
            // initial working directory.
            Assert.NotEmpty(Directory.GetFiles(Path.Combine(lc.InitialWorkingDirectory, "PermanentLoads"), "StaticLoadsFile_*R*.SIN"));
            // Framework runs once per permanent load set; each member check lists the five members,
            // the lowest bent by the factored wave loads.
            var memberChecks = Directory.GetFiles(lc.InitialWorkingDirectory, "ULS_MCHK1.LIS", SearchOption.AllDirectories);
            // The search covers all subfolders because each load set's run writes its own
            // ULS_MCHK1.LIS.
            Assert.Equal(2, memberChecks.Length);
            // Lines starting with 'E' are split on single spaces; field 2 of the first row belongs
            // to the lowest element.
            foreach (var members in memberChecks.Select(check => File.ReadAllLines(check).Where(l => l.StartsWith('E')).Select(l => l.Split(' ')).ToList()))
            {
                Assert.Equal(5, members.Count);
                Assert.True(double.Parse(members[0][2], CultureInfo.InvariantCulture) > 0);
            }

            // The file is parsed as XML here, so each Name, Version and StartTime must be a child
            // element of Application.
            var applications = XDocument.Load(Path.Combine(lc.InitialWorkingDirectory, "ApplicationsUsed.xml")).Descendants("Application").ToList();
            Assert.Contains(applications, a => a.Element("Name")?.Value == "SIN Merge");
            var wajac = applications.Single(a => a.Element("Name")?.Value == "Wajac");
            // The ?? turns a missing Version into an empty string, so NotEmpty fails the test
            // instead of throwing.
            Assert.NotEmpty(wajac.Element("Version")?.Value ?? string.Empty);
            Assert.NotNull(wajac.Element("StartTime"));
        }

        [Fact]
        public void FixedFlsLoadCase_OfACombinationWhoseNameHasASpace_ReachesFrameworksDamage()
        {
            var lc = FixedFlsLoadCase();
            // The combination's folder keeps the space of its name, as the program names it.
            lc.Combination.Name = "DLC1.2 Hs4";
            // The name is changed before the folder is derived from it, so the working directory
            // follows the new name with its space.
            lc.WorkingDirectory = Directory.CreateDirectory(MELVENIX.Sesam.Wind.Helpers.File.FileUtils.GenerateDefaultPathForWaveWindCombination(lc.ProjectDirectory, lc.Combination)).FullName;

            var last = Run(new WindAnalysisJob(TaskRepository.GetTaskDefinition("WaveWindLoadCaseAnalysisTask"), lc.Combination, lc));

            Assert.Equal(TaskExecutionJobState.Completed, last.JobState);
            // Framework read the journal in the combination's folder: the waves bend the lowest element.
            Assert.True(LowestElementDamage(lc) > 0);
        }

        [Fact]
        public void FixedFlsLoadCaseWithMultipleLoadsFiles_GivesTheDamageOfOneLoadsFile()
        {
            var single = FixedFlsLoadCase();
            // The two load cases live in separate temporary projects, so their outputs cannot
            // overwrite each other.
            var multiple = FixedFlsLoadCase();
            // Wajac's loads go to Sestra through the main S-file.
            multiple.UseMultipleLoadsFiles = true;

            foreach (var lc in new[] { single, multiple })
            {
                Assert.Equal(TaskExecutionJobState.Completed, Run(new WindAnalysisJob(TaskRepository.GetTaskDefinition("WaveWindLoadCaseAnalysisTask"), lc.Combination, lc)).JobState);
            }

            // TrimEnd drops the padding after the file name, so only the card text has to match.
            Assert.Contains("LOAD    Main", File.ReadAllLines(Path.Combine(multiple.WorkingDirectory, "SESTRA.INP")).Select(l => l.TrimEnd()));
            Assert.True(LowestElementDamage(single) > 0);
            // The two damages must be exactly equal, not merely close.
            Assert.Equal(LowestElementDamage(single), LowestElementDamage(multiple));
        }

        [Fact]
        public void IntegratedFlsLoadCase_ReachesFrameworksDamageFromItsDirectResultsFile()
        {
            var lc = FixedFlsLoadCase();
            // The load case brings its direct results into the workspace folder; only Framework runs.
            lc.Model.ProjectSettings.WorkflowType = WorkflowType.IntegratedDirectResults;
            lc.Combination.ResultInputFile = "direct_R1.SIN";
            // Builds four RVFORCES cards for load cases 1 to 4 of element 1, each with its moment
            // at index 4, where Moments and the damage step read it.
            var results = new[] { 0, 1e5, -1e5, 0 }.Select((moment, i) => Card("RVFORCES", i + 1, 1, 0, 0, moment));
            // IDENT is put before the cards and IEND after them, giving a complete results file in
            // the project folder.
            File.WriteAllText(Path.Combine(lc.ProjectDirectory, "direct_R1.SIN"), string.Join("\n", results.Prepend(Card("IDENT", 1, 1, 3)).Append(Card("IEND", 0))) + "\n");
            // The chained assignment turns both steps off, so only the damage step reads the given
            // file.
            lc.RunWajac = lc.RunSestra = false;

            var last = Run(new WindAnalysisJob(TaskRepository.GetTaskDefinition("WaveWindLoadCaseAnalysisTask"), lc.Combination, lc));

            Assert.Equal(TaskExecutionJobState.Completed, last.JobState);
            // Moments of 0, 100, -100 and 0 kNm give stress ranges of 10, 20 and 10 MPa: 0.5 (10^3 + 20^3 + 10^3) / 1e12.
            Assert.Equal(5e-9, LowestElementDamage(lc), 15);
        }
    }
}
