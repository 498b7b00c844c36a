/*
 * Prepares a Sestra run for the permanent, non-periodic static loads of a load case in its own
 * directory. PreExecute points WorkingDirectory at the static load case directory, copies the
 * structure file into it, and runs a wind merge operator on the buoyancy L file with the
 * semi-static gravity file. The result is copied to StaticLoadsFile_L1.FEM, gravity, turbine mass
 * and bending moment loads are appended when self weight is on, and SESTRA.INP is written with
 * StaticLoadsFile_ prefixes. PostExecute checks SESTRA.LIS and then sets WorkingDirectory back to
 * the initial directory, so any task after it works in the combination directory again.
 */
using System;
using System.IO;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using MELVENIX.Sesam.Wind.Logger;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.NewDataMerger.Wind;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.InputFile;

namespace GALDALOR.Sesam.Wind.ExecutionModel
{
    /// <summary>
    /// Task for reading non-periodic static loads in Sestra.
    /// </summary>
    public class StaticLoadCaseSestraTask : SestraTaskBase
    {
        private const string ExplicitlyGivenApplicationName = "SestraPermanentLoads";

        /// <summary>
        /// Read from the project settings at the start of each PreExecute; it decides whether the
        /// operator includes buoyancy.
        /// </summary>
        private SesamWindModel.BuoyancyAndMarineGrowthType buoyancyAndMarineGrowth;

        private const int MarineGrowthLoadCaseNumber = 2;

        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(System.Reflection.MethodInfo.GetCurrentMethod()?.DeclaringType);
  
        protected override void PostExecute(IScope scope, object context)
        {
            if (Log.IsDebugEnabled) Log.Debug($"PostExecute");

            var lc = ExecutionFileHelper.GetLc(context);

            SetJobStatus(lc, scope);
            WriteApplicationVersionUsedEndDateTimeToDisk(lc.WorkingDirectory, ExplicitlyGivenApplicationName);
            CheckForErrorInSestraOutputFile(context);

            // Restored after the error check, undoing the directory switch made in PreExecute.
            lc.WorkingDirectory = lc.InitialWorkingDirectory;
        }

        public void PreExecute(object context)
        {
            // Lets a caller run the same preparation using Scope.Current.
            PreExecute(Scope.Current, context);
        }

