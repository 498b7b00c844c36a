using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.Logger;
using GALDALOR.Sesam.Wind.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;
using GALDALOR.Sesam.Wind.ExecutionModel.Tasks.Wasim;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using Parse = MELVENIX.Sesam.Wind.Helpers.File.Parse;

namespace GALDALOR.Sesam.ExecutionModel;

/// <summary>
/// This class wraps Wasim_Setup.
/// </summary>
public class WasimSetupTask : WasimTaskBase
{
    private static readonly ISWiMLog Log =
        LoggerFactory.CreateLogger(System.Reflection.MethodInfo.GetCurrentMethod()?.DeclaringType);

    public WasimSetupTask()
    {
        Application = "Wasim";
        DefaultExecutableName = "Wasim_Setup";
        ExpectedReturnCode = 0;
        Name = "Run Wasim_Setup";
        postExecuteVerificationFiles = new List<string> { "Wasim_setup.LIS" };
        // The trailing '?' in these patterns also matches names with one extra character after the
        // base name.
        filePatternsOfOutputFilesOfThisTask = new List<string> { "*.jou?", "setup_nml.log?" };
    }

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
        // The whole preparation runs under the shared lock, so only one load case at a time copies
        // files and writes metadata.
        lock (ThisLock) // if only one job is trying to run this at the time, there is no need to copy xml files (at least not to different working directories)
        {

        var lc = ExecutionFileHelper.GetLc(context);

        try
        {
            // because Wasim_Setup can be run quite late in the work flow, we need to copy the modified ssg file there
            var wasimSsgFilePath = Path.Combine(lc.ProjectDirectory, lc.Model.ProjectSettings.WasimSsgFile);
            // The ssg file is copied before anything else because the input file created below
            // refers to it by its project name.
            if (!ExecutionFileHelper.CopyFileToWaveWindCombinationDirectory(wasimSsgFilePath, lc.WorkingDirectory, true))
            {
                // The null check keeps the message readable when the working directory is missing.
                LogAndThrowException($"Unable to copy \'{wasimSsgFilePath}\' to {lc.WorkingDirectory ?? "null"}",
                    lc.WorkingDirectory, DefaultExecutableName ?? Application, nameof(PreExecute));
            }

            // Get input parameters
            var ssgFile = lc.Model.ProjectSettings.WasimSsgFile;

            string firstInputFilePath = null;
            string secondInputFilePath = null;
            string bladedSeaFilePath = null;
            string simaWaveElevationFilePath = null;
            string simaWaveComponentsFilePath = null;
            string sixthInputFilePath = null;
            string seventhInputFilePath = null;
            PrepareBladedOrSimaInputFilePaths(lc, ref firstInputFilePath, ref secondInputFilePath, ref bladedSeaFilePath,
                ref simaWaveElevationFilePath, ref simaWaveComponentsFilePath,
                ref sixthInputFilePath, ref seventhInputFilePath);

            SetJobStatus(lc, scope);

            DeleteXmlFileStoringExecutionInformation(lc);

            // This is to capture the execution logs with this task
            WriteApplicationVersionUsedToDisk(lc, lc.WorkingDirectory, DefaultExecutableName);

            WriteMetaDataToDisk(lc, true, false);

            // Get Number of Wave Components
            var numberOfWaveComponentsPlusOne = NumberOfWaveComponentsFromBladedOrSimaFile(lc.WorkingDirectory,
                bladedSeaFilePath, simaWaveElevationFilePath, simaWaveComponentsFilePath);

            // Get Model data for InputParameters like NumberOfNodes and NumberOfElements
            WriteModelDataToDisk(lc, MELVENIX.Sesam.Wind.Helpers.FEMFile.Nodes.GetNumberOfNodesInModel(Path.Combine(
                lc.ProjectDirectory, lc.Model.ProjectSettings.StructureFile ?? string.Empty)),
                MELVENIX.Sesam.Wind.Helpers.FEMFile.Beams.GetNumberOfElementsInModel(Path.Combine(lc.ProjectDirectory,
                    lc.Model.ProjectSettings.StructureFile ?? string.Empty)), 0, numberOfWaveComponentsPlusOne);

            WriteTimingToDisk(lc, lc.GetSimulationLength(), lc.Model.ProjectSettings.TimeStep,
                lc.Model.ProjectSettings.TimeIncrement, lc.Model.ProjectSettings.OutputPostProcessingTimeIncrement);

            WriteSelectedAnalysisStepForTheRunToDisk(lc);

            // Reset working directory so that the target will always be copied and make sure we are not reading files left by previous run.
            DeletePreviouslyGeneratedOutputIfExists(lc);

            // Create input file
            var inputFile = new WasimInputFile(lc.ProjectDirectory, lc.WorkingDirectory, "Wasim_setup.inp");
            // Gravity is negated before being passed on, and depth includes this combination's
            // water depth difference.
            inputFile.CreateSetupInputFile(ssgFile, "Wasim", -lc.Model.ProjectSettings.Gravity,
                lc.Model.ProjectSettings.Depth + lc.Combination.WaterDepthDifference);

            SetCommandLineArgumentsForLoadCase(lc, "Wasim_setup.inp");
        }
        catch (Exception e)
        {
            LogAndThrowException(e, lc.WorkingDirectory, DefaultExecutableName, nameof(PreExecute));
        }

        } // lock
    }

    /// <summary>
    /// This method will try and find a number of wave components from supplied seafile or SIMA files 
    /// </summary>
    /// <param name="loadcaseWorkingDirectory"></param>
    /// <param name="relativeBladedSeaFilePath"></param>
    /// <param name="relativeSimaWaveElevationFilePath"></param>
    /// <param name="relativeSimaWaveComponentsFilePath"></param>
    /// <returns> Number of wave components or "0" </returns>
    internal static string NumberOfWaveComponentsFromBladedOrSimaFile(string loadcaseWorkingDirectory,
        string relativeBladedSeaFilePath, string relativeSimaWaveElevationFilePath,
        string relativeSimaWaveComponentsFilePath)
    {
        return Parse.GetNumberOfWaveComponentsFromBladedOrSimaFile(loadcaseWorkingDirectory,
            relativeBladedSeaFilePath, relativeSimaWaveElevationFilePath,
            relativeSimaWaveComponentsFilePath);
    }

    private void DeletePreviouslyGeneratedOutputIfExists(SesamWindLoadcase lc)
    {
        if (Log.IsDebugEnabled)
        {
            Log.Debug(nameof(DeletePreviouslyGeneratedOutputIfExists));
        }

        // Files may still be held open by a just-finished process; each failed attempt forces
        // finalizers to release handles and waits half a second, giving up silently after ten
        // attempts.
        for (var retry = 0; retry < 10; retry++)
        {
            try
            {
                var allFiles = new List<string>();
                // The listing file is removed along with the output patterns so the post-execution
                // check cannot succeed on a stale listing.
                allFiles.AddRange(Directory.GetFiles(lc.WorkingDirectory, "Wasim_setup.LIS").ToList());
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
