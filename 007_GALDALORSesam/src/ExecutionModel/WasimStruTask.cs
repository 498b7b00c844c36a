using System;
using System.Collections.Generic;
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
    public class WasimStruTask : WasimTaskBase
    {
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        public WasimStruTask()
        {
            Application = "Wasim";
            DefaultExecutableName = "Wasim_Stru";
            this.ExpectedReturnCode = 0;
            base.Name = "Run Wasim_Stru";

            this.postExecuteVerificationFiles = new List<string> { "Wasim_stru.LIS" };

            // The list is empty, so only the input and listing files are deleted on rerun.
            filePatternsOfOutputFilesOfThisTask = new List<string>();
        }

        /*
         * PreExecute() prepare the execution by generating input files and other necessary preparations.
         * This method must be declared public for the executable model framework to locate and start it (by means of reflection).
         * Important: Many of the operations below may be performed by base class methods, however there may be 
         *            task specific steps which requires that specialized versions of the methods are defined here.
         */
        public void PreExecute(object context) //This method easily conflicts with a base class method, hence the task will not start with the wrong base class method limiting the experienced error messages
        {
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
                    SetJobStatus(lc, scope, "");

                    WriteApplicationVersionUsedToDisk(
                        lc, lc.WorkingDirectory, this.DefaultExecutableName);


                    WriteTimingToDisk(lc,lc.GetSimulationLength(),
                        lc.Model.ProjectSettings.TimeStep,
                        lc.Model.ProjectSettings.TimeIncrement,
                        lc.Model.ProjectSettings.OutputPostProcessingTimeIncrement);

                    WriteSelectedAnalysisStepForTheRunToDisk(lc);


                    //clear old loadcase output if any
                    DeletePreviouslyGeneratedOutputIfExists(lc);
                    
                    // The copy overwrites any existing file, so the check below reads the current
                    // model.
                    if (!ExecutionFileHelper.CopyStructureFileToWaveWindCombinationDirectory(lc, true))
                        LogAndThrowException($"Unable to copy structure file to {lc.WorkingDirectory ?? "null"}", lc.WorkingDirectory,
                            DefaultExecutableName ?? Application!, nameof(PreExecute));

                    //check whether .FEM file is acceptable for Wasim
                    var (containsBodyPrngName, containsSsubsGeoOrPointLoads, failureMessage) = 
                        WasimInputFile.CheckFemFileForWasimStru(lc.StructureFileNameInWorkingFolderFullPath);
                    
                    // The run is rejected only when both conditions are found together; either one
                    // alone is accepted.
                    if (containsBodyPrngName && containsSsubsGeoOrPointLoads)
                    {
                        LogAndThrowException(failureMessage, lc.WorkingDirectory, DefaultExecutableName!,
                            nameof(PreExecute));
                    }

                    var creator = new WasimInputFile(lc.ProjectDirectory, lc.WorkingDirectory, "Wasim_stru.inp");

                    // The structure file id comes from the Morison model file when a separate one
                    // is set, while the prefix and number below always come from the main
                    // structure file.
                    var structureFileName = lc.Model.ProjectSettings.SeparateMorisonModelFile
                        ? lc.Model.ProjectSettings.MorisonModelFile ?? String.Empty
                        : lc.Model.ProjectSettings.StructureFile;
                        
                    var structureFileId = FileNames.GetStructureFilePrefixAndNumber(structureFileName).Item2;
                    
                    var (structureFilePrefixIncludingLc, structureFileNumberIncludingLC) = FileNames.GetStructureFilePrefixAndNumber(lc.Model.ProjectSettings.StructureFile);

                    // The true argument asks for timing for the structural step, unlike the solve
                    // task.
                    var (startTime, simulationLength, outputStep, outputCount) = GetTimingParameters(lc, true);

                    creator.CreateStruInputFile(WasimSnapshotFilePrefix, structureFilePrefixIncludingLc, structureFileNumberIncludingLC.ToString(), structureFileId.ToString(), startTime, simulationLength, outputStep, outputCount);

                    // The command line is set only after the input file is written.
                    WasimTaskBase.SetCommandLineArgumentsForLoadCase(lc, "Wasim_stru.inp");

                }
                catch (Exception e)
                {
                    LogAndThrowException(e, lc.WorkingDirectory,
                        DefaultExecutableName ?? Application!, nameof(PreExecute));
                }
            }
        }

        private void DeletePreviouslyGeneratedOutputIfExists(SesamWindLoadcase lc)
        {
            if (Log.IsDebugEnabled) Log.Debug("DeletePreviouslyGeneratedOutputIfExists");

            // Up to 10 attempts, each failure followed by garbage collection, a finalizer wait and
            // a 0.5 s pause. After the last failure, files may remain and no exception is raised.
            const int nRetries = 10; //10 IS IMPORTANT! Multiple deletion attempts trigger garbage collection/close all file handles in the process (At least in the current version of .NET core, it was different in old provious .NET framework version), failure to do so has caused issues.
            for (int i = 0; i < nRetries; i++)
            {
                try
                {
                    //when rerunning we need to kill old data so we guarantee that all result files are present when NDM merger is running and wind-summary updated etc.
                    var filesToDelete = new List<string>();

                    filesToDelete.AddRange(Directory
                        .GetFiles(lc.WorkingDirectory!, "Wasim_stru.inp").ToList());

                    filesToDelete.AddRange(Directory
                        .GetFiles(lc.WorkingDirectory!, "Wasim_stru.LIS").ToList());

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
