/*
 * Builds a temporary Bladed run folder in the constructor, reads it through ResultsApi with its
 * Run, Group and Variable objects, and deletes it in Dispose. xUnit creates the class anew for
 * each test, so every test gets a fresh folder. The root holds run dlc1 with two groups (text
 * header .%NN, binary data .$NN) plus termination, message and project files. The folder "sub"
 * holds run dlc2, a copy of group 1 only. Each wrapper the API returns is disposed through using.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace SesamWindManager.Tests.BladedResults
{
    /// <summary>
    /// Reads a Bladed run folder written by the tests (header .%NN and binary .$NN for two groups)
    /// through ResultsApi and the native stand-in stubs/GHSwigDllWrapper.
    /// </summary>
    public class ResultsApiTests : IDisposable
    {
        /// <summary>
        /// This must match the GENLAB text of group 1 exactly, since GetGroup looks groups up by
        /// this name.
        /// </summary>
        private const string MooringGroup = "Mooring applied force: body-fixed coordinates";
        private readonly string root;

        public ResultsApiTests()
        {
            // The GUID keeps folders of concurrent tests apart.
            root = Path.Combine(Path.GetTempPath(), "t019_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);

            // Group 1: 1D, R*4, two variables over 4 time steps of 0.5 s, variable index fastest.
            File.WriteAllText(Path.Combine(root, "dlc1.%01"),
                "FILE\tdlc1.$01\nACCESS\tD\nFORM\tU\nRECL\t4\nFORMAT\tR*4\nCONTENT\t'MOORING'\nNDIMENS\t2\nDIMENS\t2\t4\n" +
                $"GENLAB\t'{MooringGroup}'\nVARIAB\t'Fx' 'Fy'\nVARUNIT\tF F\nAXISLAB\t'Time'\nAXIUNIT\tT\nAXIMETH\t2\nMIN\t0.0\nSTEP\t0.5\n");
            // Eight floats with the variable index varying fastest, matching DIMENS 2 4. Fx is 1,
            // 2, 3, 4 and Fy is 10, -20, 30, 40.
            WriteBinary("dlc1.$01", w => { foreach (float v in new float[] { 1, 10, 2, -20, 3, 30, 4, 40 }) w.Write(v); });

            // Group 2: 2D, R*8, one variable at 2 stations (0 and 5.5 m) over 3 time steps.
            File.WriteAllText(Path.Combine(root, "dlc1.%02"),
                "FORMAT\tR*8\nNDIMENS\t3\nDIMENS\t1\t2\t3\nGENLAB\t'Blade loads'\nVARIAB\t'My'\nVARUNIT\tFL\n" +
                "AXISLAB\t'Distance along blade'\nAXIUNIT\tL\nAXIMETH\t3\nAXIVAL\t0.0 5.5\n" +
                "AXISLAB\t'Time'\nAXIUNIT\tT\nAXIMETH\t2\nMIN\t0.0\nSTEP\t0.1\n");
            // With DIMENS 1 2 3, each time step holds station 0.0, then station 5.5. Station 0.0
            // is 1, 2, 3 and station 5.5 is 100, 200, 600.
            WriteBinary("dlc1.$02", w => { foreach (double v in new double[] { 1, 100, 2, 200, 3, 600 }) w.Write(v); });

            // RunStateTypeAndMessageFiles expects this termination file to give CompletedNormally
            // and the project file to give PowerProductionSimulation.
            File.WriteAllText(Path.Combine(root, "dlc1.$TE"), "ENDED: Calculation completed normally\n");
            File.WriteAllText(Path.Combine(root, "dlc1.$ME"), "Warning: tower shadow ignored\n");
            File.WriteAllText(Path.Combine(root, "dlc1.$PJ"), "CALCULATION\t10\n");

            // A second run, still in progress, one folder down.
            string sub = Directory.CreateDirectory(Path.Combine(root, "sub")).FullName;
            // Only group 1 is copied, with no termination or project file, so dlc2 reads as
            // InProgress with type Unknown.
            File.Copy(Path.Combine(root, "dlc1.%01"), Path.Combine(sub, "dlc2.%01"));
            File.Copy(Path.Combine(root, "dlc1.$01"), Path.Combine(sub, "dlc2.$01"));
        }

        public void Dispose()
        {
            // The recursive delete removes "sub" as well.
            Directory.Delete(root, true);
        }

        private void WriteBinary(string name, Action<BinaryWriter> write)
        {
            using (var w = new BinaryWriter(File.Create(Path.Combine(root, name))))
            {
                write(w);
            }
        }

        [Fact]
        public void GroupTimingAsTheProgramReadsIt()
        {
            using Run run = ResultsApi.GetRun(root, "dlc1");
            using Group group = run.GetGroup(MooringGroup);

            // The length is count times step: 4 × 0.5 = 2.0. Dividing by DataPointCount recovers
            // the step of 0.5.
            Assert.Equal(2.0, group.TimeDomainSimulationLength, 9);
            Assert.Equal(4u, group.DataPointCount);
            Assert.Equal(0.5, group.TimeDomainSimulationLength / group.DataPointCount, 9);
        }

        [Fact]
        public void RunStateTypeAndMessageFiles()
        {
            using Run done = ResultsApi.GetRun(root, "dlc1");
            using Run running = ResultsApi.GetRun(Path.Combine(root, "sub"), "dlc2");

            Assert.Equal("dlc1", done.GetName());
            Assert.Equal(CompletionState.CompletedNormally, done.GetCompletionState());
            Assert.True(done.WasSuccessful());
            Assert.Equal(CalculationType.PowerProductionSimulation, done.GetCalculationType());
            Assert.Contains("tower shadow", done.GetMessageFileContent());
            Assert.Equal(CompletionState.InProgress, running.GetCompletionState());
            Assert.False(running.HasFinished());
            Assert.Equal(CalculationType.Unknown, running.GetCalculationType());
        }

        [Fact]
        public void FindsRunsByScopeNameAndPattern()
        {
            Assert.Equal(new[] { "dlc1", "dlc2" }, Names(ResultsApi.GetRuns(root)));
            Assert.Equal(new[] { "dlc1" }, Names(ResultsApi.GetRuns(root, SearchScope.RootDirectoryOnly)));
            Assert.Equal(new[] { "dlc2" }, Names(ResultsApi.GetRunsMatchingName(root, "dlc2")));
            Assert.Equal(new[] { "dlc1", "dlc2" }, Names(ResultsApi.GetRunsMatchingNameRegex(root, "dlc[0-9]")));
            // The pattern must match the whole name, so "dlc" finds neither dlc1 nor dlc2.
            Assert.Empty(Names(ResultsApi.GetRunsMatchingNameRegex(root, "dlc")));

            using var iterator = new RunsIterator(root);
            using Run first = iterator.GetNextRun();
            using Run second = iterator.GetNextRun();
            // The iterator yields the run in the root first, then the one in "sub", then null.
            Assert.Equal(Path.Combine(root, "sub"), second.GetDirectory());
            Assert.Null(iterator.GetNextRun());
        }

        private static string[] Names(VectorOfRun runs)
        {
            using (runs)
            {
                // Each Run element is disposed right after its name is read; the vector itself is
                // disposed by the outer using.
                return Enumerable.Range(0, runs.Count).Select(i => { using Run r = runs[i]; return r.GetName(); }).ToArray();
            }
        }

        [Fact]
        public void GroupsOfARun()
        {
            using Run run = ResultsApi.GetRun(root, "dlc1");
            using VectorOfString names = run.GetGroupNames();
            VectorOfGroup groups = run.GetGroups();

            // Names come in file order: %01, then %02.
            Assert.Equal(2, names.Count);
            Assert.Equal(MooringGroup, names[0]);
            Assert.Equal("Blade loads", names[1]);
            Assert.Equal(2, groups.Count);
            using Group blade = groups[1];
            Assert.Equal(3u, blade.DataPointCount);
            // 3 steps × 0.1 = 0.3.
            Assert.Equal(0.3, blade.TimeDomainSimulationLength, 9);
        }

        [Fact]
        public void Variable1DDataAndStatistics()
        {
            using Run run = ResultsApi.GetRun(root, "dlc1");
            using Variable any = run.GetVariable("Fy");
            using Variable1D_Float32 fy = run.GetVariable1D_Float32("Fy");
            using VectorOfFloat data = fy.GetData();

            Assert.Equal(4u, any.GetDataPointCount());
            Assert.Equal(2.0, any.GetTimeDomainSimulationLength(), 9);
            // Fy is every second value in the binary data. Mean = (10 - 20 + 30 + 40) / 4 = 15.
            Assert.Equal(new float[] { 10, -20, 30, 40 }, Enumerable.Range(0, data.Count).Select(i => data[i]));
            Assert.Equal(-20f, fy.GetMinimum());
            Assert.Equal(40f, fy.GetMaximum());
            Assert.Equal(15.0, fy.GetMean(), 9);
        }

        [Fact]
        public void Variable2DAtIndexAndValue()
        {
            using Run run = ResultsApi.GetRun(root, "dlc1");
            using Variable2D_Float64 my = run.GetVariable2D_Float64("My");
            using VectorOfDouble outer = my.GetDataAtValue(5.5);
            using VectorOfDouble inner = my.GetDataAtIndex(0);

            // GetDataAtValue picks a station by its AXIVAL value (5.5 is the second), while
            // GetDataAtIndex picks by position. The mean at index 1 is (100 + 200 + 600) / 3 =
            // 300.
            Assert.Equal(new double[] { 100, 200, 600 }, Enumerable.Range(0, outer.Count).Select(i => outer[i]));
            Assert.Equal(new double[] { 1, 2, 3 }, Enumerable.Range(0, inner.Count).Select(i => inner[i]));
            Assert.Equal(300.0, my.GetMeanAtIndex(1), 9);
            Assert.Equal(100.0, my.GetMinimumAtValue(5.5));
            Assert.Equal(3.0, my.GetMaximumAtIndex(0));
            // Index 2 is past the two stations and 1.0 is not an AXIVAL entry. Both throw rather
            // than interpolate.
            Assert.Throws<ApplicationException>(() => my.GetDataAtIndex(2));
            Assert.Throws<ApplicationException>(() => my.GetDataAtValue(1.0));
        }

        [Fact]
        public void MissingRunGroupOrVariable()
        {
            // A missing run or folder returns null, not an exception.
            Assert.Null(ResultsApi.GetRun(root, "dlc9"));
            Assert.Null(ResultsApi.GetRun(Path.Combine(root, "nowhere"), "dlc1"));

            using Run run = ResultsApi.GetRun(root, "dlc1");
            Assert.Null(run.GetGroup("Tower loads"));
            Assert.Null(run.GetVariable("Fz"));
            // A variable of another kind is an error, not a miss.
            Assert.Throws<ApplicationException>(() => run.GetVariable1D_Float32("My"));
        }

        [Fact]
        public void TruncatedDataFileIsAnError()
        {
            // Twelve bytes hold three floats, fewer than the eight that DIMENS 2 4 requires.
            // GetRun and GetVariable still succeed, since they read only the header; the error
            // appears at GetData.
            File.WriteAllBytes(Path.Combine(root, "dlc1.$01"), new byte[12]);
            using Run run = ResultsApi.GetRun(root, "dlc1");
            using Variable1D_Float32 fx = run.GetVariable1D_Float32("Fx");

            var ex = Assert.Throws<ApplicationException>(() => fx.GetData());
            Assert.Contains("fewer values", ex.Message);
        }
    }
}
