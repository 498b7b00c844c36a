/*
 * Prepares, runs and checks a Sestra eigenvalue run for one wind load case. Before execution it
 * updates the combination's job status, checks the input, records the version and analysis step,
 * and locates the L file, which the stale-output cleanup needs. When an input file is needed, it
 * also writes SESTRA.INP for a BHawCEigenvalue run. After execution it sets the status again,
 * records the end time and checks the Sestra output for errors. Both phases take the load case
 * from the context through GetLc.
 */
using System;
using System.IO;
using MELVENIX.Sesam.Wind.Common;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Logger;
using GALDALOR.Sesam.Wind.ExecutionModel.Contexts;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.SFile;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.InputFile;

namespace GALDALOR.Sesam.Wind.ExecutionModel
{
    public class SestraBHawCEigenValueLoadCaseTask : SestraTaskBase
    {
        /// <summary>
        /// One logger is shared by all instances, keyed by the declaring type found through
        /// reflection.
        /// </summary>
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType);

        /// <summary>
        /// The error check comes last, so the status and end time are already written to disk if it
        /// throws.
        /// </summary>
        protected override void PostExecute(IScope scope, object context)
        {
            if (Log.IsDebugEnabled) Log.Debug(nameof(PostExecute));

            SesamWindLoadcase lc = context.GetLc();
            SetJobStatus(lc);
            WriteApplicationVersionUsedEndDateTimeToDisk(lc.WorkingDirectory);

            CheckForErrorInSestraOutputFile(context);
        }

        /// <summary>
        /// Forwards to the private overload, which does not use the scope.
        /// </summary>
        protected override void PreExecute(IScope scope, object context)
        {
            PreExecute(context);
        }

        private void PreExecute(object context)
        {
            if (Log.IsDebugEnabled) Log.Debug(nameof(PreExecute));

            SesamWindLoadcase lc = context.GetLc();

            try
            {
                SetSestraDsfMode(lc);
                SetJobStatus(lc);
                CheckUpdateInputData(lc);
                WriteApplicationVersionUsedToDisk(lc, lc.WorkingDirectory);

                WriteSelectedAnalysisStepForTheRunToDisk(lc);

                // The lookup can return an empty result, which is checked below only after the
                // cleanup call has read the path to build its prefix.
                lc.SestraInputFile = FileNames.FindWaveLoadsFile(lc.StructureFilePath, lc.WindMergeData.FemFileNumber, lc.WorkingDirectory, false);//not a turbine type
                this.DeletePreviouslyGeneratedOutputIfExists(lc, lc.WorkingDirectory, lc.StructureFileName, lc.WindMergeData.FemFileNumber);

                if (string.IsNullOrEmpty(lc.SestraInputFile))
                    LogAndThrowException("Cannot find suitable L file.", lc.WorkingDirectory, DefaultExecutableName ?? Application);

                // The first prefix fills both the first and third slots of the input prefixes; the
                // second names the Sestra output files, including the time-definition file deleted
                // below.
                var (prefixForGenSlaterSiDe_N1, prefixForSestraOut, superelementNumber) = TasksHelper.GetPrefixesAndSuperelementNumber(lc);

                if (InputFileIsNeeded)
                {
                    // The required version is read from MinimumVersionForSuperElements, while the
                    // message text states the release number directly.
                    if (!this.AppVersionExists(Application, MinimumVersionForSuperElements, lc))
                    {
                        LogAndThrowException(Application + " 10.9.0 or later must be used.", lc.WorkingDirectory,
                            DefaultExecutableName ?? Application, string.Empty);
                    }

                    int numberOfOfSuperElementPoints = lc.GetNumberOfOfSuperElementPoints();

                    // Deletes any time-definition S-file left for this superelement by an earlier
                    // run before the new input is written.
                    SFileHelper.DeleteSFile(FileNames.GetSesamFilePath(lc.WorkingDirectory, prefixForSestraOut, FileSymbol.TimeDefinitions, superelementNumber, FileExtension.NoExtention));

                    var sestraInputFile = new SestraInputFile(lc.ProjectDirectory, lc.WorkingDirectory, "SESTRA.INP");
                    int noOfEigenvaluesForSuperelement = lc.GetNoOfEigenvaluesForSuperelement();
                    var inputVariables = SestraInputPrefixesFactory.CreatePrefixes(prefixForGenSlaterSiDe_N1, prefixForSestraOut, prefixForGenSlaterSiDe_N1);
                    // Passes the run label, dynamic-analysis flags, time increment, eigenvalue
                    // count, superelement point count and the Rayleigh mass and stiffness factors
                    // from the project settings.
                    sestraInputFile.CreateInputFile(inputVariables,
                                                    "BHawCEigenvalue",
                                                    lc.DoDynamicAnalysis,
                                                    lc.WindMergeData.TimeIncrement,
                                                    lc.DoDynamicanalysisModelSuperPosition,
                                                    noOfEigenvaluesForSuperelement, 
                                                    numberOfOfSuperElementPoints,
                                                    lc.Model.ProjectSettings.RayleighDampingMassMatrixFactor,
                                                    lc.Model.ProjectSettings.RayleighDampingStiffnessMatrixFactor,
                                                    lc.ConvertFormat);
                }
            }
            catch (Exception exception)
            {
                // Any failure during preparation is logged with the working directory, and the
                // executable name falls back to Application when no default is set.
                LogAndThrowException(exception, lc.WorkingDirectory, DefaultExecutableName ?? Application);
            }
        }

        /// <summary>
        /// Called in both phases with the same text, and it changes the status only when the load
        /// case has a combination; any exception is swallowed so that status reporting cannot stop
        /// the task.
        /// </summary>
        private static void SetJobStatus(SesamWindLoadcase lc)
        {
            try
            {
                if (lc.Combination != null)
                {
                    lc.Combination.JobStatus = "Processing for spectral convergence";
                }
            }
            catch
            {
                // ignored; not important..
            }
        }

        // Method:      DeletePreviouslyGeneratedOutputIfExists(SesamWindLoadcase lc)
        // Discussion:  Automatically deletes the output S-file generated in a load case if it
        //              already exists.
        private void DeletePreviouslyGeneratedOutputIfExists(SesamWindLoadcase lc, string workingDirectory, string femFileName,int femFileNumber)
        {
            // The target is the ModelData S-file with number 1, and its prefix comes from
            // lc.SestraInputFile, so that path must be set before this call.
            if (Log.IsDebugEnabled) Log.Debug(nameof(DeletePreviouslyGeneratedOutputIfExists));

            try
            {
                //Delete out S-File file
                FileUtils.DeleteFileIfExists(FileNames.GetSesamFilePath(workingDirectory,
                                                                        FileNames.GetSestraFilePrefix(lc.SestraInputFile),
                                                                        FileSymbol.ModelData,
                                                                        1,
                                                                        FileExtension.NoExtention));
            }
            catch (Exception e)
            {
                LogAndThrowException(e, lc.WorkingDirectory, DefaultExecutableName ?? Application);
            }
        }
    }
}
