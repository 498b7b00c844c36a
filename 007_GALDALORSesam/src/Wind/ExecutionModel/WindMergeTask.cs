/*
 * Merges an interface load or displacement file with a wind load case's Wajac output and records
 * the resulting Sestra input file on the load case. ExecuteTask chooses the input file and its
 * rotation according to whether the analysis is displacement controlled, and unpacks a zipped file
 * into the working folder. It deletes earlier merge output, then builds and runs a wind operator
 * through WindOperatorFactory. It stores the returned Sestra input file in lc.SestraInputFile.
 * Version start and end records bracket the run under the name "Interface Loads Merge". A file
 * unpacked from a zip is recognised by its fixed name and removed once the merge step returns.
 */
using System;
using System.IO;
using System.Linq;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Logger;
using MELVENIX.Sesam.Wind.NewDataMerger;
using GALDALOR.Sesam.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel.Contexts;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;

namespace GALDALOR.Sesam.Wind.ExecutionModel
{
    public class WindMergeTask : SesamExecutableTask<SesamWindLoadcase>
    {
        // Logger
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger("InterfaceLoadsTask");

        /// <summary>
        /// Fixed name given to the unzipped file in the working folder. ExecuteTask deletes the
        /// wind file only when its name equals this.
        /// </summary>
        public const string UnpackedInterfaceFile = "upacked.interface";

        private const string ExplicitlyGivenApplicationName = "Interface Loads Merge";

        public WindMergeTask()
        {
            Name = "Merge wind data";
        }

        protected override void PreExecute(IScope scope, object context)
        {
            SesamWindLoadcase lc = context.GetLc();
            SetJobStatus(lc, scope);
            CheckUpdateInputData(lc);
        }

        private static void SetJobStatus(SesamWindLoadcase lc, IScope scope)
        {
            if (lc.Combination == null)
            {
                return;
            }
            scope.Status = "Processing in WindMerge";
            lc.Combination.JobStatus = "Processing in WindMerge";
        }

