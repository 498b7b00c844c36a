using System;
using System.IO;
using System.Linq;
using MELVENIX.Sesam.Wind.Common;

namespace MELVENIX.Sesam.Wind.Helpers.CmdLine
{
    /// <summary>
    /// Reads the program's command line. A switch is "/Name" or "/Name=value". Names are compared
    /// with their case, as spelled here: the program's log hides the values of arguments that
    /// contain "Client" or "Secret" by that exact spelling, so "/authsecret=..." is no switch.
    /// Any argument that is not a switch names the workspace file; the first one counts.
    /// </summary>
    public static class Parse
    {
        // Start-up
        public const string Batch = "/Batch";
        public const string Silent = "/Silent";
        public const string ShowConsole = "/Console";
        public const string Help = "/Help";
        public const string HelpShort = "/?";
        public const string OpenWorkspace = "/Open";
        public const string NewWorkspace = "/New";
        public const string Debug = "/Debug";

        // Run settings
        public const string Parallel = "/Parallel=";
        public const string OnlySelected = "/OnlySelected";
        public const string UpdateSeismicFiles = "/UpdateSeismicFiles";

        // Steps of a fixed structure's analysis
        public const string Wajac = "/Wajac";
        public const string Merger = "/Merger";
        public const string Sestra = "/Sestra";
        public const string PostProcessing = "/PostProcessing";

        // Steps of a floating structure's analysis (with /Sestra and /PostProcessing)
        public const string WasimSetup = "/WasimSetup";
        public const string WasimSolve = "/WasimSolve";
        public const string WasimSnapshots = "/WasimSnapshots";
        public const string WasimStru = "/WasimStru";
        public const string ResponseReconstruction = "/ResponseReconstruction";
        public const string ResponseReconstructionPrecompute = "/ResponseReconstructionPrecompute";

        // Analyses other than FLS
        public const string Uls = "/Uls";
        public const string BHawC = "/BHawC";
        public const string Bladed = "/Bladed";
        public const string VtsFlex5 = "/VtsFlex5";
        public const string SpectralConvergence = "/SpectralConvergence";
        public const string SpatialConvergence = "/SpatialConvergence";
        public const string DownloadFromCloud = "/Download";

        // Reports
        public const string Report = "/Report";
        public const string FlsResultsOnly = "/FlsResultsOnly";
        public const string UlsResultsOnly = "/UlsResultsOnly";
        public const string ReportFatigueHotspotMultiDir = "/ReportFatigueHotspotMultiDir";
        public const string ReportFatigueHotspotPlate = "/ReportFatigueHotspotPlate";
        public const string ReportFatigueElementScreening = "/ReportFatigueElementScreening";

        // Cloud
        public const string AuthClient = "/AuthClient=";
        public const string AuthSecret = "/AuthSecret=";
        public const string ApiAddress = "/ApiAddress=";
        public const string AzurePool = "/AzurePool=";
        public const string DirectResults = "/DirectResults=";
        public const string DeleteRegressionTestData = "/DeleteRegressionTestData";
        public const string LogOverrideDir = "/LogOverrideDir=";

        public const string DefaultReportFileName = "SesamWindManagerReport.csv";
        public const string UlsMemberReportSuffix = "_ULSMember";
        public const string UlsPunchReportSuffix = "_ULSPunch";

        /// <summary>
        /// The text that the usage window shows.
        /// </summary>
        public static readonly string UsageText = string.Join(Environment.NewLine,
            "Usage: SesamWindManager [workspace file] [switches]",
            "",
            "Graphical mode:",
            "  (no arguments)                    Open the main window.",
            "  <workspace file>                  Open the workspace.",
            $"  {OpenWorkspace} <workspace file>            Open an existing workspace.",
            $"  {NewWorkspace} <workspace file>             Start a new workspace in the file's folder.",
            $"  {ShowConsole}                          Show a console window for log output.",
            $"  {Help} or {HelpShort}                      Show this text.",
            "",
            $"Command-line mode ({Batch} <workspace file> [switches]); without an analysis switch an FLS analysis runs:",
            $"  {Silent}                           Show no console and no closing prompt.",
            $"  {Debug}                            Start the debugger.",
            $"  {Parallel}<n>                      Run n tasks in parallel (default 1).",
            $"  {OnlySelected}                     Analyse only the selected wave/wind combinations.",
            $"  {UpdateSeismicFiles}               Update the seismic input files.",
            $"  {Wajac} {Merger} {Sestra} {PostProcessing}",
            "                                    Fixed structures: run only these steps (default: all four).",
            $"  {WasimSetup} {WasimSolve} {WasimSnapshots} {WasimStru} {Sestra} {PostProcessing}",
            "                                    Floating structures: the steps to run.",
            $"  {ResponseReconstruction}           Floating: run response reconstruction.",
            $"  {ResponseReconstructionPrecompute} Floating: only precompute the unit responses.",
            $"  {Uls} | {BHawC} | {Bladed} | {VtsFlex5} | {SpectralConvergence} | {SpatialConvergence}",
            "                                    Run this analysis instead of FLS.",
            $"  {Report}[=<file>]                  Write the report (default file {DefaultReportFileName}; ULS reports",
            $"                                    add {UlsMemberReportSuffix} and {UlsPunchReportSuffix} to the name).",
            $"  {FlsResultsOnly}                   Only accumulate FLS results and write the report.",
            $"  {UlsResultsOnly}                   Only collect ULS results and write the reports.",
            $"  {ReportFatigueHotspotMultiDir} | {ReportFatigueHotspotPlate} | {ReportFatigueElementScreening}",
            "                                    Floating: the fatigue damage report to write.",
            "",
            "Cloud (all four of the first switches, or none):",
            $"  {AuthClient}<id> {AuthSecret}<secret> {ApiAddress}<url> {AzurePool}<pool>",
            $"  {DownloadFromCloud}                         Download a finished cloud workspace and write its reports.",
            $"  {DirectResults}{nameof(CloudDirectResultsPostProcessingType.FirstCompletedWorkspace)}|{nameof(CloudDirectResultsPostProcessingType.ReuseLatestInWorkspace)}",
            "                                    Where post-processing of direct results reads its results.",
            $"  {DeleteRegressionTestData}         Delete regression test data, into {LogOverrideDir}<folder>.");

