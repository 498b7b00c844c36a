/*
 * Prepares and launches the Wasim_Snapshots step for one wind load case. The constructor sets the
 * application identity and names Wasim_snapshots.lis for post-run verification. PreExecute, under
 * ThisLock, takes the load case from the context and writes job status, application version,
 * timing and the selected analysis step to disk. It then clears earlier snapshot files, writes
 * Wasim_snapshots.inp with timing parameters from GetTimingParameters, and sets that file as the
 * command-line argument. Any failure during this preparation is passed to LogAndThrowException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.Logger;
using GALDALOR.Sesam.Wind.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;
using GALDALOR.Sesam.Wind.ExecutionModel.Tasks.Wasim;
using OBBEBEX.One.TaskExecution.ExecutionModel;

namespace GALDALOR.Sesam.ExecutionModel;

/// <summary>
/// This class wraps Wasim_Snapshots.
/// </summary>
public class WasimSnapshotsTask : WasimTaskBase
{
    private static readonly ISWiMLog Log =
        LoggerFactory.CreateLogger(System.Reflection.MethodInfo.GetCurrentMethod()?.DeclaringType);


    public WasimSnapshotsTask()
    {
        Application = "Wasim";
        DefaultExecutableName = "Wasim_Snapshots";
        ExpectedReturnCode = 0;
        Name = "Run Wasim_Snapshots";
        postExecuteVerificationFiles = new List<string> { "Wasim_snapshots.lis" };
        // The list is empty, so the pattern loop in DeletePreviouslyGeneratedOutputIfExists adds
        // nothing and only the two fixed file names are removed.
        filePatternsOfOutputFilesOfThisTask = new List<string> { };
    }


    /// <summary>
    /// This overload lets callers without a scope use Scope.Current.
    /// </summary>
    public void PreExecute(object context)
    {
        PreExecute(Scope.Current, context);
    }

    protected override void PreExecute(IScope scope, object context)
    {
        if (Log.IsDebugEnabled)
        {
            Log.Debug(nameof(PreExecute));
        }
        // Everything up to the command-line setup runs under ThisLock, so preparations that share
        // that lock object never overlap.
        lock (ThisLock) // if only one job is trying to run this at the time, there is no need to copy xml files (at least not to different working directories)
        {

        var lc = ExecutionFileHelper.GetLc(context);

        try
        {
            SetJobStatus(lc, scope);

            // This is to capture the execution logs with this task
            WriteApplicationVersionUsedToDisk(lc, lc.WorkingDirectory, DefaultExecutableName);

            WriteTimingToDisk(lc, lc.GetSimulationLength(), lc.Model.ProjectSettings.TimeStep,
                lc.Model.ProjectSettings.TimeIncrement, lc.Model.ProjectSettings.OutputPostProcessingTimeIncrement);

            WriteSelectedAnalysisStepForTheRunToDisk(lc);

            // Reset working directory so that the target will always be copied and make sure we are not reading files left by previous run.
            DeletePreviouslyGeneratedOutputIfExists(lc);

            // Create input file
            var inputFile = new WasimInputFile(lc.ProjectDirectory, lc.WorkingDirectory, "Wasim_snapshots.inp");

            (double startTimeInput, double endTimeInput, double snapshotPlotTimeStep, int snapshotNumber) =
                GetTimingParameters(lc, true);

            // The snapshot input refers to Wasim_solve.inp by name and uses
            // WasimSnapshotFilePrefix for the snapshot output names.
            inputFile.CreateSnapshotsInputFile("Wasim_solve.inp", WasimSnapshotFilePrefix, startTimeInput,
                endTimeInput,
                snapshotPlotTimeStep, snapshotNumber);

            SetCommandLineArgumentsForLoadCase(lc, "Wasim_snapshots.inp");
        }
        catch (Exception e)
        {
            LogAndThrowException(e, lc.WorkingDirectory, DefaultExecutableName, nameof(PreExecute));
        }
        } // lock
    }

    private void DeletePreviouslyGeneratedOutputIfExists(SesamWindLoadcase lc)
    {
        if (Log.IsDebugEnabled)
        {
            Log.Debug(nameof(DeletePreviouslyGeneratedOutputIfExists));
        }

        // Each failed attempt logs the error, forces a garbage collection and waits for pending
        // finalizers, then sleeps 0.5 s before trying again. After 10 failures (about 5 s of
        // waiting) the loop ends without throwing, and PreExecute carries on.
        for (var retry = 0; retry < 10; retry++)
        {
            try
            {
                var allFiles = new List<string>();
                // Wasim_snapshots.inp is deleted here, so this cleanup has to run before the new
                // input file is created in PreExecute.
                allFiles.AddRange(Directory.GetFiles(lc.WorkingDirectory, "Wasim_snapshots.inp").ToList());
                allFiles.AddRange(Directory.GetFiles(lc.WorkingDirectory, "Wasim_snapshots.lis").ToList());
                foreach (var filePattern in filePatternsOfOutputFilesOfThisTask)
                {
                    allFiles.AddRange(Directory.GetFiles(lc.WorkingDirectory, filePattern).ToList());
                }

                foreach (var path in allFiles)
                {
                    FileUtils.DeleteFileIfExists(path);
                }
            }
            catch (Exception e)
            {
                Log.Error($"{nameof(DeletePreviouslyGeneratedOutputIfExists)} failed, will do garbage collection and retry. Exception: ", e);
                GC.Collect();
                GC.WaitForPendingFinalizers();
                Thread.Sleep(TimeSpan.FromSeconds(.5));
                continue;
            }

            break;
        }
    }
}
