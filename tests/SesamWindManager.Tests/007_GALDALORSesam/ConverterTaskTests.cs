/*
 * Runs the Bladed-to-SIN, BHawC-to-interface and VTS-to-interface conversion tasks end to end, by
 * task definition name, on load cases that WindAnalysisJobTests.LoadCase builds in temp
 * directories. Each test writes small input files, sets the converter flag on the load case, runs
 * the task through Run and then checks the files it wrote. Tests in the "TaskProcessor" collection
 * are not run in parallel with each other by xUnit.
 */
using System;
using System.IO;
using System.Linq;
using GALDALOR.Sesam.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel;
using MELVENIX.Sesam.Wind.NewDataMerger.Validation;
using MELVENIX.Sesam.Wind.NewDataMerger.Wind;
using MELVENIX.Sesam.Wind.Workflow;
using OBBEBEX.One.TaskExecution;
using Xunit;

namespace SesamWindManager.Tests.GALDALORSesam
{
    /// <summary>
    /// The conversion jobs the program starts by name from the task repository.
    /// </summary>
    [Collection("TaskProcessor")]
    public class ConverterTaskTests
    {
        /// <summary>
        /// Starts the task processor, builds a WindAnalysisJob from the named definition, the load
        /// case's Combination and the load case, then blocks until the job ends and returns its
        /// final state. A faulting task surfaces from here as TaskExecutionException.
        /// </summary>
        private static TaskExecutionJobState Run(string definition, SesamWindLoadcase lc)
        {
            TaskProcessor.Start();
            var job = new WindAnalysisJob(TaskRepository.GetTaskDefinition(definition), lc.Combination, lc);
            job.RunLoadCaseAnalysis();
            return job.WaitForJobToComplete().JobState;
        }

        /// <summary>
        /// The rows (time, Fx, Fy, Fz, Mx, My, Mz) of the interface loads file.
        /// </summary>
        private static double[][] InterfaceLoads(string path)
        {
            var errors = new System.Collections.Generic.List<LoadsValidationError>();
            // Problems are collected into the errors list rather than thrown, so the list is
            // asserted empty; the rows are taken from the group for node id 1.
            var rows = WindDataReader.ReadAndGroupCardsByNodeId(1, 1, path, false, false, errors)[1];
            Assert.Empty(errors);
            return rows.ToArray();
        }

        [Fact]
        public void BladedToSin_ConvertsTheMemberLoadsFoundInBladedResults()
        {
            var lc = WindAnalysisJobTests.LoadCase(Directory.CreateTempSubdirectory().FullName);
            // A minimal project file with two members on three nodes; the converter gets it
            // through BladedPjFile below.
            File.WriteAllText(Path.Combine(lc.ProjectDirectory, "tower.$PJ"), "CALCULATION 7\nNODE 1 0 0 -20\nNODE 2 0 0 0\nNODE 3 0 0 20\nMEMBER 1 1 2 Steel\nMEMBER 2 2 3 Steel\nMATERIAL Steel 2.1e11 8.1e10 7850\nSUPPORT 1\n");
            var results = Directory.CreateDirectory(Path.Combine(lc.WorkingDirectory, "BladedResults")).FullName;
            File.WriteAllText(Path.Combine(results, "run1.%25"), "FORMAT R*4\nNDIMENS 3\nDIMENS 6 4 2\nGENLAB 'Member loads'\nVARIAB 'Local Fx' 'Local Fy' 'Local Fz' 'Local Mx' 'Local My' 'Local Mz'\n" +
                "AXISLAB 'Member end'\nAXIMETH 3\nAXIVAL 1 2 3 4\nAXISLAB 'Time'\nAXIUNIT s\nAXIMETH 2\nMIN 0\nSTEP 0.5\n");
            // 48 floats fill DIMENS 6 4 2: six load variables times four member ends times two
            // time steps, holding the values 0 to 47 in order.
            File.WriteAllBytes(Path.Combine(results, "run1.$25"), Enumerable.Range(0, 48).SelectMany(i => BitConverter.GetBytes((float)i)).ToArray());
            lc.Model.ProjectSettings.BladedPjFile = "tower.$PJ";
            lc.RunBladedToSinConverter = true;

            // One RVFORCES card per member end per time step: 4 times 2 gives 8.
            Assert.Equal(TaskExecutionJobState.Completed, Run("BladedToSinConverterTask", lc));
            // Two time steps of the four member ends.
            var cards = MELVENIX.Sesam.Wind.Helpers.FEMFile.Cards.ReadCardsFromFile(Path.Combine(lc.WorkingDirectory, "run1_R1.SIN"));
            Assert.Equal(8, cards.Count(c => c.Ident.Trim() == "RVFORCES"));
        }

