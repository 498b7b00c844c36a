/*
 * Runs Sestra for a superelement with interpolated wave loads and converts the results into a
 * superelement data file. PreExecute follows the calm-sea task with four additions. It deletes
 * older .dat files and other previous outputs, prefers the project's output time step, skips
 * template validation for spatial convergence, and appends gravity loads for VTS_FLEX5 and spatial
 * convergence. PostExecute only records the end time for spatial convergence. For other formats it
 * checks the Sestra log, names the output after the combination, reads wave heights and S-file
 * time steps, converts, and copies the result to the superelement folder. GetDisplayText supplies
 * the status text for both phases.
 */
using OBBEBEX.One.TaskExecution.ExecutionModel;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Converters.SuperElement;
using MELVENIX.Sesam.Wind.Converters.SuperElement.Helpers;
using MELVENIX.Sesam.Wind.Entitlement;
using MELVENIX.Sesam.Wind.Helpers.BHawC;
using GALDALOR.Sesam.Wind.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel.Contexts;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;
using MELVENIX.Sesam.Wind.Helpers;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.String;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.Gravity;
using MELVENIX.Sesam.Wind.Logger;
using MELVENIX.Sesam.Wind.Prediction;
using GALDALOR.Sesam.ExecutionModel;
using System;
using System.Collections.Generic;
using System.IO;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.InputFile;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.SFile;
using System.Linq;
using System.Reflection;

// ReSharper disable once CheckNamespace
namespace GALDALOR.Sesam.Wind.ExecutionModel
{
    /// <summary>
    /// Task class which performs Sestra analysis for SuperElement
    /// </summary>
    public class SestraForBHawCTask : SestraTaskBase
    {
        /// <summary>
        /// MethodBase.GetCurrentMethod inside a static initializer returns the type initializer, so
        /// DeclaringType is this class and the logger is named after it.
        /// </summary>
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
        private readonly MfileHelper MFileHelper;
        private readonly SuperelementWaveLoadDataFile SuperElementWaveLoadDataFile;

        /// <summary>
        /// Constructor of the SestraForBHawCTask
        /// </summary>
        public SestraForBHawCTask()
        {
            MFileHelper = new MfileHelper();
            // The wave-load converter shares the helper created on the line above, so the two
            // lines must stay in this order.
            SuperElementWaveLoadDataFile = new SuperelementWaveLoadDataFile(MFileHelper);
            // Sets the task's Name property.
            this.Name = "Run Sestra for Superelement (interpolated loads)";
        }

        /// <summary>
        /// PreExecute method for the SestraForBHawCTask
        /// </summary>
        /// <param name="scope">The scope of the Executable Actions</param>
        /// <param name="context">The sesam context</param>
        protected override void PreExecute(IScope scope, object context)
        {
            PreExecute(context);
        }

