using System;
using System.Globalization;
using System.IO;
using System.Linq;
using GALDALOR.Sesam.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel.Contexts;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.BHawC;
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.Workflow;
using OBBEBEX.One.TaskExecution;
using SesamWindModel;
using Xunit;

namespace SesamWindManager.Tests.GALDALORSesam
{
    /// <summary>
    /// The superelement and pile-soil chains, and the plain runs' format branches, as the program
    /// starts them, on the Sesam programs stand-in.
    /// </summary>
    [Collection("TaskProcessor")]
    public class SuperelementChainTests
    {
        /// <summary>
        /// A monopile of five elements from 30 m below to 10 m above the sea surface in a new
        /// project folder, its base fixed (1) or prescribed (2) and its top (the tower interface) a
        /// supernode, with one combination of a regular wave; the stand-in is installed and the
        /// task processor started.
        /// </summary>
        private static SesamWindLoadcase LoadCase(int baseFixCode = 1)
        {
            TaskProcessor.Start();
            SesamProgramsFolder.Install();
            var project = Directory.CreateTempSubdirectory("superelement").FullName;
            EndToEndTests.WriteStructureFile(Path.Combine(project, "mono_T1.FEM"), baseFixCode);
            WajacInputFile.CopyTemplateWajacInpToFolder(project, "WAJAC.INP", WajacWaveSpecification.Regular);
            var combination = new SesamWindExtensionSetUpWaveWindCombination
            {
                Name = "DLC1", UniqueId = Guid.NewGuid().ToString(), Selected = true, SeaStateFileNumber = 0,
                WaveHeight = "4", ZeroCrossingPeriod = "8", SeastatsSimulationLength = 20,
            };
            var model = new SesamWindExtensionSetUp
            {
                Version = "4.3",
                ProjectSettings = new SesamWindExtensionSetUpProjectSettings
                {
                    StructureType = StructureType.Fixed, WorkflowType = WorkflowType.SuperelementSequential, WorkspaceType = WorkspaceType.FLS,
                    StructureFile = "mono_T1.FEM", Depth = 30, Gravity = 9.81, TimeStep = 0.5, TimeIncrement = 0.5, OutputPostProcessingTimeIncrement = 0.5,
                    SeastatsSimulationLength = 20, SuperelementOutputTimeStep = 0.5, WindForceNodeCoordinates = "0,0,10",
                },
                WaveWindCombination = new[] { combination },
            };
            return new SesamWindLoadcase
            {
                Model = model, Combination = combination, UniqueId = combination.UniqueId,
                ProjectDirectory = project, WorkingDirectory = Directory.CreateDirectory(Path.Combine(project, "DLC1")).FullName,
                RelativeStructureFilePath = "mono_T1.FEM",
                WajacContext = new WajacExecutionContext { WaveLoadCaseNumber = 1, SeastateSimlength = 20, SmallestWavePeriod = 3, TimeStep = 0.5, Depth = 30 },
                WindMergeData = new WindMergeContext { TimeIncrement = 0.5, FemFileNumber = 1, InterfaceNodeExternalNodeNumber = 6, InterfaceNodeInternalNodeNumber = 6 },
            };
        }

        /// <summary>
        /// Runs the job to its end; a failed job fails the test with the job's error.
        /// </summary>
        private static void Run(string definition, SesamWindLoadcase lc) =>
            Assert.Equal(TaskExecutionJobState.Completed, EndToEndTests.Run(new WindAnalysisJob(TaskRepository.GetTaskDefinition(definition), lc.Combination, lc)).JobState);