        /// <summary>
        /// The value of the argument: the text after argumentName when it ends with '=', and for a
        /// plain "/Name" the text after "/Name=", or empty when the switch stands alone. Null when
        /// the argument is not given.
        /// </summary>
        public static string GetValueOfThisArgument(string[] args, string argumentName)
        {
            if (args == null || string.IsNullOrEmpty(argumentName))
            {
                return null;
            }

            var withValue = argumentName.EndsWith("=", StringComparison.Ordinal) ? argumentName : argumentName + "=";
            foreach (var arg in args.Where(a => a != null))
            {
                if (string.Equals(arg, argumentName, StringComparison.Ordinal))
                {
                    return string.Empty;
                }

                if (arg.StartsWith(withValue, StringComparison.Ordinal))
                {
                    return arg.Substring(withValue.Length);
                }
            }

            return null;
        }

        public static bool ContainsArgument(string[] args, string argumentName)
        {
            return GetValueOfThisArgument(args, argumentName) != null;
        }

        /// <summary>
        /// The first argument that is not a switch, or null. "/Name" and "/Name=value" are
        /// switches when Name is letters and digits only, so a path such as "/data/ws/a.xml" is a
        /// workspace file.
        /// </summary>
        public static string GetWorkspaceFile(string[] args)
        {
            return args?.FirstOrDefault(a => !string.IsNullOrEmpty(a) && !IsSwitch(a));
        }

        /// <summary>
        /// Graphical mode unless /Batch asks for the command-line mode.
        /// </summary>
        public static bool IsGuiMode(string[] args)
        {
            return !ContainsArgument(args, Batch);
        }

        public static bool ShallShowHelpText(string[] args)
        {
            return ContainsArgument(args, Help) || ContainsArgument(args, HelpShort);
        }

        public static bool ShallShowConsole(string[] args)
        {
            return ContainsArgument(args, ShowConsole);
        }

        public static bool ShallStartExistingWorkspaceInGuiMode(string[] args)
        {
            return ContainsArgument(args, OpenWorkspace) && GetWorkspaceFile(args) != null;
        }

        public static bool ShallStartNewWorkspaceInGuiMode(string[] args)
        {
            return ContainsArgument(args, NewWorkspace) && GetWorkspaceFile(args) != null;
        }

        public static bool ShallRunSilent(string[] args)
        {
            return ContainsArgument(args, Silent);
        }

        /// <summary>
        /// The number of tasks to run in parallel: the value of /Parallel=, and 1 when it is
        /// missing, not a whole number, or below 1.
        /// </summary>
        public static int HowManyInParallel(string[] args)
        {
            return int.TryParse(GetValueOfThisArgument(args, Parallel), out var count) && count >= 1 ? count : 1;
        }

        public static bool ShallAnalyseOnlySelected(string[] args)
        {
            return ContainsArgument(args, OnlySelected);
        }

        public static bool ShallUpdateSeismicFiles(string[] args)
        {
            return ContainsArgument(args, UpdateSeismicFiles);
        }

        /// <summary>
        /// The steps of a fixed structure's analysis. Without any of /Wajac, /Merger, /Sestra and
        /// /PostProcessing all four run; with some of them only those.
        /// </summary>
        public static (bool wajac, bool merger, bool sestra, bool postProcessing) ShallRunASubSetOfTasks(string[] args)
        {
            var wajac = ContainsArgument(args, Wajac);
            var merger = ContainsArgument(args, Merger);
            var sestra = ContainsArgument(args, Sestra);
            var postProcessing = ContainsArgument(args, PostProcessing);

            if (!wajac && !merger && !sestra && !postProcessing)
            {
                return (true, true, true, true);
            }

            return (wajac, merger, sestra, postProcessing);
        }

