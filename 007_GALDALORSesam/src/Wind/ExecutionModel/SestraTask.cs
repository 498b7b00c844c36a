/*
 * Prepares and checks one Sestra run for a wave and wind load case. PreExecute runs the shared
 * setup first, copies the structure file into the working directory, finds the wave load L file
 * and clears earlier output. When an input file is needed, it then edits the S file and writes
 * SESTRA.INP, after which it may append gravity loads and sets the ramp-up or static-equilibrium
 * options. In quasi-static mode, when the older-Sestra check is positive, no run merger is used
 * and the wave and output time steps differ, a wind merge operator builds the L file instead, and
 * the prefix and the load case's input file switch to it. PostExecute updates the status, records
 * the end time and then checks SESTRA.LIS for errors.
 */
using System;
using System.IO;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers;
using MELVENIX.Sesam.Wind.Helpers.ApplicationsUsed;
using MELVENIX.Sesam.Wind.Helpers.Math;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.InputFile;
using MELVENIX.Sesam.Wind.Logger;
using MELVENIX.Sesam.Wind.NewDataMerger.Wind;
using GALDALOR.Sesam.ExecutionModel;
using GALDALOR.Sesam.Wind;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.Gravity;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.Loads;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.SFile;

namespace GALDALOR.Sesam.Wind.ExecutionModel
{
    /// <summary>
    /// Task for running the Sestra program.
    /// </summary>
    public class SestraTask : SestraTaskBase
    {
        /// <summary>
        /// GetCurrentMethod inside a static field initializer returns the type initializer, so
        /// DeclaringType gives this class and the logger is named after it.
        /// </summary>
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(System.Reflection.MethodInfo.GetCurrentMethod()?.DeclaringType);

        protected override void PostExecute(IScope scope, object context)
        {
            if (Log.IsDebugEnabled) Log.Debug($"PostExecute");

            // Status and end time are written before the SESTRA.LIS check, so they are recorded
            // even when that check throws.
            var lc = ExecutionFileHelper.GetLc(context);
            SetJobStatus(lc, scope);
            WriteApplicationVersionUsedEndDateTimeToDisk(lc.WorkingDirectory);
            CheckForErrorInSestraOutputFile(context);
        }

        public void PreExecute(object context)
        {
            // Lets a caller run the same preparation without a scope of its own, using
            // Scope.Current.
            PreExecute(Scope.Current, context);
        }