        /// <summary>
        /// The superelement job of a combination, with the formats the menu and the command line
        /// pass, with one loads file or multiple: Wajac's wave loads reduced by Sestra and
        /// converted into the format's file in the project's superelement folder.
        /// </summary>
        [Theory]
        [InlineData(SuperelementFormatType.BHawC, "*.dat", "Converting to BHawC", false)]
        [InlineData(SuperelementFormatType.VTS_FLEX5, "*.ses", "Converting to VTS/Flex5", false)]
        [InlineData(SuperelementFormatType.Bladed, "*.dat", "Converting to Bladed", false)]
        [InlineData(SuperelementFormatType.BHawC, "*.dat", "Converting to BHawC", true)]
        public void SuperelementJob_ConvertsTheWaveLoadsIntoTheFormatsFile(SuperelementFormatType format, string pattern, string status, bool multipleLoadsFiles)
        {
            var lc = LoadCase();
            lc.ConvertFormat = format;
            lc.UseMultipleLoadsFiles = multipleLoadsFiles;
            lc.CreateWaveHeightFileLoadCase = lc.RunWajac = lc.RunConversionToBHawC = lc.RunSestra = true;

            Run("SuperElementLoadCaseAnalysisTask", lc);

            Assert.EndsWith(status, lc.Combination.JobStatus);
            // 41 time steps of the 6 loads on the supernode, the first a wave force along x.
            var lines = File.ReadAllLines(Assert.Single(Directory.GetFiles(SuperelementFolder(lc), pattern)));
            var first = lines[Array.IndexOf(lines, "WAVE LOADS 41 6") + 1].Split(' ');
            Assert.True(double.Parse(first[2], CultureInfo.InvariantCulture) > 0);
        }

        /// <summary>
        /// A superelement job with multiple loads files and self weight: Sestra gets the gravity
        /// loads for VTS/Flex5 and not for Bladed, as with a single loads file.
        /// </summary>
        [Theory]
        [InlineData(SuperelementFormatType.VTS_FLEX5, true)]
        [InlineData(SuperelementFormatType.Bladed, false)]
        public void SuperelementSestraWithMultipleLoadsFiles_GetsTheSelfWeightAsWithOneLoadsFile(SuperelementFormatType format, bool sestraGravity)
        {
            var lc = LoadCase();
            lc.ConvertFormat = format;
            lc.Model.ProjectSettings.IncludeSelfWeight = lc.Model.ProjectSettings.UseSuperelementOutputTimeStep = true;
            lc.UseMultipleLoadsFiles = lc.CreateWaveHeightFileLoadCase = lc.RunWajac = lc.RunConversionToBHawC = lc.RunSestra = true;
            Run("SuperElementLoadCaseAnalysisTask", lc);

            // A loads file of the superelement with the gravity load, beside Wajac's wave loads.
            Assert.Equal(sestraGravity, Directory.GetFiles(lc.WorkingDirectory, "*L1.FEM").Any(f => File.ReadAllText(f).Contains("BGRAV")));
        }

        /// <summary>
        /// The spatial convergence job of a combination: Sestra's results from the wave loads, with
        /// no superelement file made.
        /// </summary>
        [Fact]
        public void SpatialConvergenceJob_SolvesTheWaveLoadsWithoutConversion()
        {
            var lc = LoadCase();
            lc.ConvertFormat = SuperelementFormatType.SpatialConvergence;
            lc.CreateWaveHeightFileLoadCase = lc.RunWajac = lc.RunConversionToBHawC = lc.RunSestra = true;

            Run("SuperElementLoadCaseAnalysisTask", lc);

            Assert.Equal("Processing for spatial convergence: Sestra", lc.Combination.JobStatus);
            Assert.True(File.Exists(Path.Combine(lc.WorkingDirectory, "mono_R1.SIN")));
            Assert.False(Directory.Exists(SuperelementFolder(lc)));
        }

        /// <summary>
        /// The calm-sea gravity job that follows the superelement jobs: Wajac without waves, Sestra
        /// and the superelement data with the gravity load.
        /// </summary>
        [Fact]
        public void CalmSeaGravityJob_WritesTheSuperelementData()
        {
            var lc = LoadCase();
            lc.ConvertFormat = SuperelementFormatType.BHawC;
            lc.RunCalmSeaGravityBHawCLoadCase = lc.Model.ProjectSettings.IncludeSelfWeight = true;

            Run("SuperElementLoadCaseAnalysisTask", lc);

            Assert.Contains("GRAVITY LOAD VECTOR 6", File.ReadAllText(Path.Combine(SuperelementFolder(lc), "SuperElementData.dat")));
        }