        public static bool ShallRunWasimSetup(string[] args)
        {
            return ContainsArgument(args, WasimSetup);
        }

        public static bool ShallRunWasimSolve(string[] args)
        {
            return ContainsArgument(args, WasimSolve);
        }

        public static bool ShallRunWasimSnapshots(string[] args)
        {
            return ContainsArgument(args, WasimSnapshots);
        }

        public static bool ShallRunWasimStru(string[] args)
        {
            return ContainsArgument(args, WasimStru);
        }

        public static bool ShallRunStructuralAnalysis(string[] args)
        {
            return ContainsArgument(args, Sestra);
        }

        public static bool ShallRunPostProcessing(string[] args)
        {
            return ContainsArgument(args, PostProcessing);
        }

        public static bool ShallRunResponseReconstruction(string[] args)
        {
            return ContainsArgument(args, ResponseReconstruction);
        }

        public static bool ShallRunResponseReconstructionPrecompute(string[] args)
        {
            return ContainsArgument(args, ResponseReconstructionPrecompute);
        }

        public static bool ShallRunUls(string[] args)
        {
            return ContainsArgument(args, Uls);
        }

        public static bool ShallRunBHawC(string[] args)
        {
            return ContainsArgument(args, BHawC);
        }

        public static bool ShallRunBladed(string[] args)
        {
            return ContainsArgument(args, Bladed);
        }

        public static bool ShallRunVtsFlex5(string[] args)
        {
            return ContainsArgument(args, VtsFlex5);
        }

        public static bool ShallRunSpectralConvergence(string[] args)
        {
            return ContainsArgument(args, SpectralConvergence);
        }

        public static bool ShallRunSpatialConvergence(string[] args)
        {
            return ContainsArgument(args, SpatialConvergence);
        }

        public static bool ShallDownloadFromCloud(string[] args)
        {
            return ContainsArgument(args, DownloadFromCloud);
        }

        public static bool ShallDeleteRegressionTestData(string[] args)
        {
            return ContainsArgument(args, DeleteRegressionTestData);
        }

        public static bool ShallDoFlsResultAccumulationOnly(string[] args)
        {
            return ContainsArgument(args, FlsResultsOnly);
        }

        public static bool ShallDoUlsResultsOnly(string[] args)
        {
            return ContainsArgument(args, UlsResultsOnly);
        }

        public static bool ShallProduceFatigueReport(string[] args)
        {
            return ContainsArgument(args, Report);
        }

        /// <summary>
        /// The report file: the value of /Report=, or the default name when /Report has no value.
        /// </summary>
        public static string GetReportFileName(string[] args)
        {
            var fileName = GetValueOfThisArgument(args, Report);
            return string.IsNullOrWhiteSpace(fileName) ? DefaultReportFileName : fileName;
        }

        /// <summary>
        /// The ULS member and punching report files: the report file name with _ULSMember and
        /// _ULSPunch before its extension, in the project folder.
        /// </summary>
        public static void GetUlsResultFilePaths(string[] args, string projectFolder, out string reportPathForMember, out string reportPathForPunching)
        {
            var reportFile = GetReportFileName(args);
            var folder = Path.GetDirectoryName(reportFile) ?? string.Empty;
            var name = Path.GetFileNameWithoutExtension(reportFile);
            var extension = Path.GetExtension(reportFile);

            reportPathForMember = Path.Combine(projectFolder ?? string.Empty, folder, name + UlsMemberReportSuffix + extension);
            reportPathForPunching = Path.Combine(projectFolder ?? string.Empty, folder, name + UlsPunchReportSuffix + extension);
        }

        /// <summary>
        /// A floating structure's fatigue damage report is written when one of the report type
        /// switches is given.
        /// </summary>
        public static bool IsFloatingOwtFatigueDamageReportingEnabled(string[] args)
        {
            return ContainsArgument(args, ReportFatigueHotspotMultiDir) ||
                   ContainsArgument(args, ReportFatigueHotspotPlate) ||
                   ContainsArgument(args, ReportFatigueElementScreening);
        }

        /// <summary>
        /// The value of /DirectResults= (case ignored); FirstCompletedWorkspace when it is missing
        /// or names no type.
        /// </summary>
        public static CloudDirectResultsPostProcessingType DirectResultsPostProcessingType(string[] args)
        {
            var value = GetValueOfThisArgument(args, DirectResults);
            return Enum.TryParse(value, true, out CloudDirectResultsPostProcessingType type) &&
                   Enum.IsDefined(typeof(CloudDirectResultsPostProcessingType), type)
                ? type
                : CloudDirectResultsPostProcessingType.FirstCompletedWorkspace;
        }

        private static bool IsSwitch(string arg)
        {
            if (arg == HelpShort)
            {
                return true;
            }

            if (arg.Length < 2 || arg[0] != '/')
            {
                return false;
            }

            var nameEnd = arg.IndexOf('=');
            var name = nameEnd < 0 ? arg.Substring(1) : arg.Substring(1, nameEnd - 1);
            return name.Length > 0 && name.All(char.IsLetterOrDigit);
        }
    }
}