        protected override void PreExecute(IScope scope, object context)
        {
            if (Log.IsDebugEnabled) Log.Debug($"PreExecute");

            var lc = ExecutionFileHelper.GetLc(context);
            try
            {
                //This call must be first. Do not include wave loads from a previous simulation, for the cases where we are
                //not overwriting the wave file for multiple seeds from the seastate in the set.
                CommonInitialPreExecuteSetup(scope, lc);

                // Wave loads are stripped from the copied structure file only when no run merger
                // is used and the analysis is not displacement controlled; for example RunMerger
                // false and DisplacementControlledAnalysis false give true.
                bool deleteWaveLoadsOnCopy = !lc.RunMerger && !lc.Model.ProjectSettings.DisplacementControlledAnalysis;

                if (!ExecutionFileHelper.CopyStructureFileToWaveWindCombinationDirectory(lc, deleteWaveLoadsOnCopy))
                {
                    LogAndThrowException("Unable to copy structure file to " + (lc.WorkingDirectory ?? "null"),
                                         lc.WorkingDirectory, DefaultExecutableName ?? Application, nameof(PreExecute));
                }

                // This one superelement number is reused for the L file search, the S file path,
                // SESTRA.INP and the gravity load suffix.
                var topLevelSuperElementNumber = FileNames.GetSuperelementNumberFromStructureFileName(lc.Model.ProjectSettings.StructureFile);
                var isOnshore = lc.Model.ProjectSettings.StructureType == SesamWindModel.StructureType.Onshore;

                lc.SestraInputFile = FileNames.FindWaveLoadsFile(lc.StructureFilePath, topLevelSuperElementNumber, lc.WorkingDirectory, isOnshore);

                // Old output is removed before the missing L file check below, so it is deleted
                // even when that check throws.
                ExecutionFileHelper.DeletePreviouslyGeneratedOutputIfExists(lc.WorkingDirectory, lc.StructureFileName, lc.WindMergeData.FemFileNumber);

                if (string.IsNullOrEmpty(lc.SestraInputFile))
                {
                    LogAndThrowException("Cannot find suitable L file.", lc.WorkingDirectory, DefaultExecutableName ?? Application);
                }

                // The element name depends only on stress stiffening and is passed unchanged to
                // CreateInputFile.
                var elementToRun = lc.DoStressStiffening ? "SingleSuperElementWithStressStiffening" : "SingleSuperElement";

                // The third value is discarded; prefix may be replaced below when the merge
                // operator runs.
                var (suffix, prefix, _) = TasksHelper.GetPrefixesAndSuperelementNumber(lc);

                // The S file path uses the prefix as it is at this point, so the later S file
                // edits and HandleRampUpTime keep targeting this file even if prefix is
                // reassigned.
                var fileName = FileNames.GetSesamFilePath(lc.WorkingDirectory, prefix, FileSymbol.WaveSimulation, topLevelSuperElementNumber);

                if (InputFileIsNeeded)
                {
                    var numberOfSuperElementPoints = ExecutionFileHelper.GetNumberOfOfSuperElementPoints(lc);
                    // True when AppVersionExists reports no Sestra at or above the minimum version
                    // for merging with differing wave and output time steps.
                    var mergeOperatorHandles = !AppVersionExists(Application, MinimumVersionForSestraCanDoMergingWhenWaveAndOutputTimeAreDifferentInQuasiStaticMode, lc);
                    // The dynamic S file path is taken for dynamic or modal superposition runs,
                    // for onshore structures and whenever mergeOperatorHandles is false, so a
                    // quasi-static run with a newer Sestra also lands here.
                    var doDynamicOrDisplacementAnalysis = lc.DoDynamicAnalysis || lc.DoDynamicanalysisModelSuperPosition || isOnshore || !mergeOperatorHandles;

                    //Prepare the S-file with the appropriate info.
                    if (doDynamicOrDisplacementAnalysis)
                    {
                        // The S file gets the first wave time point, the output time increment and
                        // the simulation length.
                        SFileHelper.ModifySfileForDynamicAnalyses(fileName, true, lc.GetFirstPointInTimeForWaveSimulation(),
                            lc.Model.ProjectSettings.OutputPostProcessingTimeIncrement, lc.GetSimulationLength());
                    }
                    else if (lc.DoQuasiStaticAnalysis() && mergeOperatorHandles && !lc.RunMerger &&
                             Basics.NotEqual(lc.Model.ProjectSettings.TimeStep, lc.Model.ProjectSettings.OutputPostProcessingTimeIncrement))
                    {
                        // Older Sestra versions cannot merge when wave and output time steps differ in quasi-static mode,
                        // so the internal merger is used instead.
                        Log.Error($"A version of Sestra that is older than V{MinimumVersionForSestraCanDoMergingWhenWaveAndOutputTimeAreDifferentInQuasiStaticMode} is used. " +
                                  $"The internal merger is used in this case and not Sestra's. Wave Time Step: {lc.Model.ProjectSettings.TimeStep}, " +
                                  $"Output Time Step: {lc.Model.ProjectSettings.OutputPostProcessingTimeIncrement}");
                        // The operator input is the wind simulation file name for number 1 without
                        // extension; it merges at the output time step with no rotation, buoyancy,
                        // marine growth or format conversion.
                        var (success, lFile, message) = WindOperatorFactory.Build(Path.GetFileNameWithoutExtension(FileNames.GetSesamFileName(prefix, FileSymbol.WindSimulation, 1)),
                                                                                  lc.WorkingDirectory,
                                                                                  recovery: 0,
                                                                                  dynamicAnalysis: false,
                                                                                  gravityFilePath: null,
                                                                                  semiStaticLoadFilePath: null,
                                                                                  dynamicStepLength: lc.Model.ProjectSettings.OutputPostProcessingTimeIncrement,
                                                                                  rotation: 0d,
                                                                                  numberOfAerodynamicBodies: lc.WajacContext.SeastateSimlength, sourceModelFilePath: lc.StructureFilePath,
                                                                                  convertFormat: false,
                                                                                  includeBuoyancy: false,
                                                                                  includeMarineGrowth: false, displaConv: false).Execute();

                        //switch to operator file as wind file
                        if (!success)
                        {
                            // Stops the preparation with the operator's own message before any of
                            // its output is used.
                            LogAndThrowException(message, lc.WorkingDirectory, DefaultExecutableName ?? Application);
                        }

                        // The prefix is taken from the operator's L file, so SESTRA.INP and the
                        // gravity suffix below refer to the merged file.
                        prefix = FileNames.GetSestraFilePrefix(lFile);

                        lc.SestraInputFile = lFile;
                    }
                    // Only fixed structures are flagged as fixed; onshore and any other type give
                    // false.
                    var sestraFileProperties = new SestraInputFile(lc.ProjectDirectory, lc.WorkingDirectory, "SESTRA.INP")
                    {
                        TopLevelSuperElement = topLevelSuperElementNumber,
                        OutputMode = SestraInputFile.OutputModes.DreFe,
                        FixedStructureType = lc.Model.ProjectSettings.StructureType == SesamWindModel.StructureType.Fixed
                    };

                    // The suffix is passed as both the first and third prefix, with the possibly
                    // replaced prefix between them.
                    sestraFileProperties.CreateInputFile(
                        SestraInputPrefixesFactory.CreatePrefixes(suffix, prefix, suffix),
                        elementToRun,
                        lc.DoDynamicAnalysis,
                        lc.WindMergeData.TimeIncrement,
                        lc.DoDynamicanalysisModelSuperPosition,
                        lc.Model.ProjectSettings.NumberOfEigenvaluesUsedForModalSuperPosition,
                        numberOfSuperElementPoints,
                        lc.Model.ProjectSettings.RayleighDampingMassMatrixFactor,
                        lc.Model.ProjectSettings.RayleighDampingStiffnessMatrixFactor,
                        lc.ConvertFormat
                    );
                }
                // Gravity is appended only with self weight switched on, and never for onshore
                // structures.
                if (lc.Model.ProjectSettings.IncludeSelfWeight && lc.Model.ProjectSettings.StructureType != SesamWindModel.StructureType.Onshore)
                {
                    // The last "_L" becomes "_S"; for example prefix "Abc_" and superelement 1
                    // give "Abc_L1", which becomes "Abc_S1".
                    var suffixToUse = FileUtils.ReplaceLastOccurrenceInString(prefix + $"L{topLevelSuperElementNumber}", "_L", "_S");
                    GravityLoadsAppender.AddGravityLoads(lc.WorkingDirectory, prefix, suffixToUse, lc.Model.ProjectSettings.Gravity, topLevelSuperElementNumber);
                }
                // Runs even when no input file is needed, and after the dynamic S file edit, so
                // its ramp-up or equilibrium settings are applied last.
                HandleRampUpTime(lc, fileName);
            }
            catch (Exception ex)
            {
                // Every exception from the steps above, including ones from the checks inside the
                // try, is logged here and passed on with the load case's working directory.
                LogException("Caught exception in SestraTask.PreExecute:", ex);
                LogAndThrowException(ex, lc.WorkingDirectory, DefaultExecutableName ?? Application, nameof(PreExecute));
            }
        }


        /// <summary>
        /// Set up the environment, but don't call setup that is shared with static loads and more than once per combination
        /// </summary>
        /// <param name="scope">defines the Sesam task environment</param>
        /// <param name="lc">defines a load case</param>
        protected void CommonInitialPreExecuteSetup(IScope scope, SesamWindLoadcase lc)
        {
            // Sets Arguments to "/dsf" for this run.
            SetSestraDsfMode(lc);

            SetJobStatus(lc, scope);

            //Every actual combination has to start with checking if input data needs updating
            CheckUpdateInputData(lc);

            // Write version of used applications to file
            WriteApplicationVersionUsedToDisk(lc, lc.WorkingDirectory);

            // The version file and the analysis step file are both written to the working
            // directory before the application reference is removed.
            WriteSelectedAnalysisStepForTheRunToDisk(lc);

            //Remove application reference to use the one used in the current project/post processing tool
            RemoveApplicationReference(lc, "Sestra + Sesam Core");
        }
    }
}