        protected override void PreExecute(IScope scope, object context)
        {
            if (Log.IsDebugEnabled) Log.Debug($"PreExecute");

            var lc = ExecutionFileHelper.GetLc(context);

            buoyancyAndMarineGrowth = lc.Model.ProjectSettings.BuoyancyAndMarineGrowth;
            try
            {
                // The same setup order as the dynamic task, except that the version files are
                // written only after the directory switch.
                SetSestraDsfMode(lc);

                SetJobStatus(lc, scope);
                CheckUpdateInputData(lc);

                //Use the static load case directory for calculating static loads
                lc.WorkingDirectory = lc.StaticLoadCaseWorkingDirectory;
                // From here on, the version files, the copied structure file and all generated
                // files go to the static load case directory.
                FileUtils.EnsureDirectoryExists(lc.WorkingDirectory);

                WriteApplicationVersionUsedToDisk(lc, lc.WorkingDirectory, ExplicitlyGivenApplicationName);
                WriteSelectedAnalysisStepForTheRunToDisk(lc);

                //Copy structure input files to static load case working directory.
                if (!ExecutionFileHelper.CopyStructureFileToWaveWindCombinationDirectory(lc, true))
                {
                    LogAndThrowException("Unable to copy structure file to " + (lc.WorkingDirectory ?? "null"),
                                         lc.WorkingDirectory, DefaultExecutableName ?? Application, nameof(PreExecute));
                }
                
                // The buoyancy FEM file must already be present in the static directory; otherwise
                // the task throws before the operator runs.
                var preliminaryLFile = Path.Combine(lc.WorkingDirectory, $"{lc.RootPrefix}withWave_BS1.FEM");

                if (!System.IO.File.Exists(preliminaryLFile))
                {
                    LogAndThrowException($"Cannot find buoyancy load file {preliminaryLFile}.", lc.WorkingDirectory, ExplicitlyGivenApplicationName);
                }

                // Reads the BL1 buoyancy file with the GL1 semi-static file, rotated by the
                // combination's wind data rotation; buoyancy is included only for the CalmSea
                // setting.
                var builtOperator = WindOperatorFactory.Build(inFile: $"{lc.RootPrefix}withWave_BL1", lc.WorkingDirectory,
                                                              recovery: 0, // static load case does not have option of stress stiffening
                                                              dynamicAnalysis: false,
                                                              gravityFilePath: null,
                                                              semiStaticLoadFilePath: $"{lc.RootPrefix}withWave_GL1.FEM",
                                                              dynamicStepLength: lc.Model.ProjectSettings.OutputPostProcessingTimeIncrement,
                                                              rotation: lc.Combination.WindDataRotation,
                                                              numberOfAerodynamicBodies: lc.WajacContext.SeastateSimlength, sourceModelFilePath: lc.StructureFilePath,
                                                              convertFormat: false,
                                                              includeBuoyancy: buoyancyAndMarineGrowth == SesamWindModel.BuoyancyAndMarineGrowthType.CalmSea,
                                                              includeMarineGrowth: false, displaConv:false);

                // The returned file name becomes the load case's Sestra input file once the merge
                // has succeeded.
                var (mergeSuccede, sestraInputFile, mergeMessage) = builtOperator.Execute();
                if (!mergeSuccede)
                {
                    LogAndThrowException(mergeMessage, lc.WorkingDirectory, ExplicitlyGivenApplicationName);
                }
               
                // Records for later tasks whether the operator found marine growth weight loads,
                // and that this task is the one that set the flag.
                lc.AddMarineGrowthWeightLoadCase = builtOperator.FoundMarineGrowthWeightLoads;
                lc.AddMarineGrowthWeightLoadCaseWasSetByStaticLoadCaseSestraTask = true;
                lc.SestraInputFile = sestraInputFile;
                // Must run after SestraInputFile is set from the operator output, since the copy
                // reads that name.
                var outputLFile = CopyBuoyancyLFileToTheCombinedStaticLoadCaseFileAndDeleteOriginalFile(lc);
                // The operator's last load case number tells the appended gravity and turbine
                // loads where to continue the numbering.
                UpdateModelFileAndLoadFileWithGravityTurbineMassAndMarineGrowth(lc, lc.StructureFileName, outputLFile, builtOperator.LastLoadCaseNumber);
                ExecutionFileHelper.DeletePreviouslyGeneratedOutputIfExists(lc.WorkingDirectory, lc.StructureFileName, lc.WindMergeData.FemFileNumber);

                var prefix1 = lc.RootPrefix;
                const string prefixForStaticLoadCase = "StaticLoadsFile_";
                const string execElement = "SingleSuperElement";

                if (InputFileIsNeeded)
                {
                    // Here SESTRA.INP is given as a full path in the static directory.
                    var window = new SestraInputFile(lc.ProjectDirectory, lc.WorkingDirectory, Path.Combine(lc.WorkingDirectory, "SESTRA.INP"));


                    // Static run: no dynamic or modal superposition analysis and 0 superelement
                    // points, with StaticLoadsFile_ as the second and third prefix.
                    window.CreateInputFile(
                        SestraInputPrefixesFactory.CreatePrefixes(prefix1, prefixForStaticLoadCase, prefixForStaticLoadCase),
                        execElement,
                        false,
                        lc.WindMergeData.TimeIncrement,
                        false,
                        lc.Model.ProjectSettings.NumberOfEigenvaluesUsedForModalSuperPosition,
                        0,
                        lc.Model.ProjectSettings.RayleighDampingMassMatrixFactor,
                        lc.Model.ProjectSettings.RayleighDampingStiffnessMatrixFactor, lc.ConvertFormat);
                }
            }
            catch (Exception ex)
            {
                LogException("Caught exception in SestraTask.PreExecute:", ex);
                LogAndThrowException(ex, lc.WorkingDirectory, ExplicitlyGivenApplicationName, nameof(PreExecute));
            }
        }

        private static void UpdateModelFileAndLoadFileWithGravityTurbineMassAndMarineGrowth(SesamWindLoadcase lc, string modelFileName, string lFile, double lastLoadCaseNumber)
        {
            // Nothing is appended when self weight is off, and SestraInputFile keeps its earlier
            // value.
            if (lc.Model.ProjectSettings.IncludeSelfWeight)
            {
                // The load description goes at the end of the model file, and the loads themselves
                // go to the L file, both numbered from lastLoadCaseNumber.
                ExecutionFileHelper.AddTdloadDescriptionForOneGravityLoadAndTurbineMassAndBendingMomentAtTheEndOfTheFile(Path.Combine(lc.WorkingDirectory, modelFileName), lastLoadCaseNumber);
                lc.SestraInputFile = ExecutionFileHelper.AddOneGravityLoadAndTurbineMassAndBendingMomentAtTheEndOfTheFile(lc.Model.ProjectSettings.Gravity, lc.Model.ProjectSettings.WindTurbineMass, lc.Model.ProjectSettings.TurbineBendingMoment, lc.Combination.YawError, lc.Combination.WindDirection, lc.WindMergeData.InterfaceNodeInternalNodeNumber, lFile, lastLoadCaseNumber);
            }
        }

        private static string CopyBuoyancyLFileToTheCombinedStaticLoadCaseFileAndDeleteOriginalFile(SesamWindLoadcase lc)
        {
            // SestraInputFile may be relative, so it is combined with the working directory here.
            var inputFile = Path.Combine(lc.WorkingDirectory, lc.SestraInputFile);
            var outputFile = Path.Combine(lc.WorkingDirectory, "StaticLoadsFile_L1.FEM");

            // The copy gets normal file attributes before the source is deleted, so only
            // StaticLoadsFile_L1.FEM remains.
            FileUtils.CopyFileAndSetNormalAttributes(inputFile,outputFile);
            FileUtils.DeleteFileIfExists(inputFile);

            return outputFile;
        }
    }
}