        /// <summary>
        /// Private here, unlike the calm-sea task, so only the override above reaches it.
        /// </summary>
        private void PreExecute(object context)
        {
            // The load case is fetched before the try block, because the catch handler needs its
            // working directory.
            SesamWindLoadcase lc = ExecutionFileHelper.GetLc(context);
            try
            {
                SetSestraDsfMode(lc);
                SetJobStatus(lc);

                CheckUpdateInputData(lc);

                WriteApplicationVersionUsedToDisk(lc, lc.WorkingDirectory);

                // Must be assigned before DeletePreviouslyGeneratedOutputIfExists, which derives
                // the log and load-file prefixes from it.
                lc.SestraInputFile = FileNames.FindWaveLoadsFile(lc.StructureFilePath, lc.WindMergeData.FemFileNumber, lc.WorkingDirectory);

                //Casecontext for min and max case doesn't have correct structure name, use femfilename
                DeletePreviouslyGeneratedOutputIfExists(lc, lc.WorkingDirectory, lc.StructureFileName, lc.WindMergeData.FemFileNumber);

                // A null or empty result means no L file matched the FEM file number, and the run
                // is stopped.
                if (string.IsNullOrEmpty(lc.SestraInputFile))
                {
                    LogAndThrowException("Cannot find suitable L file.", lc.WorkingDirectory, DefaultExecutableName ?? Application);
                }

                (string filePrefix, string prefixWithResultType, int superElementNumber) = TasksHelper.GetPrefixesAndSuperelementNumber(lc);

                // This stays empty when no input file is needed, and HandleRampUpTime receives
                // that empty path.
                string sfile = string.Empty;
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
                    sfile = FileNames.GetSesamFilePath(lc.WorkingDirectory, prefixWithResultType, FileSymbol.SFile, superElementNumber, FileExtension.SMallCaps);
                    // The same S-file path is kept in sfile for HandleRampUpTime at the end of
                    // this method.
                    SFileHelper.ModifySfileForDynamicAnalyses(sfile);

                    // revise SESTRA.INP
                    SestraInputFile sestraInputFile2 = new SestraInputFile(lc.ProjectDirectory, lc.WorkingDirectory);
                    int noOfEigenValueSets = BackwardCompatibility.GetNoOfEigenvaluesForSuperelement(lc, null);
                    SestraInputPrefixes prefixes = SestraInputPrefixesFactory.CreatePrefixes(filePrefix, prefixWithResultType, filePrefix);
                    // A positive project output time step wins over the wind merge increment. For
                    // example, 0.05 is used as is, while 0 or a negative value falls back to
                    // TimeIncrement.
                    sestraInputFile2.CreateInputFile(prefixes, "BHawC", lc.DoDynamicAnalysis,
                        lc.Model.ProjectSettings.SuperelementOutputTimeStep > 0 ? lc.Model.ProjectSettings.SuperelementOutputTimeStep : lc.WindMergeData.TimeIncrement,
                        lc.DoDynamicanalysisModelSuperPosition, noOfEigenValueSets, noOfSuperElementPoints, lc.Model.ProjectSettings.RayleighDampingMassMatrixFactor, lc.Model.ProjectSettings.RayleighDampingStiffnessMatrixFactor, lc.ConvertFormat);
                    // Spatial convergence input is not checked against the superelement template,
                    // so a spatial convergence run never fails on that validation.
                    if (lc.ConvertFormat != SuperelementFormatType.SpatialConvergence)
                    {
                        // Only the pass or fail result is used; a failure stops the run with a
                        // fixed message.
                        if (!SestraInputFileValidator.ValidateSuperelement(sestraInputFile2, out string _))
                        {
                            LogAndThrowException("SESTRA_SUPERELEMENT.INP must be updated.", lc.WorkingDirectory, DefaultExecutableName ?? Application);
                        }
                    }
                }

                // Only for VTS/Flex5 and spatial convergence if self weight is requested - in other cases the self weight is applied in converter
                if (lc.Model.ProjectSettings.IncludeSelfWeight && lc.ConvertFormat is SuperelementFormatType.VTS_FLEX5 or SuperelementFormatType.SpatialConvergence)
                {
                    // The FEM prefix is built by joining the result-type prefix, the superelement
                    // separator and the FEM file number.
                    string femPrefixWithFileNumber = prefixWithResultType + FileSymbol.FileNamePrefixConcatSuperElement + lc.WindMergeData.FemFileNumber.ToString();
                    // Only the last "_L" is swapped for "_S", so an earlier "_L" inside the prefix
                    // is left unchanged.
                    string prefix = FileUtils.ReplaceLastOccurrenceInString(femPrefixWithFileNumber, "_L", "_S");
                    GravityLoadsAppender.AddGravityLoads(lc.WorkingDirectory, prefixWithResultType, prefix, lc.Gravity);
                }

                // Runs for every format, after any gravity loads have been appended.
                HandleRampUpTime(lc, sfile);

            }
            catch (Exception e)
            {
                LogAndThrowException(e, lc.WorkingDirectory, DefaultExecutableName ?? Application, "PreExecute");
            }
        }

