/*
 * Prepares and finishes a Sestra run for a calm-sea gravity load case whose results become
 * superelement data. PreExecute resolves the load case from the context, updates the status and
 * version records, finds the L input file and clears an old Sestra log. When an input file is
 * needed, it also checks the application version, adjusts the S-file and writes and validates a
 * new Sestra input file. PostExecute checks the Sestra log, converts the results into
 * SuperElementData.dat through one of two converter methods chosen by the format, and copies that
 * file to the superelement folder. Both phases report failures through LogAndThrowException.
 */
using System;
using System.IO;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using GALDALOR.Sesam.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel.Contexts;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Converters.SuperElement;
using MELVENIX.Sesam.Wind.Converters.SuperElement.Helpers;
using MELVENIX.Sesam.Wind.Helpers;
using MELVENIX.Sesam.Wind.Helpers.BHawC;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.InputFile;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.SFile;
using MELVENIX.Sesam.Wind.Logger;
using System.Reflection;

namespace GALDALOR.Sesam.Wind.ExecutionModel
{
    /// <summary>
    /// Task class which performs Sestra analysis for SuperElement
    /// </summary>
    /// <remarks>Run Sestra for calmsea gravity load</remarks>
    public class SestraCalmSeaGravityBHawCLoadCaseTask : SestraTaskBase
    {
        /// <summary>
        /// MethodBase.GetCurrentMethod inside a static initializer returns the type initializer, so
        /// DeclaringType is this class and the logger is named after it.
        /// </summary>
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
        private readonly MfileHelper mFileHelper;
        private readonly SuperElementDataFile superElementDataFile;

        /// <summary>
        /// Create instance of SestraCalmSeaGravityBHawCLoadCaseTask
        /// </summary>
        public SestraCalmSeaGravityBHawCLoadCaseTask()
        {
            this.mFileHelper = new MfileHelper();
            // The data-file converter is built around the helper created on the line above, so the
            // two lines must stay in this order.
            this.superElementDataFile = new SuperElementDataFile(this.mFileHelper);
        }

        /// <summary>
        /// Post execution for calm sea with gravity load
        /// </summary>
        /// <param name="scope">Execution scope</param>
        /// <param name="context">Current context</param>
        protected override void PostExecute(IScope scope, object context)
        {
            if (Log.IsDebugEnabled) Log.Debug("PreExecute");

            // The load case is resolved outside the try block, so a failure here is not wrapped in
            // the converter error message below.
            SesamWindLoadcase lc = ExecutionFileHelper.GetLc(context);
            SetSestraDsfMode(lc);

            // Job status is set again after the run. SetJobStatus swallows its own errors, so this
            // call never stops post-processing.
            SetJobStatus(lc);

            WriteApplicationVersionUsedEndDateTimeToDisk(lc.WorkingDirectory);
            // Sestra errors are checked before the converter reads the log and structure file, so
            // it does not run on a failed analysis.
            CheckForErrorInSestraOutputFile(context);

            try
            {
                string sFile = Path.Combine(lc.WorkingDirectory, lc.StructureFileName);
                // The Sestra log path is built from the root prefix with file number 1. The same
                // path pattern is used when the old log is deleted before the run.
                string sescan = FileNames.GetSesamFilePath(lc.WorkingDirectory, lc.RootPrefix, FileSymbol.SestraOut, 1, FileExtension.Log);
                string superElementDataFileName = Path.Combine(lc.WorkingDirectory, "SuperElementData.dat");
                // BHawC output gets the root prefix, gravity and the below-mud setting. Every
                // other format gets the structure file prefix and neither of those values.
                if (lc.ConvertFormat == SuperelementFormatType.BHawC)
                {
                    // Gravity is passed only when self weight is included. For example, with
                    // IncludeSelfWeight false the converter receives 0 instead of the project
                    // gravity.
                    superElementDataFile.ConvertToSiemensFormat(sFile, sescan, superElementDataFileName, lc.ConvertFormat.ToString(), lc.RootPrefix, lc.Model.ProjectSettings.CalculateDampingForSuperelement, lc.Model.ProjectSettings.IncludeSelfWeight ? lc.Model.ProjectSettings.Gravity : 0, lc.Model.ProjectSettings.BelowMud, TasksHelper.GetSuperelementConversionSignature());
                }
                else
                {
                    superElementDataFile.ConvertToBladedFormat(sFile, sescan, superElementDataFileName, lc.ConvertFormat.ToString(), FileNames.GetStructureFilePrefix(lc.Model.ProjectSettings.StructureFile), lc.Model.ProjectSettings.CalculateDampingForSuperelement, TasksHelper.GetSuperelementConversionSignature());
                }
                // The copy runs only after a conversion that did not throw, so a partial
                // SuperElementData.dat is never copied.
                Prefix.CopyToSuperelementFolder(lc.ProjectDirectory, superElementDataFileName, lc.ConvertFormat);
            }
            catch (Exception e)
            {
                // Any exception from building the paths, converting or copying is reported with
                // the executable name, which falls back to Application when DefaultExecutableName
                // is null.
                LogAndThrowException("Error in superelement-converter: " + Log.Debug(e), lc.WorkingDirectory, DefaultExecutableName ?? Application);
            }

        }


        /// <summary>
        /// Executes the preExecute method for the SestraCalmSeaGravityBHawCLoadCase Task
        /// </summary>
        /// <param name="scope">An IScope object</param>
        /// <param name="context">The sesam context type object</param>
        protected override void PreExecute(IScope scope, object context)
        {
            // The scope-based override and the public overload share one body, so callers outside
            // the task pipeline get the same preparation steps.
            PreExecute(context);
        }