        protected override void ExecuteTask(IScope scope, SesamWindLoadcase lc)
        {
            // Metadata is written here only when Wajac is not part of this run.
            if (!lc.RunWajac)
            {
                WriteMetaDataToDisk(lc, true, false, true);
            }
            WriteApplicationVersionUsedToDisk(lc, lc.WorkingDirectory, ExplicitlyGivenApplicationName);
            WriteSelectedAnalysisStepForTheRunToDisk(lc);

            // Displacement-controlled analysis reads InterfaceDisplacementFile, and later
            // InterfaceDisplacementRotation. Force-controlled analysis reads WindInputFile and
            // WindDataRotation. The name is relative to the project directory.
            string windInputFile = lc.Model.ProjectSettings.DisplacementControlledAnalysis ? lc.Combination.InterfaceDisplacementFile : lc.Combination.WindInputFile;
            var windLoadFile = !string.IsNullOrEmpty(windInputFile) ? Path.Combine(lc.ProjectDirectory, windInputFile) : null;

            // An empty name and a missing file give different messages. No name gives "No
            // Interface file specified.", while a name such as loads.interface that is not found
            // gives Interface file "loads.interface" does not exist.
            if (string.IsNullOrEmpty(windLoadFile) || !File.Exists(windLoadFile))
            {
                string fileKind = lc.Model.ProjectSettings.DisplacementControlledAnalysis ? "Interface Displacement file" : "Interface file";
                string msg = !string.IsNullOrEmpty(windInputFile) ? fileKind + " \"" + windInputFile + "\" does not exist" : "No " + fileKind + " specified.";
                Log.Error(msg);
                LogAndThrowException(msg, lc.WorkingDirectory, ExplicitlyGivenApplicationName);
            }
            // Non-zip paths come back unchanged. A zip is unpacked into the working folder, and
            // the unpacked path is used from here on.
            windLoadFile = UnzipInterfaceFileIfTheFileIsZipped(lc, windLoadFile);

            // Only the file name of the located Wajac L file is kept. It serves as the prefix for
            // both the merge and the BNBCD check.
            string wajacOutputLPrefix = Path.GetFileName(ExecutionFileHelper.FindWajacOutputLFile(lc.StructureFileName, lc.WorkingDirectory, false));

            // Clears the L and S merge output for this FEM file number so files from an earlier
            // merge are not left beside the new ones.
            WindMergeTask.DeletePreviouslyGeneratedOutputIfExists(lc.WorkingDirectory, Path.GetFileName(lc.StructureFilePath), lc.WindMergeData.FemFileNumber, ExplicitlyGivenApplicationName);

            var structureFilePath = lc.StructureFilePath;
            // In displacement-controlled mode the structure file is copied into the working
            // folder, and that copy's path replaces lc.StructureFilePath for the merge.
            if (lc.Model.ProjectSettings.DisplacementControlledAnalysis)
            {
                // Copy the structure file to the working directory
                bool success = ExecutionFileHelper.CopyStructureFileToWaveWindCombinationDirectory(lc, false);
                if (!success)
                {
                    LogAndThrowException("Unable to copy structure file to " + (lc.WorkingDirectory == null ? "null" : lc.WorkingDirectory),
                        lc.WorkingDirectory,
                        ExplicitlyGivenApplicationName,
                        "ExecuteTask");
                }
                structureFilePath = lc.StructureFileNameInWorkingFolderFullPath;
            }

            var analysisType = lc.Model.ProjectSettings.DisplacementControlledAnalysis ? "Displacement controlled analysis" : "Force controlled analysis";

            double windDataRotation = lc.Model.ProjectSettings.DisplacementControlledAnalysis ? lc.Combination.InterfaceDisplacementRotation : lc.Combination.WindDataRotation;
            Log.Info(FormattableString.Invariant($"Start Interface Loads Generation - WajacPrefix: {wajacOutputLPrefix}, workingDirectory: {lc.WorkingDirectory}, windLoadInternalNode: {lc.WindMergeData.InterfaceNodeInternalNodeNumber}, {analysisType}, windFile: {windLoadFile}, increment: {lc.Model.ProjectSettings.TimeIncrement}, windDirection: {windDataRotation}, nodeIdsInWindFile: {lc.Model.ProjectSettings.UseWindMultipleLoadPoints}"));

            // Computed before Build because the operator takes the result as an argument.
            bool shallBnbcdForInterfacePointsBeChecked = ShallBnbcdForInterfacePointsBeChecked(lc.RunWajac, lc.WorkingDirectory, wajacOutputLPrefix);
            (bool success, string sestraInputFile, string errorInfo) windresult = WindOperatorFactory.Build(
                                                                                                             wajacOutputLPrefix,
                                                                                                             lc.WorkingDirectory,
                                                                                                             lc.WindMergeData.InterfaceNodeExternalNodeNumber,
                                                                                                             lc.Model.ProjectSettings.DisplacementControlledAnalysis,
                                                                                                             windLoadFile,
                                                                                                             null,
                                                                                                             lc.Model.ProjectSettings.TimeIncrement,
                                                                                                             windDataRotation,
                                                                                                             lc.WajacContext.SeastateSimlength,
                                                                                                             structureFilePath,
                                                                                                             shallBnbcdForInterfacePointsBeChecked,
                                                                                                             lc.Model.ProjectSettings.UseWindMultipleLoadPoints, false, false, lc.UseMultipleLoadsFiles)
                                                                                                        .Execute();
            // A failed merge is reported with the errorInfo from the result tuple.
            if (!windresult.success)
            {
                LogAndThrowException(windresult.errorInfo, lc.WorkingDirectory, ExplicitlyGivenApplicationName);
            }

            // Clean up unpacked wind-file
            if (Path.GetFileName(windLoadFile) == UnpackedInterfaceFile)
            {
                // Only a path whose file name equals UnpackedInterfaceFile is deleted, and that is
                // the name given to zip contents.
                FileUtils.DeleteFileIfExists(windLoadFile);
            }

            if (Log.IsDebugEnabled)
            {
                Log.Debug("__Setting SestraInputFile to: " + windresult.sestraInputFile);
            }
            // Stored on the load case so the merged Sestra input file name remains available after
            // this task.
            lc.SestraInputFile = windresult.sestraInputFile;
            scope.Progress = 1;
            scope.Status = "Wind Merge completed";
            scope.Update();
            WriteApplicationVersionUsedEndDateTimeToDisk(lc.WorkingDirectory, ExplicitlyGivenApplicationName);
        }

