/*
 * Merges the permanent load SIN result with the dynamic SIN result of a load case. PreExecute only
 * updates the status, and ExecuteTask does the merge. It records the merger version, deletes any
 * earlier combined file, looks up the first permanent load file in PermanentLoads and the dynamic
 * file in the working directory, and throws if either is missing. The merger writes
 * DynamicAndPerm_R1.SIN, which is then moved onto the dynamic file's name, so later steps read the
 * combined result under the old name. Every exception is logged and passed on with the name "SIN
 * Merge".
 */
using System;
using System.IO;
using System.Linq;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using MELVENIX.Sesam.Wind.Helpers;
using MELVENIX.Sesam.Wind.Helpers.ApplicationsUsed;
using MELVENIX.Sesam.Wind.Logger;
using GALDALOR.Sesam.ExecutionModel;
using GALDALOR.Sesam.Wind;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;
using MELVENIX.Sesam.Sif.FatigueResultMapper;
using MELVENIX.Sesam.Wind.Helpers.File;

namespace GALDALOR.Sesam.Wind.ExecutionModel
{
    /// <summary>
    /// Task for merging SIN result files.
    /// </summary>
    public class SinMergeTask : SesamExecutableTask<SesamWindLoadcase>
    {
        private const string ExplicitlyGivenApplicationName = "SIN Merge";
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(System.Reflection.MethodInfo.GetCurrentMethod()?.DeclaringType);

        protected override void PreExecute(IScope scope, object context)
        {
            SetJobStatus(ExecutionFileHelper.GetLc(context), scope);
        }

        private static void SetJobStatus(SesamWindLoadcase lc, IScope scope)
        {
            // Without a combination, neither the scope nor the job status is changed.
            if (lc.Combination != null)
            {
                scope.Status = "Merging SIN files";
                lc.Combination.JobStatus = "Merging SIN files";
            }
        }

        protected override void ExecuteTask(IScope scope, SesamWindLoadcase lc)
        {
            try
            {
                if (Log.IsDebugEnabled) Log.Debug($"ExecuteTask");

                // The version recorded comes from the merger DLL, not from an external executable.
                WriteApplicationVersionUsedToDisk(lc, lc.WorkingDirectory, ExplicitlyGivenApplicationName, Utils.GetVersionOfThisDll("MELVENIX.Sesam.Sif.Merger.dll"));
                WriteSelectedAnalysisStepForTheRunToDisk(lc);

                // Removing the old combined file first means a stale DynamicAndPerm_R1.SIN is not
                // left behind if this run fails.
                DeletePreviouslyGeneratedOutputIfExists(lc);

                //Permanent loads results located in PermanentLoads dir with file extension SIN only
                var loadCasePermLoadPath = Path.Combine(lc.WorkingDirectory, "PermanentLoads");
                // Only the first match of the pattern is used; a missing PermanentLoads folder
                // makes GetFiles throw, which the catch below handles.
                var permLoadFileName = Directory.GetFiles(loadCasePermLoadPath, "StaticLoadsFile_*R*.SIN").FirstOrDefault();

                //Dynamic loads results located in the comb dir
                var rSinFileName = ExecutionFileHelper.GetRSinFileName(lc.StructureFileName, lc.WorkingDirectory);
                // The R SIN name is used as a search pattern, so FirstOrDefault gives null when
                // the file is absent.
                var dynLoadFileName = Directory.GetFiles(lc.WorkingDirectory, rSinFileName).FirstOrDefault();

                var fatigueResultMerger = FatigueResultMergerFactory.Create(lc.WorkingDirectory);

                var outFileName = Path.Combine(lc.WorkingDirectory, "DynamicAndPerm_R1.SIN");

                if (string.IsNullOrEmpty(permLoadFileName))
                {
                    LogAndThrowException("Permanent loads file could not be found in folder: " + loadCasePermLoadPath, lc.WorkingDirectory, ExplicitlyGivenApplicationName);
                }

                if (string.IsNullOrEmpty(dynLoadFileName))
                {
                    LogAndThrowException("Dynamic loads file could not be found in folder: " + lc.WorkingDirectory, lc.WorkingDirectory, ExplicitlyGivenApplicationName);
                }

                // Only the invalid-input and missing-input codes are handled as failures; any
                // other code continues to the move.
                var ret = fatigueResultMerger.Merge(dynLoadFileName, permLoadFileName, outFileName);

                if(ret == FatigueResultMerger.InvalidInput)
                {
                    LogAndThrowException("Message from SinMerge: One or both input files contain errors. File 1: " + dynLoadFileName + ", Files 2: " + permLoadFileName, lc.WorkingDirectory, ExplicitlyGivenApplicationName);
                }
                else if (ret == FatigueResultMerger.MissingInput)
                {
                    LogAndThrowException("Message from SinMerge: One or both input files are missing. File 1: " + dynLoadFileName + ", Files 2: " + permLoadFileName, lc.WorkingDirectory, ExplicitlyGivenApplicationName);
                }

                // The merged result ends up under the dynamic file's name.
                FileUtils.MoveFile(outFileName, dynLoadFileName);

                // Progress is set to 1 only after the move, once the combined file sits under the
                // dynamic file's name.
                scope.Progress = 1;
                scope.Status = "SIN Merge completed";
                scope.Update();
                WriteApplicationVersionUsedEndDateTimeToDisk(lc.WorkingDirectory, ExplicitlyGivenApplicationName);
            }
            catch (Exception ex)
            {
                LogException("Caught exception in SinMergeTask.ExecuteTask:", ex);
                LogAndThrowException(ex, lc.WorkingDirectory, ExplicitlyGivenApplicationName);
            }
        }

        private static void DeletePreviouslyGeneratedOutputIfExists(SesamWindLoadcase lc)
        {
            // Any failure while deleting goes to LogAndThrowException instead of being ignored.
            if (Log.IsDebugEnabled) Log.Debug($"DeletePreviouslyGeneratedOutputIfExists");
            try
            {
                //Remove final result files
                var comSinFile = Path.Combine(lc.WorkingDirectory, "DynamicAndPerm_R1.SIN");
                FileUtils.DeleteFileIfExists(comSinFile);
            }
            catch (Exception ex)
            {
                LogAndThrowException(ex, lc.WorkingDirectory, ExplicitlyGivenApplicationName);
            }
        }
    }
}