        /// <summary>
        /// A pile-soil run as the program sets it up (Splice standing in for Sestra): gensod's soil
        /// springs, Splice's results and Framework's damage from them.
        /// </summary>
        [Fact]
        public void SpliceRun_ReachesFrameworksResults()
        {
            var lc = LoadCase();
            File.WriteAllText(Path.Combine(lc.ProjectDirectory, "gensod.inp"), "PILELENGTH 10\n");
            File.WriteAllText(Path.Combine(lc.ProjectDirectory, "splice.inp"), "SUPE    1\nMODEL   mono_\nLVEC    41\nEND\n");
            lc.RunWajac = lc.RunGensod = lc.RunSplice = lc.RunFramework = true;

            Run("WaveWindLoadCasePileSoilAnalysisTask", lc);

            Assert.True(File.Exists(Path.Combine(lc.WorkingDirectory, "Framework0", $"{lc.UniqueId}_0.fatdam.zip")));
        }

        /// <summary>
        /// A plain quasi-static run ignores the seismic accelerations, as the program warns: the
        /// wave loads get no accelerations of the prescribed base.
        /// </summary>
        [Fact]
        public void QuasiStaticPlainRun_MergesNoSeismicAccelerations()
        {
            var lc = LoadCase(baseFixCode: 2);
            File.WriteAllText(Path.Combine(lc.ProjectDirectory, "site.quakeAcc"), "# z time ax ay az\n-30 0 0.5 0 0\n-30 20 2.5 0 0\n");
            lc.Model.ProjectSettings.UseSeismicApplicationPerZLevel = true;
            lc.Combination.SeismicAccelerationInputFile = "site.quakeAcc";
            lc.SeismicAccelerationMergeData = new SeismicAccelerationMergeContext { TimeIncrement = 0.5 };
            lc.RunWajac = lc.RunSeismicAccelerationMerger = true;

            Run("WaveWindLoadCaseAnalysisTask", lc);

            var loads = MELVENIX.Sesam.Wind.Helpers.FEMFile.Cards.ReadCardsFromFile(Path.Combine(lc.WorkingDirectory, "mono_withWave_L1.FEM"));
            Assert.NotEmpty(loads);
            Assert.Empty(MELVENIX.Sesam.Wind.Helpers.FEMFile.Cards.GetCardsWithName(loads, "BNACCLO"));
        }

        /// <summary>
        /// A plain run with multiple loads files and self weight: Sestra's main S-file takes the
        /// post-processing increment (0.5 s), not the superelement output step (1 s), and the
        /// gravity loads file.
        /// </summary>
        [Fact]
        public void PlainRunWithMultipleLoadsFiles_TakesThePostProcessingIncrement()
        {
            var lc = LoadCase();
            lc.Model.ProjectSettings.UseSuperelementOutputTimeStep = true;
            lc.Model.ProjectSettings.SuperelementOutputTimeStep = 1;
            lc.Model.ProjectSettings.IncludeSelfWeight = true;
            lc.UseMultipleLoadsFiles = lc.RunWajac = lc.RunSestra = true;

            Run("WaveWindLoadCaseAnalysisTask", lc);

            var mainS = File.ReadAllLines(Path.Combine(lc.WorkingDirectory, "MainS1"));
            Assert.Contains("TIME    0 0.5 20", mainS);
            Assert.Contains("LOAD    AGL1.FEM", mainS);
        }

        private static string SuperelementFolder(SesamWindLoadcase lc) => Prefix.GetSuperelementFolder(lc.ProjectDirectory, lc.ConvertFormat);
    }
}
