/*
 * Checks the static helpers of CmdLine.Parse, aliased as CmdLineParse, by passing them argument
 * arrays and comparing the results. The tests cover batch runs with settings and cloud options,
 * choosing the GUI window, selecting analysis steps, fallbacks for bad values and exact name
 * matching. A final test uses reflection to require that the usage text names every switch
 * constant.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using MELVENIX.Sesam.Wind.Common;
using Xunit;
using CmdLineParse = MELVENIX.Sesam.Wind.Helpers.CmdLine.Parse;

namespace SesamWindManager.Tests.SesamWindCommon.CmdLineEtc
{
    public class CmdLineParseTests
    {
        [Fact]
        public void BatchRunReadsWorkspaceSettingsReportAndCloudArguments()
        {
            var args = new[] { "/Batch", "/data/ws/Tower.xml", "/Parallel=4", "/OnlySelected", "/Report=out/fls.csv",
                               "/AuthClient=client-1", "/DirectResults=reuselatestinworkspace", "/Debug" };

            Assert.False(CmdLineParse.IsGuiMode(args));
            Assert.Equal("/data/ws/Tower.xml", CmdLineParse.GetWorkspaceFile(args));
            Assert.Equal(4, CmdLineParse.HowManyInParallel(args));
            Assert.True(CmdLineParse.ShallAnalyseOnlySelected(args));
            Assert.False(CmdLineParse.ShallRunSilent(args));
            Assert.Equal("client-1", CmdLineParse.GetValueOfThisArgument(args, "/AuthClient="));
            Assert.Null(CmdLineParse.GetValueOfThisArgument(args, "/AuthSecret="));
            Assert.Equal(string.Empty, CmdLineParse.GetValueOfThisArgument(args, "/Debug"));
            Assert.Equal(CloudDirectResultsPostProcessingType.ReuseLatestInWorkspace, CmdLineParse.DirectResultsPostProcessingType(args));

            Assert.True(CmdLineParse.ShallProduceFatigueReport(args));
            Assert.Equal("out/fls.csv", CmdLineParse.GetReportFileName(args));
            // The paths combine the workspace folder with the report path, keep its folder and
            // extension, and add _ULSMember or _ULSPunch to the base name: out/fls.csv →
            // out/fls_ULSMember.csv.
            CmdLineParse.GetUlsResultFilePaths(args, "/data/ws", out var member, out var punching);
            Assert.Equal(Path.Combine("/data/ws", "out", "fls_ULSMember.csv"), member);
            Assert.Equal(Path.Combine("/data/ws", "out", "fls_ULSPunch.csv"), punching);
        }

        [Fact]
        public void GuiModeChoosesWindowFromArguments()
        {
            // With no arguments the program runs in GUI mode and has no workspace.
            Assert.True(CmdLineParse.IsGuiMode(new string[0]));
            Assert.Null(CmdLineParse.GetWorkspaceFile(new string[0]));
            // A single argument that is not a switch is the workspace.
            Assert.Equal(@"C:\ws\a.xml", CmdLineParse.GetWorkspaceFile(new[] { @"C:\ws\a.xml" }));
            // A single switch names no workspace, so no window opens.
            Assert.Null(CmdLineParse.GetWorkspaceFile(new[] { "/Console" }));
            Assert.True(CmdLineParse.ShallShowConsole(new[] { "/Console" }));

            Assert.True(CmdLineParse.ShallStartExistingWorkspaceInGuiMode(new[] { "/Open", "a.xml" }));
            Assert.False(CmdLineParse.ShallStartNewWorkspaceInGuiMode(new[] { "/Open", "a.xml" }));
            Assert.True(CmdLineParse.ShallStartNewWorkspaceInGuiMode(new[] { "/New", "/tmp/p/ws/a.xml" }));
            // "/Open" followed by a switch instead of a file does not start an existing workspace.
            Assert.False(CmdLineParse.ShallStartExistingWorkspaceInGuiMode(new[] { "/Open", "/Console" }));

            Assert.True(CmdLineParse.ShallShowHelpText(new[] { "/?" }));
            Assert.True(CmdLineParse.ShallShowHelpText(new[] { "/Help" }));
        }

        [Fact]
        public void StepSwitchesSelectSubsetsAndAnalyses()
        {
            // No step switch runs all four fixed steps; any step switch runs only those given.
            Assert.Equal((true, true, true, true), CmdLineParse.ShallRunASubSetOfTasks(new[] { "/Batch", "a.xml" }));
            // Naming only /Sestra and /PostProcessing leaves the first two steps false and the
            // last two true.
            Assert.Equal((false, false, true, true), CmdLineParse.ShallRunASubSetOfTasks(new[] { "/Sestra", "/PostProcessing" }));

            // Floating steps run only when named, so a fixed run without them has no floating step.
            var floating = new[] { "/WasimSetup", "/WasimStru", "/ResponseReconstructionPrecompute" };
            Assert.True(CmdLineParse.ShallRunWasimSetup(floating));
            Assert.False(CmdLineParse.ShallRunWasimSolve(floating));
            Assert.False(CmdLineParse.ShallRunWasimSnapshots(floating));
            Assert.True(CmdLineParse.ShallRunWasimStru(floating));
            Assert.False(CmdLineParse.ShallRunStructuralAnalysis(floating));
            Assert.True(CmdLineParse.ShallRunResponseReconstructionPrecompute(floating));
            Assert.False(CmdLineParse.ShallRunResponseReconstruction(floating));

            Assert.True(CmdLineParse.ShallRunVtsFlex5(new[] { "/VtsFlex5" }));
            Assert.True(CmdLineParse.ShallDoUlsResultsOnly(new[] { "/UlsResultsOnly" }));
            Assert.False(CmdLineParse.ShallRunUls(new[] { "/UlsResultsOnly" }));
            Assert.True(CmdLineParse.IsFloatingOwtFatigueDamageReportingEnabled(new[] { "/ReportFatigueHotspotPlate" }));
            // A plain /Report does not turn on floating fatigue reporting; only the hotspot switch
            // does.
            Assert.False(CmdLineParse.IsFloatingOwtFatigueDamageReportingEnabled(new[] { "/Report" }));
        }

        [Fact]
        public void BadOrMissingValuesFallBackAndNamesKeepTheirCase()
        {
            // A value that is not a number, a value of zero and a missing switch all fall back to
            // one run at a time.
            Assert.Equal(1, CmdLineParse.HowManyInParallel(new[] { "/Parallel=many" }));
            Assert.Equal(1, CmdLineParse.HowManyInParallel(new[] { "/Parallel=0" }));
            Assert.Equal(1, CmdLineParse.HowManyInParallel(new[] { "/Batch" }));
            // A number outside the enumeration falls back to FirstCompletedWorkspace.
            Assert.Equal(CloudDirectResultsPostProcessingType.FirstCompletedWorkspace,
                CmdLineParse.DirectResultsPostProcessingType(new[] { "/DirectResults=7" }));
            // An empty report value gives the default file name.
            Assert.Equal(CmdLineParse.DefaultReportFileName, CmdLineParse.GetReportFileName(new[] { "/Report=" }));

            // Switch names are case-sensitive and never match as a prefix of a longer name.
            Assert.Null(CmdLineParse.GetValueOfThisArgument(new[] { "/authclient=x" }, "/AuthClient="));
            Assert.False(CmdLineParse.ShallRunSilent(new[] { "/silent" }));
            Assert.False(CmdLineParse.ContainsArgument(new[] { "/DebugX" }, "/Debug"));
            // A null argument array yields null instead of throwing.
            Assert.Null(CmdLineParse.GetValueOfThisArgument(null, "/Debug"));
        }

        [Fact]
        public void UsageTextListsEverySwitch()
        {
            // Collects each public string constant of Parse that starts with "/", that is, the
            // switch names. A new switch constant therefore fails this test until UsageText
            // mentions it.
            var switches = typeof(CmdLineParse).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.IsLiteral && f.FieldType == typeof(string))
                .Select(f => (string)f.GetRawConstantValue())
                .Where(v => v.StartsWith("/"))
                .ToList();

            Assert.Contains("/AuthClient=", switches);
            Assert.All(switches, s => Assert.Contains(s, CmdLineParse.UsageText));
        }
    }
}
