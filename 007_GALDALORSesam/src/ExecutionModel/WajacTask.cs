using OBBEBEX.One.TaskExecution.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;
using Newtonsoft.Json;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.FEMFile;
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.Logger;
using MELVENIX.Sesam.Wind.NewDataMerger;
using SesamWindFatigueResultsModel;
using SesamWindModel;
using System;
using System.IO;
using System.Linq;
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
    public class WajacTask : WajacTaskBase
    {
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        /// <summary>
        /// This method runs before the Wajac process runs.
        /// It is used to create all input files that a Wajac run needs.
        /// </summary>
        public void PreExecute(object context)
        {
            // Public entry point for callers outside the task framework; it uses the current
            // scope.
            PreExecute(Scope.Current, context);
        }

        /// <summary>
        /// This method runs before the Wajac process runs.
        /// It is used to create all input files that a Wajac run needs.
        /// </summary>
        protected override void PreExecute(IScope scope, object context)
        {
            // Taken outside the lock and try, so a failing GetLc throws raw without the log call.
            var lc = ExecutionFileHelper.GetLc(context);

            // Serialises calls on this instance, which rewrite the same working directory files.
            lock (this)
            {
                if (Log.IsDebugEnabled) { Log.Debug("Started: WajacTask-PreExecute"); }

                try
                {
                    SetJobStatus(lc, scope);
                    //Update combination and load case information based on intermediate files already created
                    CheckUpdateInputData(lc);

                    //Delete XML file containing execution settings. 
                    DeleteXmlFileStoringExecutionInformation(lc);

                    // The version file is written before the structure file copy and old output
                    // deletion, so the deletion below must not remove it.
                    WriteApplicationVersionUsedToDisk(lc, lc.WorkingDirectory);

                    WriteMetaDataToDisk(lc);
                    var structureFile = Path.Combine(lc.ProjectDirectory, lc.Model.ProjectSettings.StructureFile);

                    WriteModelDataToDisk(lc, Nodes.GetNumberOfNodesInModel(structureFile), 
                        Beams.GetNumberOfElementsInModel(structureFile),
                        Beams.GetNumberOfElementsBetweenSeaLevelAndMudLine(structureFile, lc.Model.ProjectSettings.BelowMud, lc.Model.ProjectSettings.Depth + lc.Combination.WaterDepthDifference));

                    WriteTimingToDisk(lc, lc.GetSimulationLength(), lc.Model.ProjectSettings.TimeStep, lc.Model.ProjectSettings.TimeIncrement, lc.Model.ProjectSettings.OutputPostProcessingTimeIncrement);

                    //If we only have one combination we write it here (for now), otherwise it is written in the merge (because of compute budget)
                    WriteSelectedAnalysisStepForTheRunToDisk(lc);

                    //Copy from ProjectDirectory to WorkingDirectory
                    if (!ExecutionFileHelper.CopyStructureFileToWaveWindCombinationDirectory(lc))
                        LogAndThrowException("Unable to copy structure file to " + (lc.WorkingDirectory ?? "null"), lc.WorkingDirectory, DefaultExecutableName ?? Application, "PreExecute");

                    //Delete previously generated files with wajac output and wajac Lisfile
                    WajacTaskBase.DeletePreviouslyGeneratedOutputIfExists(lc.WorkingDirectory, Application, lc.StructureFileName, lc.WindMergeData.FemFileNumber);
                    
                    //Write WAJAC.INP. It holds all relevant input for Wajac.exe
                    var wajacInpAppendix = InputFileNameUtil.GenerateInputFileNameWithNumber(lc.WajacInpAppendixFile, lc.Combination.SeaStateFileNumber);

                    //Write the WajacListFile
                    var wajacListFile = new WajacInputFile(lc.WorkingDirectory, lc.WajacInpAppendixFile);

                    //Must make sure we have values for all wajac input variables.
                    //If teh run was started from SWiM5.2 we have some fields that has been blanked out when converting in SWiM5.3
                    //Below we make sure that we get values anyway.
                    WajacTaskBase.IfTheRunWasStartedFromSWiM5_2WeNeedToEnableAllCellsInOrderNotToGetBlankValuesForSomeWajacVariables(ref lc);

                    //Update the parameters like TidalLevel and TideRiseTime
                    var (wave1Height, 
                        wave1Period, 
                        waveShape1, 
                        wave2Height,
                        wave2Period,
                        waveShape2) = UpdateHeightsPeriodsPeakShapesAndSigmas(lc);
                    //WajacListFile
                    var structureFilePrefix = FileNames.GetStructureFilePrefix(lc.StructureFileName);
                    var inputFilePath = Path.Combine(lc.ProjectDirectory, wajacInpAppendix);
                    // Every special flag is false: no buoyancy, a null growth setting, and the
                    // non-static wave-loads prefix.
                    wajacListFile.CreateInputFile(
                        inputFilePath,
                        structureFilePrefix, 
                        ExecutionFileHelper.GetWaveLoadsPrefix(lc, false),
                        lc.Combination, lc.Model.ProjectSettings.LoadCaseNumber,
                        lc.WajacContext.SeastateSimlength, lc.WajacContext.SmallestWavePeriod, lc.WajacContext.TimeStep, lc.WajacContext.Depth + lc.Combination.WaterDepthDifference,
                        lc.WajacContext.BelowMud,
                        wave1Height, wave2Height,
                        wave1Period, wave2Period,
                        SigmaA, SigmaB,
                        waveShape1, waveShape2,
                        false, null,
                        false, false, false);

                    // Set before the version check, so it is already in place if that check
                    // passes.
                    lc.Arguments = "/interface=line";

                    //If the model is bi-directional we need Wajac 7.10.
                    if (!AppVersionExists(Application, MinimumVersionForBiSea, lc))
                    {
                        //Lets look for "BISEA" keyword in WAJAC.INP file
                        var wajacInpContent = File.ReadAllLines(inputFilePath);
                        // Only lines that begin exactly with BISEA count; an indented keyword is
                        // not matched.
                        if (wajacInpContent.Any(x => x.StartsWith("BISEA")))
                        {
                            LogAndThrowException(Application + " 7.10.0 or later must be used for bi-directional Waves.", lc.WorkingDirectory, DefaultExecutableName ?? Application, "");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Logged here as well as in LogAndThrowException; the null-conditional allows
                    // for a load case that is null.
                    Log.Error("PreExecute ", ex);
                    LogAndThrowException(ex, lc?.WorkingDirectory, Application, "");
                }
            }
        }

        /// <summary>
        /// This method runs after Wajac finishes execution.
        /// </summary>
        /// <param name="context">The context for this task.</param>
        protected override void PostExecute(IScope scope, object context)
        {
            var lc = ExecutionFileHelper.GetLc(context);

            SetJobStatus(lc, scope);
            WriteApplicationVersionUsedEndDateTimeToDisk(lc.WorkingDirectory);
            CheckErrorsInWajacLisFile(lc, Application);
            // The output is checked last, after the list file check, so a Wajac error is reported
            // before any missing load case.
            WajacTaskBase.MakeSureThatWajacCreatedTheExpectedAmountOfLoadcases(lc, false);
        }


    }
}