        [Fact]
        public void BHawCToInterface_WritesTheE1N1ChannelsToTheProjectFolder()
        {
            var lc = WindAnalysisJobTests.LoadCase(Directory.CreateTempSubdirectory().FullName);
            // Channels 3 to 8 are the e1-n1 loads; channel 1 is time, and the tower-top channel 2
            // is not used. The second data row gives the output row 0.1, 11, 12, 13, 14, 15, 16.
            File.WriteAllText(Path.Combine(lc.ProjectDirectory, "DLC12.sel"), "  Channel   Variable Descriptions\n      1     Time   s   Time\n      2     Fx kN  tower top\n" +
                "      3     Fx kN  e1-n1\n      4  Fy kN e1-n1\n      5 Fz kN e1-n1\n      6 Mx kNm e1-n1\n      7 My kNm e1-n1\n      8 Mz kNm e1-n1\n");
            var dat = Path.Combine(lc.ProjectDirectory, "DLC12.dat");
            File.WriteAllText(dat, "0.0 9 1 2 3 4 5 6\n0.1 9 11 12 13 14 15 16\n");
            lc.BHawCAndVtsToInterfaceContext = new BHawCAndVtsToInterfaceExecutionContext { FileToConvert = dat };
            lc.RunBHawCToInterfaceConverter = true;

            Assert.Equal(TaskExecutionJobState.Completed, Run("BHawCToInterfaceConverterTask", lc));
            // The output is the only new file in the project folder apart from the .dat and .sel
            // inputs.
            var output = Directory.GetFiles(lc.ProjectDirectory).Single(f => f != dat && !f.EndsWith(".sel"));
            Assert.Equal(new[] { 0.1, 11, 12, 13, 14, 15, 16 }, InterfaceLoads(output)[1]);
        }

        [Fact]
        public void VtsToInterface_TakesTheUserChannels_AndAMissingFileFaultsTheJob()
        {
            var lc = WindAnalysisJobTests.LoadCase(Directory.CreateTempSubdirectory().FullName);
            var tff = Path.Combine(lc.ProjectDirectory, "run1.tff");
            File.WriteAllText(tff, "VTS time series\n0 6 1 2 3 4 5\n1 60 10 20 30 40 50\n");
            // Manual channel numbers are columns of the time series, counting from 1. For the row
            // "1 60 10 20 30 40 50", Fx = column 3 = 10 through My = column 7 = 50, and Mz =
            // column 2 = 60, giving 1, 10, 20, 30, 40, 50, 60.
            lc.BHawCAndVtsToInterfaceContext = new BHawCAndVtsToInterfaceExecutionContext
            {
                FileToConvert = tff, ManualChannelInput = true,
                UserDefinedFx = 3, UserDefinedFy = 4, UserDefinedFz = 5, UserDefinedMx = 6, UserDefinedMy = 7, UserDefinedMz = 2,
            };
            lc.RunVtsToInterfaceConverter = true;

            Assert.Equal(TaskExecutionJobState.Completed, Run("VtsToInterfaceConverterTask", lc));
            var output = Directory.GetFiles(lc.ProjectDirectory).Single(f => f != tff);
            Assert.Equal(new double[] { 1, 10, 20, 30, 40, 50, 60 }, InterfaceLoads(output)[1]);

            // With the input file gone, Run throws TaskExecutionException and the combination's
            // JobStatus carries the not-found message.
            lc.BHawCAndVtsToInterfaceContext.FileToConvert = Path.Combine(lc.ProjectDirectory, "missing.tff");
            Assert.Throws<TaskExecutionException>(() => Run("VtsToInterfaceConverterTask", lc));
            Assert.Contains("could not be found", lc.Combination.JobStatus);
        }
    }
}