        /// <summary>
        /// PostExecute method for the SestraForBHawCTask
        /// </summary>
        /// <param name="scope">The scope of the Executable Actions</param>
        /// <param name="context">The sesam context</param>
        protected override void PostExecute(IScope scope, object context)
        {
            // Post-processing has no outer try, so a failure while resolving the load case
            // propagates unwrapped.
            SesamWindLoadcase lc = ExecutionFileHelper.GetLc(context);
            // Spatial convergence output is not converted, so only the end time is recorded and the
            // Sestra error check is skipped.
            if (lc.ConvertFormat == SuperelementFormatType.SpatialConvergence)
            {
                WriteApplicationVersionUsedEndDateTimeToDisk(lc.WorkingDirectory);
            }
            else
            {
                SetSestraDsfMode(lc);

                // Passing convertStatus true switches the status to the "Converting to ..." text
                // for BHawC, Bladed and VTS_FLEX5.
                SetJobStatus(lc, convertStatus: true);

                WriteApplicationVersionUsedEndDateTimeToDisk(lc.WorkingDirectory);
                // Sestra errors are checked before any file is read for conversion.
                CheckForErrorInSestraOutputFile(context);

                try
                {
                    string sescan = FileNames.GetSesamFilePath(lc.WorkingDirectory, lc.RootPrefix, FileSymbol.SestraOut, 1, FileExtension.Log);
                    // VTS_FLEX5 writes a .ses file and every other format writes a .dat file.
                    // Stale .dat files were already removed in PreExecute.
                    string fileExtension = lc.ConvertFormat == SuperelementFormatType.VTS_FLEX5 ? ".ses" : ".dat";
                    // The file name is built from the combination's fields, so lc.Combination must
                    // be set here. A null combination would throw and be reported by the catch
                    // below.
                    string superElementDataFileName = SuperElementDataFile.GetSuperelementFileName(lc.Combination.UniqueId, lc.Combination.Name, lc.Model.ProjectSettings.StructureFile, lc.RowNumber, lc.Combination.WindSpeed, lc.Combination.YawError,
                        lc.Combination.WindDirection, lc.Combination.MainWaveDirection, lc.Combination.WaveSeed, lc.Combination.SeaStateDescription, lc.Model.ProjectSettings.ProjectNameAnnotation, lc.Model.ProjectSettings.ProjectPositionAnnotation,
                        lc.Model.ProjectSettings.ProjectAdditionalAnnotation, fileExtension);

                    string superelementOutputFile = Path.Combine(lc.WorkingDirectory, superElementDataFileName);
                    // The wave heights are read once and passed to whichever converter runs below.
                    List<double> waveHeights = WaveHeightReaderProxy.ReadWaveHeights(lc);
                    // Despite its name, this is the structure file in the working directory. It is
                    // the first input to the converter.
                    string sfileWithPath = Path.Combine(lc.WorkingDirectory, lc.StructureFileName);

                    (_, string prefixWithResultType, int superElementNumber) = TasksHelper.GetPrefixesAndSuperelementNumber(lc);
                    // The S-file path is rebuilt from the same prefixes and superelement number
                    // that PreExecute used.
                    string sfile2 = FileNames.GetSesamFilePath(lc.WorkingDirectory, prefixWithResultType, FileSymbol.SFile, superElementNumber, FileExtension.SMallCaps);
                    // A missing S-file stops the run before the time specification is read from
                    // it.
                    if (!File.Exists(sfile2))
                    {
                        LogAndThrowException("S-file not found: " + sfile2, lc.WorkingDirectory, DefaultExecutableName ?? Application);
                    }

                    // Only the step count of the extracted time specification is used, and both
                    // converters receive it.
                    TimeSpecification timeSpecification = TimeSpecificationExtractor.ExtractTimeSpecification(sfile2, TimeCommandType.EqdsCmd);
                    if (lc.ConvertFormat == SuperelementFormatType.VTS_FLEX5)
                    {
                        // The VTS/Flex5 conversion takes the first value parsed from the wave
                        // height and zero-crossing period strings. An empty list throws and is
                        // caught below.
                        SuperElementWaveLoadDataFile.ConvertToVtsFlex5Format(sfileWithPath, sescan, waveHeights
                            , superelementOutputFile
                            , lc.Combination.MainWaveDirection
                            , lc.Model.ProjectSettings.SuperelementOutputTimeStep
                            , lc.GetSimulationLength()
                            , timeSpecification.Steps
                            , (lc.WajacContext.WaveType).ToString()
                            , lc.InterfacePointHeight, lc.WajacContext.Depth
                            , lc.Combination.WaterDepthDifference
                            , StringToDouble.Convert(lc.Combination.WaveHeight).First()
                            , StringToDouble.Convert(lc.Combination.ZeroCrossingPeriod).First()
                            , lc.Model.ProjectSettings.CalculateDampingForSuperelement, TasksHelper.GetSuperelementConversionSignature());
                    }
                    else
                    {
                        // Every other format, including Bladed and SpectralConvergence, goes
                        // through this converter with the format name as a string.
                        SuperElementWaveLoadDataFile.ConvertToSiemensFormat(sfileWithPath, sescan, waveHeights
                            , superelementOutputFile
                            , lc.ConvertFormat.ToString()
                            , timeSpecification.Steps
                            , lc.RootPrefix, TasksHelper.GetSuperelementConversionSignature());
                    }
                    // The copy runs only after a conversion that did not throw.
                    Prefix.CopyToSuperelementFolder(lc.ProjectDirectory, superelementOutputFile, lc.ConvertFormat);
                }
                catch (Exception e)
                {
                    // Any exception from naming, reading or converting is reported with the
                    // executable name, which falls back to Application when DefaultExecutableName
                    // is null.
                    LogAndThrowException("Error in Loads to SuperElement converter: " + Log.Debug(e), lc.WorkingDirectory, DefaultExecutableName ?? Application);
                }
            }

        }

