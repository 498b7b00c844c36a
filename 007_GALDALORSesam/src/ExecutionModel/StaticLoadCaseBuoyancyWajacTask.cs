using OBBEBEX.One.TaskExecution.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;
using Newtonsoft.Json;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.FEMFile;
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.Logger;
using MELVENIX.Sesam.Wind.NewDataMerger;
using SesamWindFatigueResultsModel;
using SesamWindModel;
using System;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using MELVENIX.Sesam.Wind.Helpers;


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
    public class StaticLoadCaseBuoyancyWajacTask : WajacTaskBase
    {
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
        /// <summary>
        /// Used instead of Application when naming the version file, the old output to delete, and
        /// the error context, so buoyancy runs stay apart from normal Wajac runs.
        /// </summary>
        private const string ExplicitlyGivenApplicationName = "WajacBuoyancy";
        /// <summary>
        /// Stored in PreExecute and read again in PostExecute, so PostExecute relies on PreExecute
        /// having run on the same instance.
        /// </summary>
        private BuoyancyAndMarineGrowthType buoyancyAndMarineGrowth;

        /// <summary>
        /// This method runs before the Wajac process runs.
        /// It is used to create all input files that a Wajac run needs.
        /// </summary>
        public void PreExecute(object context)
        {
            // Public entry point that runs with the current scope, for callers outside the task
            // framework.
            PreExecute(Scope.Current, context);
        }

        /// <summary>
        /// This method runs before the Wajac process runs.
        /// It is used to create all input files that a Wajac run needs.
        /// </summary>
        protected override void PreExecute(IScope scope, object context)
        {
            // Locking on the instance stops two calls from sharing the field and the working
            // directory at the same time.
            lock (this)
            {
                if (Log.IsDebugEnabled) { Log.Debug("Started: StaticLoadCaseBuoyancyWajacTask-PreExecute"); }
                var lc = ExecutionFileHelper.GetLc(context);
                // Read before the try block, so a missing model or project settings throws without
                // the buoyancy-specific error handling.
                buoyancyAndMarineGrowth = lc.Model.ProjectSettings.BuoyancyAndMarineGrowth;
                try
                {
                    // The job status is set before the working directory is changed, so it
                    // reflects the run as it starts.
                    SetJobStatus(lc, scope);
                    //Update combination and load case information based on intermediate files already created
                    CheckUpdateInputData(lc);

                    //Move to static load case folder
                    lc.WorkingDirectory = lc.StaticLoadCaseWorkingDirectory;
                    //Delete XML file containing execution settings. 
                    DeleteXmlFileStoringExecutionInformation(lc);

                    //WriteApplicationVersionUsedToDisk
                    WriteApplicationVersionUsedToDisk(lc as SesamWindExecutableContext, lc.WorkingDirectory, ExplicitlyGivenApplicationName);
                    
                    // From here on all metadata, timing and version files go to the static load
                    // case directory, because the working directory was switched just above.
                    WriteMetaDataToDisk(lc);
                    var structureFile = Path.Combine(lc.ProjectDirectory, lc.Model.ProjectSettings.StructureFile);
                    // Node and element counts are read from the structure file in the project
                    // directory, not from the copy made below.
                    WriteModelDataToDisk(lc,
                        Nodes.GetNumberOfNodesInModel(structureFile), 
                        Beams.GetNumberOfElementsInModel(structureFile));

                    //WriteTimingToDisk
                    WriteTimingToDisk(lc, lc.GetSimulationLength(), lc.Model.ProjectSettings.TimeStep, lc.Model.ProjectSettings.TimeIncrement, lc.Model.ProjectSettings.OutputPostProcessingTimeIncrement);

                    //If we only have one combination we write it here (for now), otherwise it is written in the merge (because of compute budget)
                    WriteSelectedAnalysisStepForTheRunToDisk(lc);

                    //Copy from ProjectDirectory to WorkingDirectory
                    if (!ExecutionFileHelper.CopyStructureFileToWaveWindCombinationDirectory(lc))
                        LogAndThrowException("Unable to copy structure file to " + (lc.WorkingDirectory ?? "null"), lc.WorkingDirectory, DefaultExecutableName ?? Application, "PreExecute");
                   
                    //Delete previously generated files with wajac output and wajac Lisfile
                    WajacTaskBase.DeletePreviouslyGeneratedOutputIfExists(lc.WorkingDirectory, ExplicitlyGivenApplicationName, lc.StructureFileName, lc.WindMergeData.FemFileNumber);

                    //Write WAJAC_CalmSea.INP. It holds all relevant input for WAJAC_CalmSea.exe
                    string wajacInpAppendix;
                    // A pure buoyancy run uses the fixed WAJAC_CalmSea.INP template with the
                    // buoyancy Wajac version; every other setting uses the numbered sea-state
                    // input file.
                    if (buoyancyAndMarineGrowth == BuoyancyAndMarineGrowthType.CalmSea)
                    {
                        // This is already a full path, so the Path.Combine below keeps it
                        // unchanged as it is rooted.
                        wajacInpAppendix = Path.Combine(lc.ProjectDirectory, "WAJAC_CalmSea.INP");
                        WajacInputFile.CopyTemplateWajacInpToFolder(lc.ProjectDirectory, "WAJAC_CalmSea.INP", WajacWaveSpecification.BuoyancyWajacVersion);
                    }
                    else
                    {
                        wajacInpAppendix = InputFileNameUtil.GenerateInputFileNameWithNumber(lc.WajacInpAppendixFile, lc.Combination.SeaStateFileNumber);
                        WajacInputFile.CopyTemplateWajacInpToFolder(lc.ProjectDirectory, wajacInpAppendix);
                    }
                    
                    //Write the WajacListFile
                    var wajacListFile = new WajacInputFile(lc.WorkingDirectory, lc.WajacInpAppendixFile);

                    //Must make sure we have values for all wajac input variables.
                    //If teh run was started from SWiM5.2 we have some fields that has been blanked out when converting in SWiM5.3
                    //Below we make sure that we get values anyway.
                    WajacTaskBase.IfTheRunWasStartedFromSWiM5_2WeNeedToEnableAllCellsInOrderNotToGetBlankValuesForSomeWajacVariables(ref lc);

                    //Update the parameters like TidalLevel, TideRiseTime, WaveLevelDensityDifference, RaiseRate and WindAndCurrentRotation
                    var (wave1Height,
                        wave1Period,
                        waveShape1,
                        wave2Height,
                        wave2Period,
                        waveShape2) = UpdateHeightsPeriodsPeakShapesAndSigmas(lc);

                    //WajacListFile
                    var structureFilePrefix = FileNames.GetStructureFilePrefix(lc.StructureFileName);

                    // For the numbered name this gives the project directory path; for the
                    // buoyancy case it returns the full path from above as it is.
                    var inputFilePath = Path.Combine(lc.ProjectDirectory, wajacInpAppendix);
                    // Uses the wave-loads prefix for the static case and passes the buoyancy
                    // setting, so Wajac writes its output apart from the dynamic run.
                    wajacListFile.CreateInputFile(
                         inputFilePath, 
                        structureFilePrefix, ExecutionFileHelper.GetWaveLoadsPrefix(lc, true),
                        lc.Combination, lc.Model.ProjectSettings.LoadCaseNumber,
                        lc.WajacContext.SeastateSimlength, lc.WajacContext.SmallestWavePeriod, lc.WajacContext.TimeStep, lc.WajacContext.Depth + lc.Combination.WaterDepthDifference,
                        lc.WajacContext.BelowMud,
                        wave1Height, wave2Height,
                        wave1Period, wave2Period,
                        SigmaA, SigmaB,
                        waveShape1, waveShape2,
                        true, buoyancyAndMarineGrowth,
                        false, true, true);

                    lc.Arguments = "/interface=line";

                    // The written file is checked after creation, so a template that leaves OPT15
                    // at any value other than 2 stops the run before Wajac starts.
                    if (!WajacInputFileChecks.HasBuoyancySetTo(2, wajacListFile.InputFilePath))
                    {
                        LogAndThrowException("Failing because OPT15 is not set to 2 in WAJAC.INP", lc.WorkingDirectory, ExplicitlyGivenApplicationName, "");
                    }
                    
                }
                catch (Exception ex)
                {
                    // Logged under the buoyancy application name, so the error is tied to this run
                    // and not to a normal Wajac run.
                    LogAndThrowException(ex, lc.WorkingDirectory, ExplicitlyGivenApplicationName, "PreExecute");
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
            WriteApplicationVersionUsedEndDateTimeToDisk(lc.WorkingDirectory, ExplicitlyGivenApplicationName);

            CheckErrorsInWajacLisFile(lc, Application);

            // The load-case count is only checked when marine growth is included; a pure buoyancy
            // run skips it.
            if (buoyancyAndMarineGrowth != BuoyancyAndMarineGrowthType.CalmSea)
            {
                WajacTaskBase.MakeSureThatWajacCreatedTheExpectedAmountOfLoadcases(lc, true);
            }

            // Move back to project directory
            lc.WorkingDirectory = lc.InitialWorkingDirectory;
        }
    }
}
