/*
 * Shared base for the Sestra tasks: the constructor sets the application name "Sestra", an
 * expected return code of 0 and the need for an input file. Static helpers edit S files for
 * ramp-up or static equilibrium, build gravity load files and a composite main S file, and check
 * SESTRA.LIS for an error line. HandleRampUpTime first clears both options in the S file, then
 * applies at most one of them, with ramp-up ahead of static equilibrium; each applies only to
 * dynamic or modal superposition analysis. Failures are passed to LogAndThrowException with
 * "Sestra" as the application.
 */
using MELVENIX.Sesam.Wind.Common;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using System.Collections.Generic;
using System.IO;
using MELVENIX.Sesam.Wind.Helpers;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.Gravity;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.Loads;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.SFile;
using MELVENIX.Sesam.Wind.Logger;
using MELVENIX.Sesam.Wind.NewDataMerger.Wind;
using GALDALOR.Sesam.ExecutionModel;
using GALDALOR.Sesam.Wind;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;

namespace GALDALOR.Sesam.Wind.ExecutionModel
{
    public abstract class SestraTaskBase : SesamExecutableTask<SesamWindLoadcase>
    {
        protected SestraTaskBase()
        {
            // InputFileIsNeeded is get-only, so this constructor is the only place it can be set,
            // and it stays true for every derived task.
            Application = "Sestra";
            ExpectedReturnCode = 0;
            InputFileIsNeeded = true;
            Name = "Run Sestra";
        }

        protected const string MinimumVersionForSuperElements = "10.9.0";
        /// <summary>
        /// SestraTask compares the installed Sestra against this version to decide whether the
        /// merge operator must be used in quasi-static mode.
        /// </summary>
        protected const string MinimumVersionForSestraCanDoMergingWhenWaveAndOutputTimeAreDifferentInQuasiStaticMode = "10.16.0";
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(System.Reflection.MethodInfo.GetCurrentMethod()?.DeclaringType);
        protected bool InputFileIsNeeded { get; }

        protected internal static void HandleRampUpTimeInMultipleLoadFiles(SesamWindLoadcase lc, IEnumerable<string> prefixesInScope)
        {
            // Each prefix gives an S file path for the load case's FEM file number; prefixes whose
            // file does not exist are skipped without error.
            foreach (var prefix in prefixesInScope)
            {
                var fileName = FileNames.GetSesamFilePath(lc.WorkingDirectory, prefix, FileSymbol.WaveSimulation, lc.WindMergeData.FemFileNumber);
                if (System.IO.File.Exists(fileName))
                {
                    HandleRampUpTime(lc, fileName);
                }
            }
        }

        protected internal static void HandleRampUpTime(SesamWindLoadcase lc, string sFilePath)
        {
            // Clearing both options first means that ramp-up and static equilibrium are never set
            // together, and neither is left from an earlier edit when the current settings choose
            // neither.
            SFileHelper.ModifySfileToNeitherRampUpNorStaticEquilibrium(sFilePath);

            if (IncludeRampUp(lc))
            {
                double rampUpTime = lc.Model.ProjectSettings.RampUpTime;
                // Negative ramping types are clamped to 0; for example -1 becomes 0 and 2 stays 2.
                int rampingType = lc.Model.ProjectSettings.RampingType > 0 ? lc.Model.ProjectSettings.RampingType : 0;
                SFileHelper.ModifySfileForRampUpTime(sFilePath, true, rampUpTime, rampingType);
            }
            else if (UseStaticEquilibrium(lc))
            {
                SFileHelper.ModifySFileForStaticEquilibrium(sFilePath, true);
            }
        }

        protected static bool IncludeRampUp(SesamWindLoadcase lc)
        {
            // Ramp-up needs the project switch and also a dynamic or modal superposition analysis;
            // quasi-static runs never ramp up.
            if (!lc.Model.ProjectSettings.IncludeRampUpTime)
            {
                return false;
            }

            return lc.Model.ProjectSettings.DoDynamicAnalysis || lc.Model.ProjectSettings.DoDynamicAnalysisModalSuperposition;
        }

        protected static bool UseStaticEquilibrium(SesamWindLoadcase lc)
        {
            // Uses the same dynamic or modal superposition condition as IncludeRampUp, but it is
            // reached only when ramp-up is not included.
            if (!lc.Model.ProjectSettings.UseStaticEquilibrium)
            {
                return false;
            }

            return lc.Model.ProjectSettings.DoDynamicAnalysis || lc.Model.ProjectSettings.DoDynamicAnalysisModalSuperposition;
        }


        protected void CheckForErrorInSestraOutputFile(object context)
        {
            var lc = ExecutionFileHelper.GetLc(context);

            // Check Sestra results
            var sestraError = ExecutionFileHelper.LisFileContainsErrorText(lc, "SESTRA.LIS", "*** ERROR");
            
            if (!string.IsNullOrEmpty(sestraError))
            {
                LogAndThrowException("Error reported in SESTRA.LIS: " + sestraError, lc.WorkingDirectory, DefaultExecutableName ?? Application);
            }
        }

        public static void SetSestraDsfMode(SesamWindLoadcase lc)
        {
            Log.Debug("Specifying Sestra DSF mode");
            // Overwrites any earlier arguments rather than appending to them.
            lc.Arguments = "/dsf";
        }

        protected internal static void AddGravityLoads(SesamWindLoadcase lc, string wajacOutputSFullFilePath)
        {
            if (!lc.IncludeGravityLoads)
            {
                // Returns without any file work when gravity loads are switched off for the load
                // case.
                return;
            }
            var femFileNumber = lc.WindMergeData.FemFileNumber;
            // Both output names use the default prefix and the load case's FEM file number, an L
            // name for the wind simulation and an S name for the wave simulation.
            var outputLFilePath = Path.Combine(lc.WorkingDirectory, FileNames.GetSesamFileName(default(FilePrefix), FileSymbol.WindSimulation, femFileNumber));
            var outputSFilePath = Path.Combine(lc.WorkingDirectory, FileNames.GetSesamFileName(default(FilePrefix), FileSymbol.WaveSimulation, femFileNumber));
            
            // The gravity files span from the first wave time point to the simulation length.
            var addGravityFileSucceded = GravityLoadsGenerator.AddFilesForGravity(new GravityFileModel { SFileOutputPath = outputSFilePath, LFileOutputPath = outputLFilePath, SourceSFilePath = wajacOutputSFullFilePath, GravityZ = lc.Gravity, FirstTimeStep = lc.GetFirstPointInTimeForWaveSimulation(), LastTimeStep = lc.GetSimulationLength()});

            if (!addGravityFileSucceded)
            {
                LogAndThrowException("Failed to create gravity loads files!", lc.WorkingDirectory, "Sestra", nameof(AddGravityLoads));
            }
        }

        protected static IReadOnlyList<string> CreateMainSpecificationFile(SesamWindLoadcase lc, string wajacSFilePath)
        {
            // The model is built from the load case and the wajac S file, and the composite S file
            // is written from it.
            var model = MainSFileModelBuilder.BuildModel(lc, wajacSFilePath);

            if (!MainSFileGenerator.CreateCompositeSFile(model))
            {
                LogAndThrowException("Failed to create main specification file!", lc.WorkingDirectory, "Sestra", nameof(CreateMainSpecificationFile));
            }

            // Returns the loads recorded in the model so callers know which loads the composite
            // file includes.
            return model.IncludedLoads;
        }
    }
}
