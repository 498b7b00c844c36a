/*
 * Shared base for tasks that run Wasim on a wind load case. It provides one helper that builds the
 * command line from an input file name and another that resolves relative paths to Bladed or SIMA
 * result files for the project's coupled analysis type. It also provides a common PostExecute.
 * That method updates the status, records the end time, scans the files in
 * postExecuteVerificationFiles for error text and checks filePatternsOfOutputFilesOfThisTask for
 * existing output. Both lists start empty here and are protected, so what gets verified depends on
 * what a subclass puts in them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Logger;
using GALDALOR.Sesam.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;
using FileUtils = MELVENIX.Sesam.Wind.Helpers.File.FileUtils;

namespace GALDALOR.Sesam.Wind.ExecutionModel.Tasks.Wasim
{
    public abstract class WasimTaskBase : SesamExecutableTask<SesamWindLoadcase>
    {
        protected const string WasimSnapshotFilePrefix = "Wasim_snap";

        /// <summary>
        /// Files that PostExecute scans for error text.
        /// </summary>
        protected List<string> postExecuteVerificationFiles = new List<string>();

        /// <summary>
        /// File patterns that PostExecute checks for existence in the working folder.
        /// </summary>
        protected List<string> filePatternsOfOutputFilesOfThisTask = new List<string>();

        protected WasimTaskBase()
        {
        }

        protected static readonly object ThisLock = new object();

        internal const string NonSupportedCoupledAnalysisTypeErrorMessage = "Non-supported coupled analysis type";

        /// <summary>
        /// Only the file name without its extension is used: "D:\run\wasim_solve.inp" gives
        /// "/interface=line /input=wasim_solve".
        /// </summary>
        internal static void SetCommandLineArgumentsForLoadCase(SesamWindLoadcase lc, string inputFileName)
        {
            lc.Arguments = "/interface=line " + "/input=" + Path.GetFileNameWithoutExtension(inputFileName);
        }

        /// <summary>
        /// Fills only the ref outputs that belong to the project's coupled analysis type; the rest
        /// keep the values the caller passed in. Paths are made relative to lc.WorkingDirectory.
        /// Any type other than Bladed or Sima throws ArgumentOutOfRangeException before any output
        /// is assigned.
        /// </summary>
        internal static void PrepareBladedOrSimaInputFilePaths(SesamWindLoadcase lc, 
                                                               ref string bladedRelativeResultPrefix,
                                                               ref string bladedPositionsFile,
                                                               ref string bladedSeaFile,
                                                               ref string simaWaveElevFile,
                                                               ref string simaWaveCompFile,
                                                               ref string simaMotionFile,
                                                               ref string simaForceFile)
        {
            switch (lc.Model.ProjectSettings.CoupledAnalysisType)
            {
                case SesamWindModel.CoupledAnalysisType.Bladed:
                    var bladedOutputSubfolder = lc.Combination.BladedOutputFilesFolder;
                    var bladedFilesFolder = Path.Combine(lc.ProjectDirectory, bladedOutputSubfolder);
                    // The Bladed files are simulated in Bladed outside the wind combination folder, 
                    // hence we need to access it via a relative path. 
                    var relativeBladedFilesFolder = FileUtils.MakeRelativePath(lc.WorkingDirectory, bladedFilesFolder, isDirectory: true);

                    var relativeResultPrefixBladed = lc.Combination.BladedOutputFilesName;
                    // With relative folder R and output name DLC1, this gives prefix R\DLC1,
                    // positions file R\DLC1.POS and sea file R\DLC1.SEA.
                    bladedRelativeResultPrefix = Path.Combine(relativeBladedFilesFolder, relativeResultPrefixBladed);
                    bladedPositionsFile = Path.Combine(relativeBladedFilesFolder, relativeResultPrefixBladed + ".POS");
                    bladedSeaFile = Path.Combine(relativeBladedFilesFolder, relativeResultPrefixBladed + ".SEA");
                    break;
                case SesamWindModel.CoupledAnalysisType.Sima:
                    var simaOutputSubfolder = lc.Combination.SimaOutputFilesFolder;
                    var simaInputOutputFilesFolder = Path.Combine(lc.ProjectDirectory, simaOutputSubfolder);
                    // The SIMA files are simulated in SIMA outside the wind combination folder, 
                    // hence we need to access it via a relative path. 
                    var relativeSimaInputOutputFilesFolder = FileUtils.MakeRelativePath(lc.WorkingDirectory, simaInputOutputFilesFolder, isDirectory: true);

                    var relativeResultPrefixSima = lc.Combination.SimaOutputFilesName;
                    // Exactly one of the two wave inputs gets a path and the other is set to null,
                    // so the non-null one shows the caller which wave form to use.
                    if (lc.Model.ProjectSettings.WasimSolveSimaUseWaveElevationFile)
                    {
                        simaWaveElevFile = Path.Combine(relativeSimaInputOutputFilesFolder, relativeResultPrefixSima + ".wave");
                        simaWaveCompFile = null;
                    }
                    else
                    {
                        simaWaveElevFile = null;
                        simaWaveCompFile = Path.Combine(relativeSimaInputOutputFilesFolder, relativeResultPrefixSima + ".wavecomponents");
                    }
                    // The motion and force files are set in both wave modes.
                    simaMotionFile = Path.Combine(relativeSimaInputOutputFilesFolder, relativeResultPrefixSima + ".motion");
                    simaForceFile = Path.Combine(relativeSimaInputOutputFilesFolder, relativeResultPrefixSima + ".force");
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(lc), NonSupportedCoupledAnalysisTypeErrorMessage);
            }
        }

        protected override void PostExecute(IScope scope, object context)
        {
            var lc = context.GetLc();
            SetJobStatus(lc, scope);
            WriteApplicationVersionUsedEndDateTimeToDisk(lc.WorkingDirectory, DefaultExecutableName);
            // Status and end time are written before the checks, so they are recorded even when a
            // check throws.
            try
            {
                ExecutionFileHelper.CheckTheseFilesForErrorAndThrowExceptionWhenErrorTextFound(lc, postExecuteVerificationFiles);
                ExecutionFileHelper.CheckTheseFilePatternsForExistenceAndThrowExceptionWhenFileNotFound(lc, filePatternsOfOutputFilesOfThisTask);
            }
            catch (Exception e)
            {
                LogAndThrowException(e, lc.WorkingDirectory, DefaultExecutableName, MethodBase.GetCurrentMethod().Name);
            }
        }
    }
}
