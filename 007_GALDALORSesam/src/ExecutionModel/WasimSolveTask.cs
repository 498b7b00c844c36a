/*
 * Prepares one load case for a Wasim solve run. PreExecute copies the mass input file into the
 * working directory, and in some cases the SSG file too. It then writes version, timing and
 * analysis-step files, clears earlier outputs, writes Wasim_solve.inp and registers it as the
 * command-line argument. Two flags taken from the project settings switch the input between the
 * plain solve and the Morison-load response-reconstruction variants. All of this runs under
 * ThisLock, and any exception is passed to LogAndThrowException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;
using GALDALOR.Sesam.Wind.ExecutionModel.Tasks.Wasim;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.Logger;

namespace GALDALOR.Sesam.ExecutionModel
{
    public class WasimSolveTask : WasimTaskBase
    {
        /// <summary>
        /// MethodBase.GetCurrentMethod() here is the static initializer, so DeclaringType resolves
        /// to WasimSolveTask and log entries carry this class.
        /// </summary>
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        public WasimSolveTask()
        {
            Application = "Wasim";
            DefaultExecutableName = "Wasim_Solve";
            this.ExpectedReturnCode = 0;
            base.Name = "Run Wasim_Solve";

            // Wasim_solve.LIS is also deleted by DeletePreviouslyGeneratedOutputIfExists before
            // each run, so a listing from a previous run does not remain in the working directory.
            this.postExecuteVerificationFiles = new List<string> { "Wasim_solve.LIS" };

            // These are search patterns for Directory.GetFiles in the cleanup method; the first
            // evaluates to "Wasim_solve.log_*", which matches for example "Wasim_solve.log_1".
            this.filePatternsOfOutputFilesOfThisTask = new List<string>
            {
                Path.GetFileNameWithoutExtension("Wasim_solve.inp") + ".log_*",
                "time.info",
            };
        }

        /*
         * PreExecute() prepare the execution by generating input files and other necessary preparations.
         * This method must be declared public for the executable model framework to locate and start it (by means of reflection).
         * Important: Many of the operations below may be performed by base class methods, however there may be 
         *            task specific steps which requires that specialized versions of the methods are defined here.
         */
        public void PreExecute(object context) //This method easily conflicts with a base class method, hence the task will not start with the wrong base class method limiting the experienced error messages
        {
            // Forwards to the protected overload, supplying the ambient Scope.Current.
            PreExecute(Scope.Current, context);
        }

        /*
        * PreExecute() prepare the execution by generating input files and other necessary preparations.
        * All IOC attributes must be defined in this method, because the attributes are not inherited from the base class method.
        */
        protected override void PreExecute(IScope scope, object context)
        {
            if (Log.IsDebugEnabled) Log.Debug("PreExecute");
            lock (ThisLock)
            {
                var lc = ExecutionFileHelper.GetLc(context);
                try
                {
                    // True only when the analysis method enables response reconstruction and the
                    // reconstruction settings include Morison loads; a null anywhere in either
                    // chain counts as false.
                    var responseReconstructionWithMorisonLoads =
                        (lc.Model.ProjectSettings?.AnalysisMethod?.ResponseReconstruction ?? false) &&
                        (lc.Model.ProjectSettings?.ResponseReconstruction?.IncludeMorisonLoads ?? false);

                    // Reconstruction true, Morison loads true and explicit conditions false gives
                    // true; setting explicit conditions to true gives false.
                    var usePrecomputedUnitResponseFiles = responseReconstructionWithMorisonLoads &&
                        !(lc.Model.ProjectSettings?.ResponseReconstruction?.ExplicitWasimLoadingConditions ?? false);

                    // A missing mass file name and a failed copy both abort through
                    // LogAndThrowException before any other file is written.
                    if (lc.Model.ProjectSettings.WasimMassInputFile == null)
                    {
                        LogAndThrowException($"Wasim mass input file not defined.", lc.WorkingDirectory,
                             DefaultExecutableName ?? Application!, nameof(PreExecute));
                    }
                    else if (!ExecutionFileHelper.CopyFileToWaveWindCombinationDirectory(
                         Path.Combine(lc.ProjectDirectory, lc.Model.ProjectSettings.WasimMassInputFile),
                         lc.WorkingDirectory, true))
                    {
                        LogAndThrowException($"Unable to copy structure file to {lc.WorkingDirectory ?? "null"}",
                             lc.WorkingDirectory, DefaultExecutableName ?? Application!, nameof(PreExecute));
                    }

                    // Only the configured name goes into the input file, because the copy above
                    // has already placed the file in the working directory.
                    var massInputFileName = lc.Model.ProjectSettings.WasimMassInputFile;

                    SetJobStatus(lc, scope, "");
                    // The XML file holding execution information is removed only for Morison-load
                    // reconstruction runs.
                    if (responseReconstructionWithMorisonLoads)
                        this.DeleteXmlFileStoringExecutionInformation(lc);

                    WriteApplicationVersionUsedToDisk(
                       lc, lc.WorkingDirectory, this.DefaultExecutableName);

                    WriteTimingToDisk(
                         lc,
                         lc.GetSimulationLength(),
                         lc.Model.ProjectSettings.TimeStep,
                         lc.Model.ProjectSettings.TimeIncrement,
                         lc.Model.ProjectSettings.OutputPostProcessingTimeIncrement);

                    WriteSelectedAnalysisStepForTheRunToDisk(lc);

                    //clear old loadcase output if any
                    DeletePreviouslyGeneratedOutputIfExists(lc);

                    // Wasim_solve.inp is generated through this creator only after the cleanup
                    // above, because that cleanup deletes Wasim_solve.inp; swapping the order
                    // would remove the new input.
                    var creator = new WasimInputFile(lc.ProjectDirectory, lc.WorkingDirectory, "Wasim_solve.inp");

                    var wasimSsgFile = lc.Model.ProjectSettings.WasimSsgFile;

                    // Uses the structure model file when WasimUseStructureModelFile is set,
                    // otherwise the Morison model file, falling back to an empty string when that
                    // is null.
                    var structureFileName = lc.Model.ProjectSettings.WasimUseStructureModelFile
                        ? lc.Model.ProjectSettings.StructureFile
                        : lc.Model.ProjectSettings.MorisonModelFile ??
                          string.Empty;

                    // The prefix is then rewritten as a path from the working directory to the
                    // project directory, because the input file is read from the working
                    // directory.
                    var (structureFilePrefix, structureFileNumber) = FileNames.GetStructureFilePrefixAndNumber(structureFileName);

                    var structureFilePrefixRelToInputFile =
                         Path.Combine(FileUtils.MakeRelativePath(lc.WorkingDirectory, lc.ProjectDirectory, true),
                             structureFilePrefix);

                    // These stay null unless PrepareBladedOrSimaInputFilePaths assigns them
                    // through ref, and they are handed unchanged to CreateSolveInputFile.
                    string? massFile = null;
                    string? massHydroFile = null;
                    string? loadFile = null;
                    string? motFile = null;
                    string? maxMinFile = null;
                    string? ampResultFile = null;
                    string? syntResultFile = null;

                    PrepareBladedOrSimaInputFilePaths(lc,
                        ref massFile,
                        ref massHydroFile,
                        ref loadFile,
                        ref motFile,
                        ref maxMinFile,
                        ref ampResultFile,
                        ref syntResultFile);

                    // These defaults describe the plain solve without reconstruction;
                    // precomputedFilesInitialized stays false on every path in this method.
                    var explicitWasimLoadingConditionsEnabled = false;
                    var explicitWasimLoadingConditionsText = "";
                    var wasimUnitResponseSsgFileRelativeToSimulation = "";
                    var precomputedFilesInitialized = false;

                    if (responseReconstructionWithMorisonLoads)
                    {
                        // Only Item1 of the result, the failure message, is used; any non-empty
                        // message aborts preparation.
                        var failureMsgForPrecomputedFiles =
                            PrecomputeFiles.GetPrecomputedUnitResponseFilesAndMessages(lc.Model, lc.ProjectDirectory, string.Empty)
                                .Item1;

                        if (!string.IsNullOrEmpty(failureMsgForPrecomputedFiles))
                        {
                            LogAndThrowException(failureMsgForPrecomputedFiles, lc.WorkingDirectory,
                                GetDisplayApplicationName()!, nameof(PreExecute));
                        }

                        // With explicit loading conditions, Wasim is pointed at the fixed name
                        // "wasim_dummy.ssg"; otherwise it uses the configured SSG file.
                        wasimUnitResponseSsgFileRelativeToSimulation =
                            lc.Model.ProjectSettings.ResponseReconstruction.ExplicitWasimLoadingConditions
                                ? "wasim_dummy.ssg"
                                : lc.Model.ProjectSettings.WasimSsgFile;

                        if (lc.Model.ProjectSettings?.ResponseReconstruction?.ExplicitWasimLoadingConditions ?? false)
                        {
                            explicitWasimLoadingConditionsEnabled = true;

                            var explicitData = lc.Model.ProjectSettings?.ResponseReconstruction?.ExplicitData;

                            // The six values are joined with commas using the invariant culture,
                            // so the decimal separator is a dot on every machine. A null component
                            // prints 0: Dx 1.5, Heel 2 and the rest null gives "1.5,0,0,2,0,0". A
                            // null ExplicitData leaves every slot empty, giving ",,,,,".
                            explicitWasimLoadingConditionsText =
                                $"{explicitData?.Dx.GetValueOrDefault().ToString(CultureInfo.InvariantCulture)}," +
                                $"{explicitData?.Dy.GetValueOrDefault().ToString(CultureInfo.InvariantCulture)}," +
                                $"{explicitData?.Dz.GetValueOrDefault().ToString(CultureInfo.InvariantCulture)}," +
                                $"{explicitData?.Heel.GetValueOrDefault().ToString(CultureInfo.InvariantCulture)}," +
                                $"{explicitData?.Trim.GetValueOrDefault().ToString(CultureInfo.InvariantCulture)}," +
                                $"{explicitData?.RotZ.GetValueOrDefault().ToString(CultureInfo.InvariantCulture)}";

                            // The dummy SSG name replaces the configured SSG file as the first
                            // argument of CreateSolveInputFile.
                            wasimSsgFile = wasimUnitResponseSsgFileRelativeToSimulation;
                        }
                        else
                        {
                            // Without explicit conditions the project's SSG file is copied into
                            // the working directory, and a failed copy aborts preparation.
                            var precomputedFile = Path.Combine(lc.ProjectDirectory,
                                lc.Model.ProjectSettings.WasimSsgFile);

                            if (!ExecutionFileHelper.CopyFileToWaveWindCombinationDirectory(precomputedFile,
                                lc.WorkingDirectory!, true))
                            {
                                LogAndThrowException(
                                    $"Unable to copy '{precomputedFile}' to {lc.WorkingDirectory ?? "null"}",
                                    lc.WorkingDirectory,
                                    DefaultExecutableName ?? Application!, nameof(PreExecute));
                            }
                        }
                    }

                    // Of these values, only simulationLength and outputStep are used below.
                    var (startTime, simulationLength, outputStep, outputCount) =
                        GetTimingParameters(lc, false);

                    var endTime = simulationLength;

                    if (lc.Model.ProjectSettings?.AnalysisMethod?.ResponseReconstruction ?? false)
                    {
                        if (lc.Model.ProjectSettings?.ResponseReconstruction?.IncludeMorisonLoads ?? false)
                        {
                            // The test here is the same as responseReconstructionWithMorisonLoads,
                            // and in that case the end time gains one output step. For example,
                            // simulationLength 600 with outputStep 0.5 gives 600.5; in all other
                            // cases endTime equals simulationLength.
                            endTime = outputStep + simulationLength;
                        }
                    }

                    // Gravity is passed negated. The combination's water depth difference is added
                    // to the depth only when response reconstruction is off: depth 30 with
                    // difference 2 gives 32 without reconstruction and 30 with it.
                    creator.CreateSolveInputFile(
                        wasimSsgFile,
                        "Wasim",
                        "0",
                        massInputFileName,
                        outputStep,
                        endTime,
                        "Wasim.frc",
                        "Wasim_loadTransfer",
                        "Wasim.mot",
                        "Wasim.par",
                        "Wasim",
                        -lc.Model.ProjectSettings.Gravity,
                        lc.Model.ProjectSettings.Depth +
                        (lc.Model.ProjectSettings.AnalysisMethod?.ResponseReconstruction ?? false
                            ? 0.0
                            : lc.Combination.WaterDepthDifference),
                        structureFilePrefixRelToInputFile,
                        structureFileNumber.ToString(),
                        0.0,
                        lc.Model.ProjectSettings.CoupledAnalysisType,
                        massFile,
                        massHydroFile,
                        loadFile,
                        motFile,
                        maxMinFile,
                        ampResultFile,
                        syntResultFile,
                        responseReconstructionWithMorisonLoads,
                        usePrecomputedUnitResponseFiles,
                        explicitWasimLoadingConditionsEnabled,
                        explicitWasimLoadingConditionsText,
                        wasimUnitResponseSsgFileRelativeToSimulation,
                        precomputedFilesInitialized);

                    // This comes last, so the argument is registered only once the input file has
                    // been written.
                    WasimTaskBase.SetCommandLineArgumentsForLoadCase(lc, "Wasim_solve.inp");

                }
                catch (Exception e)
                {
                    // Catches every failure in the block, including the aborts raised above, and
                    // reports it with DefaultExecutableName, which the constructor always sets.
                    LogAndThrowException(e, lc.WorkingDirectory,
                         DefaultExecutableName!, nameof(PreExecute));
                }
            }
        }

        private void DeletePreviouslyGeneratedOutputIfExists(SesamWindLoadcase lc)
        {
            if (Log.IsDebugEnabled) Log.Debug("DeletePreviouslyGeneratedOutputIfExists");

            const int nRetries = 10; //10 IS IMPORTANT! Multiple deletion attempts trigger garbage collection/close all file handles in the process (At least in the current version of .NET core, it was different in old provious .NET framework version), failure to do so has caused issues.
            // A pass that deletes everything reaches the break. A failing pass logs the error,
            // forces a collection, waits for finalizers and sleeps 0.5 s before the next pass.
            // After the tenth failure the loop ends and the method returns without raising.
            for (int i = 0; i < nRetries; i++)
            {
                try
                {
                    //when rerunning we need to kill old data so we guarantee that all result files are present when NDM merger is running and wind-summary updated etc.
                    var filesToDelete = new List<string>();

                    // The list is rebuilt on every attempt, so files already deleted in an earlier
                    // attempt are not listed again.
                    filesToDelete.AddRange(Directory
                        .GetFiles(lc.WorkingDirectory!, "Wasim_solve.inp").ToList());

                    filesToDelete.AddRange(Directory
                        .GetFiles(lc.WorkingDirectory!, "Wasim_solve.LIS").ToList());

                    // Applies the patterns set in the constructor, such as "Wasim_solve.log_*" and
                    // "time.info".
                    foreach (string s in filePatternsOfOutputFilesOfThisTask)
                    {
                        filesToDelete.AddRange(Directory
                         .GetFiles(lc.WorkingDirectory!, s).ToList());
                    }

                    foreach (var s in filesToDelete)
                    {
                        FileUtils.DeleteFileIfExists(s);
                    }
                }
                catch (Exception e)
                {
                    Log.Error("DeletePreviouslyGeneratedOutputIfExists failed, will do garbage collection and retry. Exception: ", e);
                    // Collecting and then waiting for pending finalizers lets finalizable objects
                    // that still hold file handles release them before the next attempt.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    Thread.Sleep(TimeSpan.FromSeconds(0.5));
                    continue;
                }
                break;
            }

        }
    }
}
