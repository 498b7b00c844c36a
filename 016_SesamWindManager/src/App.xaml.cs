/*
 * Starts the application either as a WPF window or as a console-driven batch run, depending on how
 * the command-line arguments are classified. In batch mode the startup handler reads the four
 * cloud arguments, decides local or cloud execution, then runs the whole workflow inside one Task
 * and blocks on it. That workflow builds a MainWindowViewModel, waits for its licence check, and
 * dispatches to exactly one analysis or report routine. Each analysis routine validates the
 * workspace, runs jobs locally or through the cloud view-model calls, drains the job queue, and
 * may poll until cloud tasks finish. The process then exits.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using SesamWindManager.Telemetry;
using SesamWindManager.ViewModel;
using MELVENIX.Sesam.Results.Floating.Core;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.CmdLine;
using MELVENIX.Sesam.Wind.Helpers.Console;
using MELVENIX.Sesam.Wind.Helpers.Extensions;
using MELVENIX.Sesam.Wind.Logger;
using GALDALOR.Sesam.Wind.ExecutionModel;
using SesamWindManager.Validation.Workspace;
using SesamWindModel;
using static SesamWindManager.Helpers.FontHelper;
using CmdLineParse = MELVENIX.Sesam.Wind.Helpers.CmdLine.Parse;
using MethodBase = System.Reflection.MethodBase;

namespace SesamWindManager
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Class-wide logger, created for the declaring type found by reflection, and shared by
        /// every static and instance method here.
        /// </summary>
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
        /// <summary>
        /// Half a minute, so HideConsoleWindow waits 30,000 milliseconds for a key press before
        /// hiding the console.
        /// </summary>
        private const double ConsoleWindowAutoCloseTimeoutInMinutes = 0.5;
        /// <summary>
        /// Set to true by AppStartUpInCmdMode only when all four cloud arguments are present. It is
        /// then read inside the workflow task, for the AppStyle choice and the precompute branch.
        /// The startup method also reads it after starting the task to pick the wait timeout.
        /// </summary>
        private bool shallRunInCloud = false;

        /// <summary>
        /// Startup event handler. Fonts are registered before any window can be created. Any
        /// exception thrown while choosing or running a mode is caught and logged here, so it does
        /// not propagate out of the startup event.
        /// </summary>
        private void App_Startup(object sender, StartupEventArgs e)
        {
            RegisterFonts();

            if (Log.IsDebugEnabled)
            {
                Log.Debug("Temp. path (normally used for logging): " + Path.GetTempPath());
            }


            try
            {
                // When the arguments are not classified as GUI mode, the batch path runs. That
                // path always ends the process through Environment.Exit.
                if (!CmdLineParse.IsGuiMode(e.Args))
                {
                    AppStartUpInCmdMode(e);
                }
                else
                {
                    AppStartUpInGuiMode(e);
                }
            }
            catch (Exception ex)
            {
                Log.Error($"----> Exception in:{nameof(App_Startup)} => {Log.Debug(ex)}. Args = {e.Args}");
            }
        }

        /// <summary>
        /// Batch entry point. It parses the cloud and debug switches on the startup thread, then
        /// runs the workspace workflow in a Task, waits for it, and exits with code 1. The catch
        /// also exits with code 1, so every path that reaches the end or the catch terminates the
        /// process.
        /// </summary>
        private void AppStartUpInCmdMode(StartupEventArgs e)
        {
            try
            {
                bool cloudModeDeleteRegressionTestData = false;

                // The console is shown unless the arguments ask for a silent run. The same flag
                // later decides whether closing text goes through HideConsoleWindow or straight to
                // Console.
                var shallShowConsole = !CmdLineParse.ShallRunSilent(e.Args);
                if (shallShowConsole)
                {
                    ConsoleManager.ShowConsole();
                }
                // Each lookup yields the text after the given prefix, or a value that fails the
                // IsNullOrEmpty checks below when the argument is absent or empty.
                var authClient = CmdLineParse.GetValueOfThisArgument(e.Args, "/AuthClient=");
                var apiAddress = CmdLineParse.GetValueOfThisArgument(e.Args, "/ApiAddress=");
                var azurePool = CmdLineParse.GetValueOfThisArgument(e.Args, "/AzurePool=");
                var authSecret = CmdLineParse.GetValueOfThisArgument(e.Args, "/AuthSecret=");


                // The /Debug switch only needs to be present. Any non-null lookup result launches
                // the debugger attach prompt before work starts.
                var shallDebug = CmdLineParse.GetValueOfThisArgument(e.Args, "/Debug") != null;
                if (shallDebug)
                {
                    Debugger.Launch();
                }

                // Cloud mode needs all four values non-empty. Regression-data deletion is honoured
                // only in cloud mode.
                if (AllCloudInputParametersDefined(authClient, authSecret, apiAddress, azurePool)) 
                {
                    shallRunInCloud = true;
                    Console.WriteLine("Shall run in cloud.");

                    if (CmdLineParse.ShallDeleteRegressionTestData(e.Args))
                    {
                        cloudModeDeleteRegressionTestData = true;
                        Console.WriteLine(" - Cloud mode: Delete regression test data");
                    }
                } 
                else if (OnlySomeCloudInputParametersDefined(authClient, authSecret, apiAddress, azurePool)) 
                {
                    if (shallShowConsole)
                    {
                        HideConsoleWindow("For a cloud analysis, all arguments must be specified: /AuthClient=, /AuthSecret=, /ApiAddress= and /AzurePool=.");
                    }
                    Environment.Exit(1);
                }

                


                // The whole batch workflow runs in this task. Each return inside it simply ends
                // the task, after which the code below closes the console and exits.
                var task = new Task(() =>
                {
                    LogArgs(e);

                    var filename = CmdLineParse.GetWorkspaceFile(e.Args);
                    Log.Info("Starting Sesam Wind Manager in command line mode.: " + filename);


                    string projectFolder;

                    // If the workspace argument contains a directory separator it is split into
                    // folder and file name. Otherwise the current directory is used as the project
                    // folder. For example, "D:\proj\ws.file" gives folder "D:\proj" and file
                    // "ws.file", while "ws.file" alone keeps the name and uses the working
                    // directory.
                    if (filename.Contains(Path.DirectorySeparatorChar.ToString(CultureInfo.InvariantCulture)))
                    {
                        projectFolder = Path.GetDirectoryName(filename);
                        filename = Path.GetFileName(filename);
                    }
                    else
                    {
                        projectFolder = Directory.GetCurrentDirectory();
                    }

                    // The cloud flag selects AppStyle.DoSAndCloud versus AppStyle.Local. The raw
                    // cloud arguments are handed to the view model as properties so its cloud
                    // calls can use them.
                    var viewModel = new MainWindowViewModel(projectFolder, filename, shallRunInCloud ? AppStyle.DoSAndCloud : AppStyle.Local, false)
                    {
                        AuthClientFromCommandline = authClient,
                        AuthSecretFromCommandline = authSecret,
                        ApiAddressFromCommandline = apiAddress,
                        AzurePoolFromCommandline = azurePool
                    };


                    // Validate license
                    viewModel.LicenseValidationTask.GetAwaiter().GetResult();


                    // The licence task has been waited on just above, so UserHasLicense and
                    // LicenceMessage are final here. Without a licence the task ends and no
                    // analysis runs.
                    if (!viewModel.UserHasLicense)
                    {
                        var licenceMessage = "User has no licence. Message: '" + viewModel.LicenceMessage + "'";
                        Console.WriteLine(licenceMessage);
                        Log.Error(licenceMessage);
                        return;
                    }

                    var licenceMessageOutMessage = "User has licence. Message: '" + viewModel.LicenceMessage + "'";
                    Console.WriteLine(licenceMessageOutMessage);
                    Log.Info(licenceMessageOutMessage);



                    // Regression-data deletion is a standalone cloud action. The /LogOverrideDir=
                    // value is passed as found, and nothing else in the workflow runs afterwards.
                    if (cloudModeDeleteRegressionTestData)
                    {
                        string destinationPath = CmdLineParse.GetValueOfThisArgument(e.Args, "/LogOverrideDir=");
                        viewModel.DeleteRegressionTestDataAsync(destinationPath).GetAwaiter().GetResult();
                        return;
                    }

                    // A null model means the workspace was not opened. The log message
                    // distinguishes an empty folder, then an empty file name, and otherwise names
                    // the combined path.
                    if (viewModel.Model == null)
                    {
                        if (string.IsNullOrEmpty(projectFolder))
                        {
                            Log.Error("Missing project folder. projectFolder: '" + projectFolder + "', projectFile: '" + filename + "'");
                            return;
                        }

                        if (string.IsNullOrEmpty(filename))
                        {
                            Log.Error("Missing project file. projectFolder: '" + projectFolder + "', projectFile: '" + filename + "'");
                            return;
                        }

                        Log.Error("Could not open the workspace " + Path.Combine(projectFolder, filename));

                        return;
                    }

                    // In rare cases, the wind wave combination has not been set yet, because the workspace was not
                    // loaded prior to the check "viewModel.Model == null" above. Wait for it here.
                    if (viewModel.Model.WaveWindCombination == null)
                    {
                        // Polls at most 10 times with 2-second sleeps, so the wait is about 20
                        // seconds at most. The loop stops early once the combination appears. If
                        // it is still null after the last poll, execution continues with it null.
                        for (int i = 0; i < 10; ++i)
                        {
                            Thread.Sleep(TimeSpan.FromSeconds(2));

                            if (viewModel.Model.WaveWindCombination != null)
                            {
                                break;
                            }
                        }
                    }

                    // The Wajac, merger, Sestra and post-processing step switches are taken from
                    // the arguments only for fixed structures. For floating structures they keep
                    // the view model's values, which ValidateViewModelForFloating later inspects.
                    if (viewModel.Model.ProjectSettings.StructureType == StructureType.Fixed)
                    {
                        (viewModel.ShallRunWajac,
                            viewModel.ShallRunMerger,
                            viewModel.ShallRunSestra,
                            viewModel.ShallRunPostProcessing
                        ) = CmdLineParse.ShallRunASubSetOfTasks(e.Args);
                    }

                    viewModel.DirectResultsPostProcessingType = CmdLineParse.DirectResultsPostProcessingType(e.Args);

                    // Parallelism and the direct-results post-processing type are set before
                    // dispatch, so every analysis routine below sees them.
                    SetNumberOfParallelTasks(e, viewModel);

                    // Dispatch runs in a fixed priority order: FLS report only, ULS report only,
                    // BHawC, Bladed, VTS Flex5, spectral convergence, spatial convergence, ULS
                    // analysis, cloud download, and finally FLS analysis as the default. The first
                    // matching switch wins, even when several are given. The two report-only
                    // branches also clear the cloud flag.
                    if (CmdLineParse.ShallDoFlsResultAccumulationOnly(e.Args))
                    {
                        ProduceFlsResultReport(e, viewModel);
                        shallRunInCloud = false;
                        return;
                    }

                    if (CmdLineParse.ShallDoUlsResultsOnly(e.Args))
                    {
                        ProduceUlsResultReport(e, viewModel);
                        shallRunInCloud = false;
                        return;
                    }

                    if (CmdLineParse.ShallRunBHawC(e.Args))
                    {
                        RunBHawcAnalysis(e, viewModel);
                        return;
                    }

                    if (CmdLineParse.ShallRunBladed(e.Args))
                    {
                        RunBladedAnalysis(e, viewModel);
                        return;
                    }

                    if (CmdLineParse.ShallRunVtsFlex5(e.Args))
                    {
                        RunVtsFlex5Analysis(e, viewModel);
                        return;
                    }

                    if (CmdLineParse.ShallRunSpectralConvergence(e.Args))
                    {
                        RunSpectralConvergence(viewModel);
                        return;
                    }

                    if (CmdLineParse.ShallRunSpatialConvergence(e.Args))
                    {
                        RunSpatialConvergenceAnalysis(e, viewModel);
                        return;
                    }

                    if (CmdLineParse.ShallRunUls(e.Args))
                    {
                        RunUlsAnalysis(e, viewModel);
                        return;
                    }

                    if (CmdLineParse.ShallDownloadFromCloud(e.Args))
                    {
                        DownloadFromCloud(e, viewModel);
                        return;
                    }

                    RunFlsAnalysis(e, viewModel);
                });
                // Cloud runs, except the deletion-only run, are waited on for at most one hour.
                // All other runs wait without limit. When Wait times out the code still continues
                // to Environment.Exit, which ends the process while the task may still be running.
                task.Start();

                // Keep process running
                if (shallRunInCloud && !cloudModeDeleteRegressionTestData)
                {
                    // Not the OneCompute timeout in the SDK0, but a different timeout here in SWiM.
                    var timeout = TimeSpan.FromHours(1);
                    task.Wait(timeout);
                }
                else
                {
                    task.Wait();
                }

                // With a visible console the user gets the closing message plus the key-press or
                // timeout prompt. In silent mode the text is only written to standard output.
                if (shallShowConsole)
                {
                    HideConsoleWindow("Terminating...");
                }
                else
                {
                    Console.WriteLine("");
                    Console.WriteLine("Terminating...");
                }

                Environment.Exit(1);
            }
            catch (Exception ex)
            {
                Log.Error($"----> Exception in:{nameof(AppStartUpInCmdMode)} => {Log.Debug(ex)}. Args = {e.Args}");
                Environment.Exit(1);
            }
        }

        /// <summary>
        /// Runs the default fatigue analysis for the workspace's structure type. Each type is
        /// checked first by its validator, which can stop the run before anything starts. Any other
        /// structure type throws, and that exception is caught by the batch catch handler, which
        /// logs and exits.
        /// </summary>
        private void RunFlsAnalysis(StartupEventArgs e, MainWindowViewModel viewModel)
        {
            switch (viewModel.Model.ProjectSettings.StructureType)
            {
                case StructureType.Fixed:
                    if (!ValidateViewModelForFixed(e, viewModel))
                    {
                        return;
                    }

                    if (Log.IsInfoEnabled)
                    {
                        Log.Info("Run Fixed Analysis  " + (shallRunInCloud ? "in the cloud." : "locally.") + ".");
                    }

                    RunFixedAnalysisAsync(e, viewModel).GetAwaiter().GetResult();
                    break;
                case StructureType.Floating:
                {
                    if (!ValidateViewModelForFloating(viewModel))
                    {
                        return;
                    }

                    if (Log.IsInfoEnabled)
                    {
                        Log.Info("Run Floating Analysis " + (shallRunInCloud ? "in the cloud." : "locally.") + ".");
                    }

                    RunFloatingAnalysisAsync(e, viewModel).GetAwaiter().GetResult();
                    break;
                }
                default:
                    throw new ArgumentOutOfRangeException(nameof(viewModel.Model.ProjectSettings.StructureType),
                        viewModel.Model.ProjectSettings.StructureType,
                        "Invalid structure type");
            }

            // In DoS and cloud mode the analysis calls return while cloud tasks are still
            // executing, so this polls until TasksInExecution is empty before the status is logged
            // and the report is built.
            if (viewModel.IsDosAndCloudMode)
            {
                WaitForTasksInExecutionToBeEmpty(viewModel);
            }

            viewModel.LogExecutionStatusListOutput();

            // When the response-reconstruction precompute switch is given, the precompute run is
            // the whole job and no FLS report is produced.
            if (!CmdLineParse.ShallRunResponseReconstructionPrecompute(e.Args))
            {
                ProduceFlsResultReport(e, viewModel);
            }
            else
            {
                // The Precomputing analysis has been run locally or in Cloud. Do not create FLS Fast analysis report now.
            }
        }

        /// <summary>
        /// Downloads a finished cloud workspace and then writes both report kinds. In DoS and cloud
        /// mode it first waits for the download flag and any executing tasks to clear, so the
        /// reports read complete results.
        /// </summary>
        private void DownloadFromCloud(StartupEventArgs e, MainWindowViewModel viewModel)
        {
            viewModel.DownloadFinishedWorkspaceFromCommandLineAsync().GetAwaiter().GetResult();

            if (viewModel.IsDosAndCloudMode)
            {
                WaitForDownloadToFinish(viewModel);
                WaitForTasksInExecutionToBeEmpty(viewModel);
            }

            ProduceUlsResultReport(e, viewModel);
            ProduceFlsResultReport(e, viewModel);
        }

        /// <summary>
        /// ULS runs reuse the fixed-analysis path for any structure type, then wait for cloud tasks
        /// if needed, and finally write the member and punching reports.
        /// </summary>
        private void RunUlsAnalysis(StartupEventArgs e, MainWindowViewModel viewModel)
        {
            if (Log.IsInfoEnabled)
            {
                Log.Info($"Run ULS Analysis. Mode: {viewModel.DirectResultsPostProcessingType}");
            }

            RunFixedAnalysisAsync(e, viewModel).GetAwaiter().GetResult();

            if (viewModel.IsDosAndCloudMode)
            {
                WaitForTasksInExecutionToBeEmpty(viewModel);
            }

            ProduceUlsResultReport(e, viewModel);
        }

        /// <summary>
        /// Spatial convergence has no report step. The wrapper only runs the analysis and, in DoS
        /// and cloud mode, waits for its cloud tasks to finish.
        /// </summary>
        private void RunSpatialConvergenceAnalysis(StartupEventArgs e, MainWindowViewModel viewModel)
        {
            if (Log.IsInfoEnabled)
            {
                Log.Info("Run Spatial Convergence Analysis.");
            }

            RunSpatialConvergence(e, viewModel).GetAwaiter().GetResult();

            if (viewModel.IsDosAndCloudMode)
            {
                WaitForTasksInExecutionToBeEmpty(viewModel);
            }
        }

        /// <summary>
        /// Each superelement wrapper passes its own SuperelementFormatType to
        /// RunSuperelementAnalysisAsync, which rejects workflows other than SuperelementSequential.
        /// It then waits for cloud tasks when in DoS and cloud mode.
        /// </summary>
        private void RunVtsFlex5Analysis(StartupEventArgs e, MainWindowViewModel viewModel)
        {
            if (Log.IsInfoEnabled)
            {
                Log.Info("Run VTS Flex5 Analysis.");
            }

            RunSuperelementAnalysisAsync(e, viewModel, SuperelementFormatType.VTS_FLEX5).GetAwaiter().GetResult();

            if (viewModel.IsDosAndCloudMode)
            {
                WaitForTasksInExecutionToBeEmpty(viewModel);
            }
        }

        /// <summary>
        /// Same sequence as the VTS Flex5 wrapper, using the Bladed format.
        /// </summary>
        private void RunBladedAnalysis(StartupEventArgs e, MainWindowViewModel viewModel)
        {
            if (Log.IsInfoEnabled)
            {
                Log.Info("Run Bladed Analysis.");
            }

            RunSuperelementAnalysisAsync(e, viewModel, SuperelementFormatType.Bladed).GetAwaiter().GetResult();

            if (viewModel.IsDosAndCloudMode)
            {
                WaitForTasksInExecutionToBeEmpty(viewModel);
            }
        }

        /// <summary>
        /// Same sequence as the VTS Flex5 wrapper, using the BHawC format.
        /// </summary>
        private void RunBHawcAnalysis(StartupEventArgs e, MainWindowViewModel viewModel)
        {
            if (Log.IsInfoEnabled)
            {
                Log.Info("Run BHaWC Analysis.");
            }

            RunSuperelementAnalysisAsync(e, viewModel, SuperelementFormatType.BHawC).GetAwaiter().GetResult();

            if (viewModel.IsDosAndCloudMode)
            {
                WaitForTasksInExecutionToBeEmpty(viewModel);
            }
        }

        /// <summary>
        /// True only when none of the four values is null or empty. This is the precondition for
        /// cloud execution.
        /// </summary>
        private static bool AllCloudInputParametersDefined(string authClient, string authSecret,
            string apiAddress, string azurePool)
        {
            return !string.IsNullOrEmpty(authClient) &&
            !string.IsNullOrEmpty(authSecret) &&
            !string.IsNullOrEmpty(apiAddress) &&
            !string.IsNullOrEmpty(azurePool);
        }

        /// <summary>
        /// True when at least one value is non-empty. The caller evaluates it only after
        /// AllCloudInputParametersDefined has failed, which turns it into a partial-input test.
        /// </summary>
        private static bool OnlySomeCloudInputParametersDefined(string authClient, string authSecret,
            string apiAddress, string azurePool)
        {
            return !string.IsNullOrEmpty(authClient) || !string.IsNullOrEmpty(authSecret) ||
                   !string.IsNullOrEmpty(apiAddress) || !string.IsNullOrEmpty(azurePool);
        }

        /// <summary>
        /// GUI startup. After the help-text check, the window shown depends on the number of
        /// arguments. Exceptions are logged and not rethrown, so a failure here leaves no window
        /// open.
        /// </summary>
        private static void AppStartUpInGuiMode(StartupEventArgs e)
        {
            try
            {
                // The telemetry task is not awaited, so startup continues while the telemetry
                // client is being obtained.
                TelemetryFactory.GetTelemetryClient().ConfigureAwait(false);

                if (CmdLineParse.ShallShowConsole(e.Args))
                {
                    ConsoleManager.ShowConsole();
                }

                // A help request takes precedence over all other arguments and shows only the
                // usage window.
                if (CmdLineParse.ShallShowHelpText(e.Args))
                {
                    var usageWindow = new View.UsageWindow();
                    usageWindow.Show();
                    return;
                }

                Log.Info("Starting SWiM in GUI mode.");

                // No arguments opens an empty main window. One argument opens the workspace it
                // names. Two arguments open an existing or new workspace. Any other count, or any
                // unrecognised combination, shows the usage window.
                switch (e.Args.Length)
                {
                    case 0:
                        var mainWindow = new MainWindow();
                        mainWindow.Show();
                        break;

                    case 1:
                        // A single argument that yields no workspace file shows the usage window.
                        if (CmdLineParse.GetWorkspaceFile(e.Args) != null)
                        {
                            var workspaceWindow = new MainWindow(CmdLineParse.GetWorkspaceFile(e.Args));
                            workspaceWindow.Show();

                        }
                        else
                        {
                            var usageWindow = new View.UsageWindow();
                            usageWindow.Show();
                        }

                        break;

                    case 2:
                        if (CmdLineParse.ShallStartExistingWorkspaceInGuiMode(e.Args))
                        {
                            StartExistingWorkspace(e);
                        }
                        else if (CmdLineParse.ShallStartNewWorkspaceInGuiMode(e.Args))
                        {
                            StartNewWorkspace(e);
                        }
                        else
                        {
                            var usageWindow = new View.UsageWindow();
                            usageWindow.Show();
                        }

                        break;
                    default:
                        var usageWindowDefault = new View.UsageWindow();
                        usageWindowDefault.Show();
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Error($"----> Exception in:{nameof(AppStartUpInGuiMode)} => {Log.Debug(ex)}. Args = {e.Args}");
            }
        }

        /// <summary>
        /// The workspace argument is reduced to a folder path, and a project file name is derived
        /// from that path. Any existing file at the combined path is deleted before a main window
        /// is opened with the new-workspace flag set to true.
        /// </summary>
        private static void StartNewWorkspace(StartupEventArgs e)
        {
            try
            {
                string projectFolder = Path.GetDirectoryName(CmdLineParse.GetWorkspaceFile(e.Args));
                var projectFile = Path.GetFileName(projectFolder);

                if (projectFile != null && File.Exists(Path.Combine(projectFolder, projectFile)))
                {
                    File.Delete(Path.Combine(projectFolder, projectFile));
                }

                var newWorkspaceWindow = new MainWindow(projectFolder, projectFile, true);
                newWorkspaceWindow.Show();
            }
            catch (Exception ex)
            {
                Log.Error($"----> Exception in:{nameof(StartNewWorkspace)} => {Log.Debug(ex)}. Args = {e.Args}");
            }
        }

        /// <summary>
        /// Mirrors the batch-mode path handling. A name containing a directory separator is passed
        /// whole to MainWindow, while a bare name is combined with the current working directory.
        /// </summary>
        private static void StartExistingWorkspace(StartupEventArgs e)
        {
            try
            {
                var filename = CmdLineParse.GetWorkspaceFile(e.Args);
                if (filename.Contains(Path.DirectorySeparatorChar.ToString(CultureInfo.InvariantCulture)))
                {
                    var existingWorkspaceWindow = new MainWindow(filename);
                    existingWorkspaceWindow.Show();
                }
                else
                {
                    var existingWorkspaceWindow = new MainWindow(Directory.GetCurrentDirectory(), filename, false);
                    existingWorkspaceWindow.Show();
                }
            }
            catch (Exception ex)
            {
                Log.Error($"----> Exception in:{nameof(StartExistingWorkspace)} => {Log.Debug(ex)}. Args = {e.Args}");
            }
        }

        /// <summary>
        /// Writes every argument on its own line to the info log and the console. Values of
        /// arguments whose text contains "Client" or "Secret" are replaced by "***".
        /// </summary>
        private static void LogArgs(StartupEventArgs e)
        {
            var arguments = new StringBuilder();
            arguments.AppendLine();
            foreach (var s in e.Args)
            {
                arguments.Append("   - arg: ");
                // Everything up to and including the first '=' is kept, and "***" is appended. For
                // example, "/AuthClient=abc" becomes "/AuthClient=***". An argument with no '='
                // gives IndexOf -1, so Substring(0, 0) keeps nothing and only "***" is written.
                if (s.Contains("Client") || s.Contains("Secret"))
                {
                    arguments.Append(s.Substring(0, s.IndexOf('=') + 1)).Append("***").AppendLine();
                    continue;
                }
                arguments.Append(s).AppendLine();
            }

            if (Log.IsInfoEnabled)
            {
                Log.Info(arguments);
            }

            Console.WriteLine(arguments);
        }

        private static void SetNumberOfParallelTasks(StartupEventArgs e, MainWindowViewModel viewModel)
        {
            viewModel.NumberOfParallelTasks = CmdLineParse.HowManyInParallel(e.Args);
        }

        /// <summary>
        /// Pauses one second, then asks WindAnalysisJob to stop processing only after its queue is
        /// empty. The console message is printed only when info logging is enabled. Every analysis
        /// routine and App_Exit call this after queuing jobs.
        /// </summary>
        private static void WaitForJobQueueToBeEmpty()
        {
            if (Log.IsInfoEnabled)
            {
                Log.Info("Terminate job processing, but wait for the job queue to be empty.");
                Console.WriteLine("Terminate job processing, but wait for the job queue to be empty.");
            }
            Thread.Sleep(TimeSpan.FromSeconds(1));
            WindAnalysisJob.TerminateProcessing(waitUntilQueueIsEmpty: true);
        }

        /// <summary>
        /// Polls the view model's TasksInExecution every 10 seconds with no upper limit. Because it
        /// is a do-while loop, there is always at least one 10-second sleep, even when nothing is
        /// executing. Execution status is logged before and after the wait.
        /// </summary>
        private static void WaitForTasksInExecutionToBeEmpty(MainWindowViewModel viewModel)
        {
            if (Log.IsInfoEnabled)
            {
                Log.Info("Wait for analysis to be finished.");
                Console.WriteLine("Wait for analysis to be finished.");
            }

            viewModel.LogExecutionStatusListOutput();

            do
            {
                // Wait for the Cloud analysis to finish.
                Thread.Sleep(TimeSpan.FromSeconds(10));
                if (Log.IsInfoEnabled)
                {
                    var infoMsg = $"Tasks in execution: {viewModel.TasksInExecution.Count}";
                    Log.Info(infoMsg);
                    Console.WriteLine(infoMsg);
                }
            } while (viewModel.TasksInExecution.Any());

            viewModel.LogExecutionStatusListOutput();
            if (Log.IsInfoEnabled)
            {
                Log.Info("Analysis finished.");
                Console.WriteLine("Analysis finished.");
            }
        }

        /// <summary>
        /// Same polling as WaitForTasksInExecutionToBeEmpty, but the loop also continues while
        /// DownloadIsOngoing is true. Both conditions must be false before it returns.
        /// </summary>
        private static void WaitForDownloadToFinish(MainWindowViewModel viewModel)
        {
            if (Log.IsInfoEnabled)
            {
                Log.Info("Wait for analysis and download to be finished.");
                Console.WriteLine("Wait for analysis and download to be finished.");
            }

            viewModel.LogExecutionStatusListOutput();

            do
            {
                // Wait for the Cloud analysis to finish.
                Thread.Sleep(TimeSpan.FromSeconds(10));
                if (Log.IsInfoEnabled)
                {
                    var infoMsg = $"Tasks in execution: {viewModel.TasksInExecution.Count}";
                    Log.Info(infoMsg);
                    Console.WriteLine(infoMsg);
                }
            } while (viewModel.TasksInExecution.Any() || viewModel.DownloadIsOngoing);

            viewModel.LogExecutionStatusListOutput();
            if (Log.IsInfoEnabled)
            {
                Log.Info("Analysis and download finished.");
                Console.WriteLine("Analysis and download finished.");
            }
        }

        /// <summary>
        /// Prints the closing text and then waits for a key press or for the 30-second timeout. The
        /// console is hidden afterwards, so the user has time to read the output before it
        /// disappears.
        /// </summary>
        private static void HideConsoleWindow(string closingTextMessage)
        {
            Console.WriteLine("");
            Console.WriteLine(closingTextMessage);

            Console.WriteLine("");

            Console.WriteLine(
                $"Press any key to close the window, or it will be closed after {ConsoleWindowAutoCloseTimeoutInMinutes} minutes.");
            ConsoleManager.ReadKeyWithTimeOut(TimeSpan.FromMinutes(ConsoleWindowAutoCloseTimeoutInMinutes)
                .TotalMilliseconds);
            ConsoleManager.HideConsole();
        }

        /// <summary>
        /// Fixed-structure analysis, also used for ULS runs. Input files are checked and updated
        /// first. Jobs are then sent to the cloud or run locally, and the local job queue is
        /// drained. Exceptions are logged and swallowed, so callers continue to their report steps
        /// even after a failure.
        /// </summary>
        private async Task RunFixedAnalysisAsync(StartupEventArgs e, MainWindowViewModel viewModel)
        {
            try
            {
                if (viewModel == null)
                {
                    Log.Error("No valid view model. Can not start analysis");
                    return;
                }

                var shallUpdateSeismicFiles = CmdLineParse.ShallUpdateSeismicFiles(e.Args);

                Console.WriteLine("Run Analysis...");

                // The analysis is quasi-static only when neither dynamic option is enabled. For
                // example, DoDynamicAnalysis false and DoDynamicAnalysisModalSuperposition false
                // set DoQuasiStaticAnalysis to true.
                bool windoSolveIsRequired = viewModel.Model.ProjectSettings.DoDynamicAnalysis 
                || viewModel.Model.ProjectSettings.DoDynamicAnalysisModalSuperposition;
                viewModel.DoQuasiStaticAnalysis = !windoSolveIsRequired;

                // Jobs start only when the input check and update returns true. The
                // non-superelement settings are used here, with format None and the seismic-update
                // switch taken from the arguments.
                if (FixedCheckAndUpdateInputFiles.CheckAndUpdateAllInputFiles(viewModel, false, 
                    SuperelementFormatType.None, noNeedToCheckThatFrspScorrIsOne: true, shallUpdateSeismicFiles: shallUpdateSeismicFiles))
                {
                    if (viewModel.IsDosAndCloudMode)
                    {
                        // In DoS and cloud mode the selected wind and wave combinations are
                        // submitted to the cloud. Otherwise they run locally, limited to the
                        // selected ones when the arguments request it.
                        await viewModel.RunSelectedWindWaveCombinationsInOneComputeFromCommandLineAsync();
                    }
                    else
                    {
                        viewModel.RunAll(selectedOnly: CmdLineParse.ShallAnalyseOnlySelected(e.Args));
                    }

                    WaitForJobQueueToBeEmpty();
                }
                else
                {
                    Log.Error("Error in analysis setup. Can not start analysis");
                }
            }
            catch (Exception ex)
            {
                Log.Error("----> Exception in:RunFixedAnalysisAsync => ", ex);
            }
        }

        /// <summary>
        /// Floating analysis. The step switches are set from the arguments according to the
        /// workspace's analysis method, and then either the standard run or response reconstruction
        /// starts. The job queue is drained in every case that does not throw, including when
        /// neither method branch applies.
        /// </summary>
        private async Task RunFloatingAnalysisAsync(StartupEventArgs e, MainWindowViewModel viewModel)
        {
            try
            {
                if (viewModel == null)
                {
                    return;
                }

                // Missing project settings or a missing analysis method make the null-coalescing
                // expression yield true, so those workspaces take the standard
                // direct-load-generation path.
                if (viewModel.Model.ProjectSettings?.AnalysisMethod?.DirectLoadGeneration ?? true)
                {
                    viewModel.ShallRunFloatingWasimSetup = CmdLineParse.ShallRunWasimSetup(e.Args);
                    viewModel.ShallRunFloatingWasimSolve = CmdLineParse.ShallRunWasimSolve(e.Args);
                    viewModel.ShallRunFloatingWasimSnapshots = CmdLineParse.ShallRunWasimSnapshots(e.Args);
                    viewModel.ShallRunFloatingWasimStru = CmdLineParse.ShallRunWasimStru(e.Args);
                    viewModel.ShallRunSestra = CmdLineParse.ShallRunStructuralAnalysis(e.Args);
                    viewModel.ShallRunPostProcessing = CmdLineParse.ShallRunPostProcessing(e.Args);
                    await StartStandardFloatingAnalysis(e, viewModel);
                }
                else if (viewModel.Model.ProjectSettings?.AnalysisMethod?.ResponseReconstruction == true)
                {
                    viewModel.ShallRunResponseReconstruction = CmdLineParse.ShallRunResponseReconstruction(e.Args);
                    viewModel.ShallRunResponseReconstructionPrecompute = CmdLineParse.ShallRunResponseReconstructionPrecompute(e.Args);

                    Log.Info("Run Response Reconstruction...");

                    // Precompute and full reconstruction are made mutually exclusive: whichever
                    // branch runs clears the other flag. Precompute goes to the cloud only when
                    // the cloud flag set at startup is true.
                    if (viewModel.ShallRunResponseReconstructionPrecompute)
                    {
                        viewModel.ShallRunResponseReconstruction = false;

                        if (shallRunInCloud)
                        {
                            Log.Info("Run Response Reconstruction Precompute in OneCompute...");
                            await viewModel.RunPrecomputeUnitResponseInCloud();
                        }
                        else
                        {
                            Log.Info("Run Response Reconstruction Precompute locally...");
                            viewModel.RunPrecomputeUnitResponse();
                        }
                    }
                    else
                    {
                        viewModel.ShallRunResponseReconstructionPrecompute = false;

                        await StartStandardFloatingAnalysis(e, viewModel);
                    }
                }


                WaitForJobQueueToBeEmpty();
            }
            catch (Exception ex)
            {
                Log.Error("----> Exception in:RunFloatingAnalysisAsync => ", ex);
            }
        }

        /// <summary>
        /// Sets the optional floating fatigue report type from the arguments before starting the
        /// selected combinations, so the run knows which damage report to prepare. Exceptions are
        /// logged here and not passed to the caller.
        /// </summary>
        private static async Task StartStandardFloatingAnalysis(StartupEventArgs e, MainWindowViewModel viewModel)
        {
            try
            {
                viewModel.FloatingFlsDamageReportType = GetFloatingFlsDamageReportType(e.Args);
                await viewModel.RunSelectedWindWaveCombinationsAsync();
            }
            catch (Exception ex)
            {
                Log.Error("----> Exception in:StartStandardFloatingAnalysis => ", ex);
            }
        }

        /// <summary>
        /// Superelement conversion run for a given output format. It is allowed only for
        /// SuperelementSequential workflows. Otherwise an error is logged and nothing runs. The
        /// input check is called with true and the requested format, and the analysis then follows
        /// the same local or cloud split as the fixed analysis.
        /// </summary>
        private async Task RunSuperelementAnalysisAsync(StartupEventArgs e, MainWindowViewModel viewModel,
            SuperelementFormatType formatType)
        {
            try
            {
                if (viewModel == null)
                {
                    return;
                }

                if (viewModel.Model.ProjectSettings.WorkflowType != WorkflowType.SuperelementSequential)
                {
                    LogInvalidAnalysisCmdLineArgsError(viewModel.Model.ProjectSettings.WorkflowType);
                    return;
                }

                var onlySelectedWindWaveCombinations = CmdLineParse.ShallAnalyseOnlySelected(e.Args);

                var shallUpdateSeismicFiles = CmdLineParse.ShallUpdateSeismicFiles(e.Args);

                Console.WriteLine("Converting to SuperElement...");

                bool windoSolveIsRequired = viewModel.Model.ProjectSettings.DoDynamicAnalysis 
                || viewModel.Model.ProjectSettings.DoDynamicAnalysisModalSuperposition;
                viewModel.DoQuasiStaticAnalysis = !windoSolveIsRequired;

                if (FixedCheckAndUpdateInputFiles.CheckAndUpdateAllInputFiles(viewModel, true, formatType, 
                    noNeedToCheckThatFrspScorrIsOne: true, shallUpdateSeismicFiles: shallUpdateSeismicFiles))
                {
                    if (viewModel.IsDosAndCloudMode)
                    {
                        await viewModel.RunSuperelementJobsInOneComputeFromCommandLineAsync(formatType);
                    }
                    else
                    {
                        viewModel.RunSuperelementJobs(formatType, onlySelectedWindWaveCombinations);
                    }

                    WaitForJobQueueToBeEmpty();
                }
            }
            catch (Exception ex)
            {
                Log.Error("----> Exception in:RunSuperelementAnalysisAsync => ", ex);
            }
        }

        /// <summary>
        /// Spectral convergence accepts only SuperelementSequential workflows, always runs locally
        /// through RunBHawCSpectralConvergence, and never updates seismic files. It has no cloud
        /// branch, but the caller may still poll for cloud tasks afterwards.
        /// </summary>
        private void RunSpectralConvergence(MainWindowViewModel viewModel)
        {
            try
            {
                if (viewModel == null)
                {
                    return;
                }

                if (viewModel.Model.ProjectSettings.WorkflowType != WorkflowType.SuperelementSequential)
                {
                    LogInvalidAnalysisCmdLineArgsError(viewModel.Model.ProjectSettings.WorkflowType);
                    return;
                }

                Console.WriteLine("Running Spectral Convergence...");

                bool windoSolveIsRequired = viewModel.Model.ProjectSettings.DoDynamicAnalysis 
                || viewModel.Model.ProjectSettings.DoDynamicAnalysisModalSuperposition;
                viewModel.DoQuasiStaticAnalysis = !windoSolveIsRequired;

                if (FixedCheckAndUpdateInputFiles.CheckAndUpdateAllInputFiles(viewModel, false, 
                    SuperelementFormatType.SpectralConvergence, noNeedToCheckThatFrspScorrIsOne: true, 
                    shallUpdateSeismicFiles: false))
                {
                    viewModel.RunBHawCSpectralConvergence();

                    WaitForJobQueueToBeEmpty();
                }
            }
            catch (Exception ex)
            {
                Log.Error("----> Exception in:RunSpectralConvergence => ", ex);
            }
        }

        /// <summary>
        /// Spatial convergence follows the superelement path with the SpatialConvergence format.
        /// The message records how many combinations are selected in the model, whether only
        /// selected ones will run, and the seismic-update setting, and it goes to both log and
        /// console.
        /// </summary>
        private async Task RunSpatialConvergence(StartupEventArgs e, MainWindowViewModel viewModel)
        {
            try
            {
                if (viewModel == null)
                {
                    Log.Error("No valid view model. Can not start analysis");
                    return;
                }

                if (viewModel.Model.ProjectSettings.WorkflowType != WorkflowType.SuperelementSequential)
                {
                    LogInvalidAnalysisCmdLineArgsError(viewModel.Model.ProjectSettings.WorkflowType);
                    return;
                }

                var onlySelectedWindWaveCombinations = CmdLineParse.ShallAnalyseOnlySelected(e.Args);

                var shallUpdateSeismicFiles = CmdLineParse.ShallUpdateSeismicFiles(e.Args);

                string message = $"Running Spatial Convergence, selected : {onlySelectedWindWaveCombinations}, " +
                $"selected in model: {viewModel.WaveWindCombinations.Count(x => x.Selected)}, shallUpdateSeismicFiles: {shallUpdateSeismicFiles}";

                if (Log.IsInfoEnabled)
                {
                    Log.Info(message);
                }

                Console.WriteLine(message);

                bool windoSolveIsRequired = viewModel.Model.ProjectSettings.DoDynamicAnalysis 
                || viewModel.Model.ProjectSettings.DoDynamicAnalysisModalSuperposition;
                viewModel.DoQuasiStaticAnalysis = !windoSolveIsRequired;

                if (FixedCheckAndUpdateInputFiles.CheckAndUpdateAllInputFiles(viewModel, false, 
                    SuperelementFormatType.SpatialConvergence, noNeedToCheckThatFrspScorrIsOne: true, 
                    shallUpdateSeismicFiles: shallUpdateSeismicFiles))
                {
                    if (viewModel.IsDosAndCloudMode)
                    {
                        await viewModel.RunSuperelementJobsInOneComputeFromCommandLineAsync(SuperelementFormatType.SpatialConvergence);
                    }
                    else
                    {
                        viewModel.RunSuperelementJobs(SuperelementFormatType.SpatialConvergence, onlySelectedWindWaveCombinations);
                    }

                    WaitForJobQueueToBeEmpty();
                }
                else
                {
                    Log.Error("Error in analysis setup. Can not start analysis");
                }
            }
            catch (Exception ex)
            {
                Log.Error("----> Exception in:RunSpatialConvergence => ", ex);
            }
        }

        /// <summary>
        /// Builds and saves the fatigue report under the project folder, but only when the
        /// fatigue-report switch is present. Floating structures use the floating report only when
        /// floating OWT damage reporting is also enabled. Every other case uses the fixed-workspace
        /// summary saved as an "FLS" report.
        /// </summary>
        private void ProduceFlsResultReport(StartupEventArgs e, MainWindowViewModel viewModel)
        {
            try
            {
                Log.Info("+------------------------+");
                Log.Info("+  Produce Result Report +");

                if (!CmdLineParse.ShallProduceFatigueReport(e.Args))
                {
                    Log.Info("+      not selected      +");
                    Log.Info("+------------------------+");

                    return;
                }

                var reportPath = Path.Combine(viewModel.ProjectFolderPath, CmdLineParse.GetReportFileName(e.Args));

                if (viewModel.Model.ProjectSettings.StructureType == StructureType.Floating &&
                    CmdLineParse.IsFloatingOwtFatigueDamageReportingEnabled(e.Args))
                {
                    Log.Info("+       Floating         +");
                    Log.Info("+------------------------+");

                    viewModel.FloatingFlsDamageReportType = GetFloatingFlsDamageReportType(e.Args);

                    Log.Info($"+ Report Type: {viewModel.FloatingFlsDamageReportType}");

                    viewModel.ValidateAndGenerateFloatingFlsResultsReport().GetAwaiter().GetResult();

                    Log.Info("+ Validated");

                    viewModel.SaveFloatingFlsResultsReport(reportPath);
                }
                else
                {
                    Log.Info("+         Fixed          +");
                    Log.Info("+                        +");

                    // Both options are turned off before the summary is computed, so the saved
                    // report reflects them.
                    viewModel.ShallShowWorstResultsForEachNode = false;

                    Log.Info("+                        +");

                    viewModel.UseBoundaryValue = false;

                    Log.Info("+                        +");

                    viewModel.SummaryOfResultsAsync().GetAwaiter().GetResult();

                    Log.Info("+                        +");

                    viewModel.SaveFixedWorkspaceReportToFile(reportPath, reportType: "FLS");

                    Log.Info("+------------------------+");
                }
            }
            catch (Exception ex)
            {
                Log.Info("+         Failed         +");
                Log.Info("+------------------------+");
                Log.Error("----> Exception in:ProduceFlsResultReport => ", ex);

                // On failure every argument is logged, with cloud client or secret values
                // masked as in LogArgs.
                foreach (var arg in e.Args)
                {
                    // Each argument is logged on failure, with the same "***" replacement for
                    // "Client" and "Secret" values as in LogArgs.
                    Log.Error("----> Arg: '" + (arg.Contains("Client") || arg.Contains("Secret") ? arg.Substring(0, arg.IndexOf('=') + 1) + "***" : arg) + "'");
                }
            }
        }

        /// <summary>
        /// ULS reports are gated on the same fatigue-report switch as the FLS report. The summary
        /// is computed twice, first without and then with punching check, before both files are
        /// saved to paths derived from the arguments and the project folder.
        /// </summary>
        private static void ProduceUlsResultReport(StartupEventArgs e, MainWindowViewModel viewModel)
        {
            try
            {
                if (!CmdLineParse.ShallProduceFatigueReport(e.Args))
                {
                    return;
                }

                Console.WriteLine("Produce ULS Result Reports...");

                viewModel.SummaryOfUlsResultsAsync(punchCheck: false).GetAwaiter().GetResult();
                viewModel.SummaryOfUlsResultsAsync(punchCheck: true).GetAwaiter().GetResult();
                CmdLineParse.GetUlsResultFilePaths(e.Args, viewModel.ProjectFolderPath, out var reportPathForMember, out var reportPathForPunching);

                viewModel.SaveFixedWorkspaceReportToFile(reportPathForMember, reportType: "ULSMember");
                viewModel.SaveFixedWorkspaceReportToFile(reportPathForPunching, reportType: "ULSPunch");
            }
            catch (Exception ex)
            {
                Log.Error("----> Exception in:ProduceUlsResultReport => ", ex);
            }
        }

        /// <summary>
        /// On application exit, any queued analysis jobs are allowed to finish before processing
        /// stops.
        /// </summary>
        private void App_Exit(object sender, ExitEventArgs e)
        {
            WaitForJobQueueToBeEmpty();
        }

        /// <summary>
        /// Registers one class-level handler so that every TextBox in the application selects its
        /// whole text on focus. Registration happens before base startup, so the handler is in
        /// place before App_Startup can create any window.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            EventManager.RegisterClassHandler(typeof(TextBox), UIElement.GotFocusEvent, new RoutedEventHandler(TextBox_GotFocus));
            base.OnStartup(e);
        }

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                textBox.SelectAll();
            }
        }

        /// <summary>
        /// A floating run is rejected when Wajac or merger steps are requested, since those
        /// switches apply only to fixed structures. The error names the coupled analysis type.
        /// </summary>
        private static bool ValidateViewModelForFloating(MainWindowViewModel viewModel)
        {
            if (!viewModel.ShallRunWajac && !viewModel.ShallRunMerger)
            {
                return true;
            }

            LogInvalidAnalysisCmdLineArgsError(viewModel.Model.ProjectSettings.CoupledAnalysisType);
            return false;
        }

        /// <summary>
        /// Reads the floating step switches from the arguments and rejects combinations the
        /// workflow cannot run. Returning false stops RunFlsAnalysis before any analysis starts.
        /// </summary>
        private static bool ValidateViewModelForFixed(StartupEventArgs e, MainWindowViewModel viewModel)
        {
            viewModel.ShallRunFloatingWasimSetup = CmdLineParse.ShallRunWasimSetup(e.Args);
            viewModel.ShallRunFloatingWasimSolve = CmdLineParse.ShallRunWasimSolve(e.Args);
            viewModel.ShallRunFloatingWasimSnapshots = CmdLineParse.ShallRunWasimSnapshots(e.Args);
            viewModel.ShallRunFloatingWasimStru = CmdLineParse.ShallRunWasimStru(e.Args);

            bool anyFloatingStep = viewModel.ShallRunFloatingWasimSetup || viewModel.ShallRunFloatingWasimSolve ||
                                   viewModel.ShallRunFloatingWasimSnapshots || viewModel.ShallRunFloatingWasimStru;

            bool isInvalid;
            // SuperelementSequential rejects any floating step. IntegratedDirectResults rejects
            // Wajac, merger, Sestra and any floating step. All other workflow types accept every
            // combination.
            switch (viewModel.Model.ProjectSettings.WorkflowType)
            {
                case WorkflowType.SuperelementSequential:
                    isInvalid = anyFloatingStep;
                    break;
                case WorkflowType.IntegratedDirectResults:
                    isInvalid = viewModel.ShallRunWajac || viewModel.ShallRunMerger || viewModel.ShallRunSestra ||
                                anyFloatingStep;
                    break;
                default:
                    isInvalid = false;
                    break;
            }

            if (!isInvalid)
            {
                return true;
            }

            LogInvalidAnalysisCmdLineArgsError(viewModel.Model.ProjectSettings.WorkflowType);
            return false;
        }

        private static void LogInvalidAnalysisCmdLineArgsError(WorkflowType workflowType)
        {
            Log.Error($"The selected analysis or step is not available for a workflow of type {workflowType}");
        }

        private static void LogInvalidAnalysisCmdLineArgsError(CoupledAnalysisType coupledAnalysisType)
        {
            Log.Error($"The selected analysis or step is not available for a coupled analysis of type {coupledAnalysisType}");
        }

        /// <summary>
        /// The first matching switch is used, in this order: multi-directional hotspot, plate
        /// hotspot, element screening. Null means no floating report type was requested.
        /// </summary>
        private static FloatingFlsReportType? GetFloatingFlsDamageReportType(string[] argStrings)
        {
            if (CmdLineParse.ContainsArgument(argStrings, "/ReportFatigueHotspotMultiDir"))
            {
                return FloatingFlsReportType.HotSpotMultiDirectional;
            }

            if (CmdLineParse.ContainsArgument(argStrings, "/ReportFatigueHotspotPlate"))
            {
                return FloatingFlsReportType.HotspotPlate;
            }

            if (CmdLineParse.ContainsArgument(argStrings, "/ReportFatigueElementScreening"))
            {
                return FloatingFlsReportType.ElementScreening;
            }

            return null;
        }
    }
}