        /// <summary>
        /// Set job status
        /// </summary>
        /// <param name="lc"></param>
        /// <param name="convertStatus"></param>
        private static void SetJobStatus(SesamWindLoadcase lc, bool convertStatus = false)
        {
            // Unlike the calm-sea task, a failure here is logged as a warning rather than ignored
            // silently. The run still continues either way.
            try
            {
                if (lc.Combination != null)
                {
                    lc.Combination.JobStatus = GetDisplayText(lc.ConvertFormat, convertStatus);
                }
            }
            catch
            {
                Log.Warn("SetJobStatus: error occurred when setting job status.");
            }
        }

        /// <summary>
        /// Get displaytext based on convert format
        /// </summary>
        /// <param name="formatType"></param>
        /// <param name="convertStatus"></param>
        /// <returns></returns>
        private static string GetDisplayText(SuperelementFormatType formatType, bool convertStatus)
        {
            // For example, BHawC with convertStatus false gives "Processing for superelement:
            // Sestra", and with true gives "Processing for superelement: Converting to BHawC".
            string status = string.Empty;
            switch (formatType)
            {
                case SuperelementFormatType.BHawC:
                    status = convertStatus ? "Converting to BHawC" : "Sestra";
                    break;
                case SuperelementFormatType.Bladed:
                    status = convertStatus ? "Converting to Bladed" : "Sestra";
                    break;
                case SuperelementFormatType.SpatialConvergence:
                    // Spatial and spectral convergence return full texts without the superelement
                    // prefix.
                    return "Processing for spatial convergence: Sestra";
                case SuperelementFormatType.SpectralConvergence:
                    return "Processing for spectral convergence: Sestra";
                case SuperelementFormatType.VTS_FLEX5:
                    status = convertStatus ? "Converting to VTS/Flex5" : "Sestra";
                    break;
            }

            // A format value that no case sets leaves status empty and falls back to this generic
            // text.
            if (string.IsNullOrEmpty(status))
            {
                return "Processing for superelement: Sestra and converting to SuperElement";
            }

            return $"Processing for superelement: {status}";
        }

        /// <summary>
        /// The last two parameters are used only to locate the file removed by the final delete.
        /// </summary>
        private void DeletePreviouslyGeneratedOutputIfExists(SesamWindLoadcase lc, string workingDirectory, string femFileName, int femFileNumber)
        {
            if (Log.IsDebugEnabled) Log.Debug("DeletePreviouslyGeneratedOutputIfExists");
            try
            {
                // Every .dat file in the working directory is removed, including superelement
                // outputs from earlier runs.
                IEnumerable<string> filesToDelete = new List<string>() { "*.dat" };
                ExecutionFileHelper.DeleteAllFilesOfCertainTypes(lc.WorkingDirectory, filesToDelete);
                FileUtils.DeleteFileIfExists(FileNames.GetSesamFilePath(workingDirectory, FileNames.GetSestraFilePrefix(lc.SestraInputFile), 
                    FileSymbol.SestraOut, 1, FileExtension.Log));
                // Also removes the load file numbered 11 with the secondary plot extension,
                // derived from the same Sestra prefix as the log.
                FileUtils.DeleteFileIfExists(FileNames.GetSesamFilePath(workingDirectory, FileNames.GetSestraFilePrefix(lc.SestraInputFile),
                    FileSymbol.LOad, 11, FileExtension.SecondaryPlot));
                // The file name comes from FindRSinFileName, called with the structure prefix of
                // femFileName and the FEM file number.
                FileUtils.DeleteFileIfExists(Path.Combine(workingDirectory,
                    ExecutionFileHelper.FindRSinFileName(FileNames.GetStructureFilePrefix(femFileName), femFileNumber, workingDirectory)));
            }
            catch (Exception e)
            {
                // Any deletion error stops the preparation through LogAndThrowException.
                LogAndThrowException(e, lc.WorkingDirectory, DefaultExecutableName ?? Application);
            }
        }
    }
}