        public static string UnzipInterfaceFileIfTheFileIsZipped(SesamWindLoadcase lc, string interfaceFilePath)
        {
            // The .zip test ignores case, so "loads.ZIP" is unpacked too. A null path gives a null
            // extension and is returned unchanged.
            if (Path.GetExtension(interfaceFilePath)?.ToLowerInvariant() == ".zip")
            {
                //Unzip the file
                string unpackedInterfaceFileName = null;
                try
                {
                    // The helper reports the unpacked file name through the ref argument; an empty
                    // name is treated as an empty archive.
                    interfaceFilePath = MELVENIX.Sesam.Wind.NewDataMerger.Helpers.UnzipIfTheFileIsZippedAndCopyItToTheWorkingFolder(lc.WorkingDirectory, interfaceFilePath,
                                                                                                                UnpackedInterfaceFile, ref unpackedInterfaceFileName);
                    if (string.IsNullOrEmpty(unpackedInterfaceFileName))
                    {
                        throw new WindDataException("The zip-file is empty");
                    }
                }
                catch (Exception e)
                {
                    // A WindDataException, such as the empty-archive case above, is reported by
                    // its message alone. Any other exception is reported by its full text,
                    // including the stack trace.
                    LogAndThrowException(e.GetType() != typeof(WindDataException) ? e.ToString() : e.Message,
                                                lc.WorkingDirectory,
                                                ExplicitlyGivenApplicationName);
                }
                // The unpacked file's extension must match the analysis type. These comparisons
                // are case-sensitive, so "a.interfaceDisp" passes but "a.INTERFACEDISP" does not.
                if (lc.Model.ProjectSettings.DisplacementControlledAnalysis)
                {
                    if (Path.GetExtension(unpackedInterfaceFileName) != ".interfaceDisp")
                    {
                        LogAndThrowException("The zip-file must contain an Interface Displacement file with extension .interfaceDisp",
                                            lc.WorkingDirectory,
                                            ExplicitlyGivenApplicationName);
                    }
                }
                else
                {
                    // Force-controlled runs accept either .interface or .wind contents.
                    if (Path.GetExtension(unpackedInterfaceFileName) != ".interface" && Path.GetExtension(unpackedInterfaceFileName) != ".wind")
                    {
                        LogAndThrowException("The zip-file must contain an Interface Load file with extension .interface or .wind",
                                                lc.WorkingDirectory,
                                                ExplicitlyGivenApplicationName);
                    }
                }
            }
            return interfaceFilePath;
        }


        /// <summary>
        /// Returns true whenever Wajac runs in this load case. Otherwise it looks for one existing
        /// file in the directory whose name contains the given prefix.
        /// </summary>
        private static bool ShallBnbcdForInterfacePointsBeChecked(bool runWajac, string dlcDirectory, string mergedPrefix)
        {
            // If WaJAC were run it shall create BNBDC-files
            if (runWajac)
            {
                return true;
            }
            if (string.IsNullOrEmpty(dlcDirectory))
            {
                return false;
            }
            try
            {
                // SingleOrDefault throws when two or more files match, and Contains throws on a
                // null prefix. Both go to the catch below and yield false. No match also yields
                // false.
                bool wajacLOutputFilesExist = !string.IsNullOrEmpty(Directory.GetFiles(dlcDirectory).SingleOrDefault(f => Path.GetFileName(f).Contains(mergedPrefix)));
                return wajacLOutputFilesExist;
            }
            catch (Exception e)
            {
                Log.Warn(e);
                return false;
            }

        }

        /// <summary>
        /// Removes the L and S merge output files named from the FEM file name and number. Any
        /// failure is passed to LogAndThrowException under the given application name.
        /// </summary>
        internal static void DeletePreviouslyGeneratedOutputIfExists(string workingDirectory, string femFileName, int femFileNumber, string applicationName)
        {
            if (Log.IsDebugEnabled)
            {
                Log.Debug("DeletePreviouslyGeneratedOutputIfExists");
            }
            try
            {
                FileUtils.DeleteFileIfExists(Path.Combine(workingDirectory, FileNames.GetMergeOutputL(femFileName, femFileNumber)));
                FileUtils.DeleteFileIfExists(Path.Combine(workingDirectory, FileNames.GetMergeOutputS(femFileName, femFileNumber)));
            }
            catch (Exception e)
            {
                LogAndThrowException(e, workingDirectory, applicationName);
            }
        }
    }
}