        /// <summary>
        /// PreExecute method that also can be used by ModelTuner Adapter application
        /// </summary>
        /// <param name="context"></param>
        public void PreExecute(object context)
        {
            if (Log.IsDebugEnabled) Log.Debug("PreExecute");

            // The load case is fetched before the try block, because the catch handler needs its
            // working directory.
            SesamWindLoadcase lc = ExecutionFileHelper.GetLc(context);
            try
            {
                SetSestraDsfMode(lc);

                SetJobStatus(lc);

                CheckUpdateInputData(lc);

                WriteApplicationVersionUsedToDisk(lc, lc.WorkingDirectory);
                WriteSelectedAnalysisStepForTheRunToDisk(lc);

                // SestraInputFile must be set before the delete call below, because that method
                // derives the log prefix from it.
                lc.SestraInputFile = FileNames.FindWaveLoadsFile(lc.StructureFilePath, lc.WindMergeData.FemFileNumber, lc.WorkingDirectory);

                //Casecontext for min and max case doesn't have correct structure name, use femfilename
                DeletePreviouslyGeneratedOutputIfExists(lc, lc.WorkingDirectory, lc.StructureFileName, lc.WindMergeData.FemFileNumber);

                // A null or empty result means no L file matched the FEM file number, and the run
                // is stopped here.
                if (string.IsNullOrEmpty(lc.SestraInputFile))
                {
                    LogAndThrowException("Cannot find suitable L file.", lc.WorkingDirectory, DefaultExecutableName ?? Application);
                }

                (string filePrefix, string prefixWithResultType, int superElementNumber) = TasksHelper.GetPrefixesAndSuperelementNumber(lc);

                // When no input file is needed, the version check, S-file change and input file
                // generation are all skipped.
                if (InputFileIsNeeded)
                {
                    if (!AppVersionExists(Application, MinimumVersionForSuperElements, lc))
                    {
                        LogAndThrowException(Application + " 10.9.0 or later must be used.", lc.WorkingDirectory, DefaultExecutableName ?? Application);
                    }

                    // The number of superelement points is passed into the generated input file
                    // below.
                    int noOfSuperElementPoints = ExecutionFileHelper.GetNumberOfOfSuperElementPoints(lc);

                    // enable dynamic analysis in S-file if needed
                    SFileHelper.ModifySfileForDynamicAnalyses(FileNames.GetSesamFilePath(lc.WorkingDirectory, prefixWithResultType, FileSymbol.SFile, superElementNumber, FileExtension.SMallCaps));

                    // revise SESTRA.INP
                    SestraInputFile sestraInputFile2 = new SestraInputFile(lc.ProjectDirectory, lc.WorkingDirectory);
                    int noOfEigenValueSets = BackwardCompatibility.GetNoOfEigenvaluesForSuperelement(lc, null);
                    // The same file prefix is passed as both the first and the third prefix.
                    SestraInputPrefixes prefixes = SestraInputPrefixesFactory.CreatePrefixes(filePrefix, prefixWithResultType, filePrefix);
                    // The input file is always created with the fixed "BHawC" label. The actual
                    // format is passed separately as the last argument, and the time step comes
                    // straight from the wind merge data.
                    sestraInputFile2.CreateInputFile(prefixes, "BHawC", lc.DoDynamicAnalysis, lc.WindMergeData.TimeIncrement, lc.DoDynamicanalysisModelSuperPosition, noOfEigenValueSets, noOfSuperElementPoints, lc.Model.ProjectSettings.RayleighDampingMassMatrixFactor, lc.Model.ProjectSettings.RayleighDampingStiffnessMatrixFactor, lc.ConvertFormat);
                    // Only the pass or fail result is used; the validator's message is discarded,
                    // and a failure stops the run with a fixed message.
                    if (!SestraInputFileValidator.ValidateSuperelement(sestraInputFile2, out string _))
                    {
                        LogAndThrowException("SESTRA_SUPERELEMENT.INP must be updated.", lc.WorkingDirectory, DefaultExecutableName ?? Application);
                    }
                }
            }
            catch (Exception e)
            {
                LogAndThrowException(e, lc.WorkingDirectory, DefaultExecutableName ?? Application, "PreExecute");
            }
        }

        /// <summary>
        /// Sets a fixed status text on the combination. The text is skipped when there is no
        /// combination, and any error is ignored so a status problem never stops the analysis.
        /// </summary>
        private static void SetJobStatus(SesamWindLoadcase lc)
        {
            try
            {
                if (lc.Combination != null)
                {
                    lc.Combination.JobStatus = $"Processing for superelement: calm-sea with gravity load case in Sestra";
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        ///     This method deletes the previously generated output files if they exists.
        /// </summary>
        /// <param name="lc"></param>
        /// <param name="workingDirectory"></param>
        /// <param name="femFileName"></param>
        /// <param name="femFileNumber"></param>
        private void DeletePreviouslyGeneratedOutputIfExists(SesamWindLoadcase lc, string workingDirectory, string femFileName, int femFileNumber)
        {
            if (Log.IsDebugEnabled) Log.Debug("DeletePreviouslyGeneratedOutputIfExists");
            try
            {
                // Only the Sestra log numbered 1 for the prefix derived from SestraInputFile is
                // removed. A failure is reported through LogAndThrowException rather than ignored.
                FileUtils.DeleteFileIfExists(FileNames.GetSesamFilePath(workingDirectory, FileNames.GetSestraFilePrefix(lc.SestraInputFile),
                    FileSymbol.SestraOut, 1, FileExtension.Log));
            }
            catch (Exception e)
            {
                LogAndThrowException(e, lc.WorkingDirectory, DefaultExecutableName ?? Application);
            }
        }
    }
}
