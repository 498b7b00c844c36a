using OBBEBEX.One.TaskExecution.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;
using Newtonsoft.Json;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.FEMFile;
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.Logger;
using SesamWindFatigueResultsModel;
using SesamWindModel;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;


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
    public class WajacForBHawCTask : WajacTaskBase
    {
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        /// <summary>
        /// This method runs before the Wajac process runs.
        /// It is used to create all input files that a Wajac run needs.
        /// </summary>
        protected override void PreExecute(IScope scope, object context)
        {
            // The scope is not used; the private overload takes all it needs from the context.
            PreExecute(context);
        }

        private void PreExecute(object context)
        {
            // The lock covers the idsOfUpdatedBnbcd field, which is set here and read in
            // PostExecute.
            lock (this)
            {
                var methodName = "PreExecute";
                var lc = ExecutionFileHelper.GetLc(context);
                if (Log.IsDebugEnabled)
                {
                    Log.Debug("Started: WajacForBHawCTask-PreExecute");
                }

                try
                {
                    // Clears ids left over from an earlier run of this instance before
                    // ModifyForSuperelement fills them again.
                    idsOfUpdatedBnbcd = null;
                    SetJobStatus(lc);

                    CheckUpdateInputData(lc);
                    
                    //Delete XML file containing execution settings. 
                    DeleteXmlFileStoringExecutionInformation(lc);

                    // The version file is written to the working directory before the structure
                    // file is copied in.
                    WriteApplicationVersionUsedToDisk(lc, lc.WorkingDirectory);

                    // The flags are passed to the helper as they stand and change which metadata
                    // this superelement run writes.
                    WriteMetaDataToDisk(lc, false, true);
                    var structureFile = Path.Combine(lc.ProjectDirectory, lc.Model.ProjectSettings.StructureFile);

                    // The element count between sea level and mud line uses depth plus the
                    // combination's water depth difference, the same depth that is given to Wajac
                    // below.
                    WriteModelDataToDisk(lc, 
                        Nodes.GetNumberOfNodesInModel(structureFile), 
                        Beams.GetNumberOfElementsInModel(structureFile),
                        Beams.GetNumberOfElementsBetweenSeaLevelAndMudLine(structureFile, lc.Model.ProjectSettings.BelowMud, lc.Model.ProjectSettings.Depth + lc.Combination.WaterDepthDifference));

                    // Timing comes from the project settings, while the Wajac input further down
                    // takes its timing from the Wajac context.
                    WriteTimingToDisk(lc, lc.GetSimulationLength(), lc.Model.ProjectSettings.TimeStep, lc.Model.ProjectSettings.TimeIncrement, lc.Model.ProjectSettings.OutputPostProcessingTimeIncrement);

                    //If we only have one combination we write it here (for now), otherwise it is written in the merge (because of compute budget)
                    WriteSelectedAnalysisStepForTheRunToDisk(lc);

                    if (Log.IsDebugEnabled)
                    {
                        Log.Debug(methodName + "; ####");
                    }
                    //Copy from ProjectDirectory to WorkingDirectory
                    if (!ExecutionFileHelper.CopyStructureFileToWaveWindCombinationDirectory(lc))
                        LogAndThrowException("Unable to copy structure file to " + (lc.WorkingDirectory ?? "null"), lc.WorkingDirectory, DefaultExecutableName ?? Application, "PreExecute");
                    

                    if (Log.IsDebugEnabled)
                    {
                        Log.Debug(methodName + "; ####");
                    }
                    //Move the structure file to the wave wind combination folder, create a new structure file if there are specific documents included
                    ExecutionFileHelper.ModifyForSuperelement(lc, 0.0, false, out idsOfUpdatedBnbcd);

                    if (Log.IsDebugEnabled)
                    {
                        Log.Debug(methodName + "; #####");
                    }
                    //Delete previously generated files with wajac output and wajac Lisfile
                    WajacTaskBase.DeletePreviouslyGeneratedOutputIfExists(lc.WorkingDirectory, Application, lc.StructureFileName, lc.WindMergeData.FemFileNumber);

                    if (Log.IsDebugEnabled)
                    {
                        Log.Debug(methodName + "; ######");
                    }
                    
                    //Write WAJAC.INP. It holds all relevant input for WAJAC.exe
                    var wajacInpAppendix = InputFileNameUtil.GenerateInputFileNameWithNumber(lc.WajacInpAppendixFile, lc.Combination.SeaStateFileNumber);
                    
                    if (Log.IsDebugEnabled)
                    {
                        Log.Debug(methodName + "; ####### - Using WajacFile: " + wajacInpAppendix);
                    }

                    // The template is copied to the project directory under the numbered name, and
                    // the list file is then read from there.
                    WajacInputFile.CopyTemplateWajacInpToFolder(lc.ProjectDirectory, wajacInpAppendix);

                    //Create the WajacListFile
                    var wajacListFile = new WajacInputFile(lc.WorkingDirectory, lc.WajacInpAppendixFile);

                    //Must make sure we have values for all wajac input variables.
                    //If teh run was started from SWiM5.2 we have some fields that has been blanked out when converting in SWiM5.3
                    //Below we make sure that we get values anyway.
                    WajacTaskBase.IfTheRunWasStartedFromSWiM5_2WeNeedToEnableAllCellsInOrderNotToGetBlankValuesForSomeWajacVariables(ref lc);

                    // Heights, periods, shapes and the SigmaA and SigmaB values are all worked out
                    // here; the sigmas are passed on as properties.
                    var (wave1Height,
                        wave1Period,
                        waveShape1,
                        wave2Height,
                        wave2Period,
                        waveShape2) = UpdateHeightsPeriodsPeakShapesAndSigmas(lc);

                    //WajacListFile
                    var structureFilePrefix = FileNames.GetStructureFilePrefix(lc.StructureFileName);
                    var inputFilePath = Path.Combine(lc.ProjectDirectory, wajacInpAppendix);

                    // Same wave-loads prefix as the normal task, with the last two flags set to
                    // true as in the buoyancy task.
                    wajacListFile.CreateInputFile(
                        inputFilePath,
                        structureFilePrefix, ExecutionFileHelper.GetWaveLoadsPrefix(lc, false),
                        lc.Combination, lc.Model.ProjectSettings.LoadCaseNumber,
                        lc.WajacContext.SeastateSimlength, lc.WajacContext.SmallestWavePeriod, lc.WajacContext.TimeStep, lc.WajacContext.Depth + lc.Combination.WaterDepthDifference,
                        lc.WajacContext.BelowMud,
                        wave1Height, wave2Height,
                        wave1Period, wave2Period,
                        SigmaA, SigmaB,
                        waveShape1, waveShape2,
                        false, null,
                        false, true, true);

                    lc.Arguments = "/interface=line";
                }
                catch (Exception ex)
                {
                    // If GetLc itself throws, the exception leaves before the try, so this handler
                    // only covers errors after lc is set.
                    LogAndThrowException(ex, lc.WorkingDirectory, DefaultExecutableName ?? Application, "PreExecute");
                }
            }
        }

        /// <summary>
        /// Setting the status is only for display, so an unknown format or a missing combination
        /// must never stop the run.
        /// </summary>
        private static void SetJobStatus(SesamWindLoadcase lc)
        {
            try
            {
                if (lc.Combination != null) 
                    lc.Combination.JobStatus = GetDisplayText(lc.ConvertFormat);
            }
            catch { }
        }

        /// <summary>
        /// The three conversion formats share one label; spatial and spectral convergence return
        /// their own full text; any other format falls back to the Sestra conversion message.
        /// </summary>
        private static string GetDisplayText(SuperelementFormatType formatType)
        {
            string result = string.Empty;

            if (formatType == SuperelementFormatType.BHawC)
            {
                result = "Wajac";
            }
            else if (formatType == SuperelementFormatType.Bladed)
            {
                result = "Wajac";
            }
            else if (formatType == SuperelementFormatType.VTS_FLEX5)
            {
                result = "Wajac";
            }
            else if (formatType == SuperelementFormatType.SpatialConvergence)
            {
                return "Processing for spatial convergence: Wajac";
            }
            else if (formatType == SuperelementFormatType.SpectralConvergence)
            {
                return "Processing for spectral convergence: Wajac";
            }

            // Only formats not matched above reach this with an empty result.
            if (string.IsNullOrEmpty(result))
                return "Processing for superelement: Sestra and converting to SuperElement";

            return "Processing for superelement: " + result;

        }
        /// <summary>
        /// This method runs after Wajac finishes execution.
        /// </summary>
        /// <param name="context">The context for this task.</param>
        protected override void PostExecute(IScope scope, object context)
        {
            var lc = ExecutionFileHelper.GetLc(context);
            
            // Must run before the checks below, so the BNTRCO records are added even if those
            // checks later throw; a null id list from a failed PreExecute is passed on as it is.
            ExecutionFileHelper.AddBntrcosForSuperelement(lc, idsOfUpdatedBnbcd);

            SetJobStatus(lc);
            WriteApplicationVersionUsedEndDateTimeToDisk(lc.WorkingDirectory);
            CheckErrorsInWajacLisFile(lc, Application);

            // The false flag matches the non-static prefix used when writing the input.
            WajacTaskBase.MakeSureThatWajacCreatedTheExpectedAmountOfLoadcases(lc, false);
        }
        /// <summary>
        /// Set by ModifyForSuperelement in PreExecute and used in PostExecute, so both must run on
        /// the same instance.
        /// </summary>
        private List<int> idsOfUpdatedBnbcd;
    }
}
