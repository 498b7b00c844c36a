using OBBEBEX.One.TaskExecution.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;
using Newtonsoft.Json;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.SFile;
using MELVENIX.Sesam.Wind.Logger;
using MELVENIX.Sesam.Wind.NewDataMerger;
using SesamWindFatigueResultsModel;
using SesamWindModel;
using System;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;


namespace GALDALOR.Sesam.ExecutionModel
{
    /// <summary>
    /// The WajacTask class is the execution model element driving the Wajac program.  Wajac computes
    /// wave loading on slender structures with tubular cross section due to regular(harmonic) or irregular
    /// (time history) long-crested waves. The results are stored in file format .L????.SIF.
    /// Wajac loads a wave model defined by NORSOK N-003 or API RP2A.
    /// The inputs to Wajac are free-format input files .IN? (geometry) and .INP (data)
    /// which can be defined by the user but are produced automatically from the WindSeaState.json file
    /// and Structure static analysis file (Sesam .FEM file).
    /// </summary>
    public class CalmSeaGravityBHawCLoadCaseTask : WajacTaskBase
    {
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        /// <summary>
        /// This method runs before the Wajac process runs.
        /// It is used to create all input files that a Wajac run needs.
        /// </summary>
        protected override void PreExecute(IScope scope, object context)
        {
            // The scope is not used here; the work goes through the private overload, which reads
            // everything from the context.
            PreExecute(context);
        }

        private void PreExecute(object context)
        {
            var lc = ExecutionFileHelper.GetLc(context);

            // Locking on the task instance keeps two calls on the same task from writing the same
            // working directory's input files at once.
            lock (this)
            {
                var methodName = "PreExecute";
                if (Log.IsDebugEnabled) { Log.Debug("Started: CalmSeaGravityBHawCLoadCaseTask-PreExecute"); }
                try
                {
                    // Sets the Sestra DSF mode on the load case first, so every file written after
                    // this sees the same mode.
                    SestraTaskBase.SetSestraDsfMode(lc);
                    SetJobStatus(lc);

                    // Input data must be refreshed before any file is written, since the version,
                    // step and structure files below all read from the load case.
                    CheckUpdateInputData(lc);

                    WriteApplicationVersionUsedToDisk(lc, lc.WorkingDirectory, null, null);
                    
                    //As default we even provide files if not merged. That way we can always see input file for debug
                    WriteSelectedAnalysisStepForTheRunToDisk(lc);

                    
                    //Copy from ProjectDirectory to WorkingDirectory
                    if (!ExecutionFileHelper.CopyStructureFileToWaveWindCombinationDirectory(lc))
                        LogAndThrowException("Unable to copy structure file to " + (lc.WorkingDirectory ?? "null"), lc.WorkingDirectory, DefaultExecutableName ?? Application, "PreExecute");


                    //Move the structure file to the wave wind combination folder, create a new structure file if there are specific documents included
                    ExecutionFileHelper.ModifyForSuperelement(lc, lc.Model.ProjectSettings.Gravity, true, out _);

                    //Delete previously generated files with wajac output and wajac Lisfile
                    WajacTaskBase.DeletePreviouslyGeneratedOutputIfExists(lc.WorkingDirectory, Application, lc.StructureFileName, lc.WindMergeData.FemFileNumber);

                    if (Log.IsDebugEnabled)
                    {
                        Log.Debug(methodName + "; &&&&&&&& - Using WajacFile: " + InputFileNameUtil.GenerateInputFileNameWithNumber(lc.WajacInpAppendixFile, lc.Combination.SeaStateFileNumber));
                    }

                    // A single zero serves for both wave heights, periods and shapes, so Wajac
                    // gets a calm sea with no waves; the two sigmas are passed as 0 for the same
                    // reason.
                    double[] noWaveValues = { 0 };

                    //Write the WajacListFile
                    new WajacInputFile(lc.WorkingDirectory, lc.WajacInpAppendixFile).CreateInputFile(
                        Path.Combine(lc.ProjectDirectory, lc.WajacInpAppendixFile),
                        FileNames.GetStructureFilePrefix(lc.StructureFileName), ExecutionFileHelper.GetWaveLoadsPrefix(lc, false), lc.Combination,
                        lc.Model.ProjectSettings.LoadCaseNumber, lc.WajacContext.SeastateSimlength,
                        lc.WajacContext.SmallestWavePeriod, lc.WajacContext.TimeStep, lc.WajacContext.Depth + lc.Combination.WaterDepthDifference,
                        lc.WajacContext.BelowMud,
                        noWaveValues, noWaveValues,
                        noWaveValues, noWaveValues,
                        0, 0,
                        noWaveValues, noWaveValues,
                        false,
                        null, true, 
                        false, false);

                    // Wajac is started in line interface mode; the same argument is set by every
                    // task variant.
                    lc.Arguments = "/interface=line";
                }
                catch (Exception ex)
                {
                    // Any failure while preparing input is logged and rethrown, so Wajac never
                    // starts on a half-written set of files.
                    LogAndThrowException(ex, lc.WorkingDirectory, Application, "PreExecute");
                }
            }
        }

        /// <summary>
        /// Set job status, when processing over different superelements, to show current activity.
        /// This feature was getting broken when running this integrated with TaskExecutionService ("runinstance") as it removed
        /// custom properties in Combination object.
        /// </summary>
        private void SetJobStatus(SesamWindLoadcase lc)
        {
            // Setting the job status is only for display, so any error here is swallowed and must
            // not stop the run.
            try
            {
                if (lc.Combination != null)
                    lc.Combination.JobStatus = "Processing for superelement: calm-sea with gravity load case in " + Application;
            }
            catch { }
        }

        /// <summary>
        /// This method runs after Wajac finishes execution.
        /// </summary>
        /// <param name="context">The context for this task.</param>
        protected override void PostExecute(IScope scope, object context)
        {
            // The load case is taken from the context again here; nothing is carried over from
            // PreExecute.
            var lc = ExecutionFileHelper.GetLc(context);

            SetJobStatus(lc);

            // Records when the run ended next to the start version file written in PreExecute.
            WriteApplicationVersionUsedEndDateTimeToDisk(lc.WorkingDirectory);

            //Explicitly define the PSI file we must have to use the bhawc file
            CreateSpecialBHawcLoadCaseSfile(lc);

            // The S-file is written before the list file check, so it exists even when that check
            // throws.
            CheckErrorsInWajacLisFile(lc, Application);
        }

        /// <summary>
        /// Writes an S-file into the working directory at the wave-load path for the FEM file
        /// number, with time specification disabled and a load factor of 1.0.
        /// </summary>
        internal static void CreateSpecialBHawcLoadCaseSfile(SesamWindLoadcase lc)
        {
            // The prefix must match the one given to Wajac in PreExecute, or the S-file lands
            // beside the wrong wave-load file.
            var wavePrefix = ExecutionFileHelper.GetWaveLoadsPrefix(lc, false);

            var psiPath = FileNames.GetSesamFilePath(lc.WorkingDirectory, wavePrefix, FileSymbol.Wave_loads_for_each_load_case, lc.WindMergeData.FemFileNumber);
            var sFileModel = new SFileModel()
            {
                LohiCommandContent = "LOHI    1.   0.   2.   1.   1.   0.   0.   0.   0.        0.",
                TimeSpecification = TimeSpecification.CreateDisabled(),
                LoadsSpecification = new LoadsSpecification(1.0)
            };
            // Overwrites any S-file already at this path.
            SFileWriter.WriteSFile(psiPath, sFileModel);
        }
    }
}
