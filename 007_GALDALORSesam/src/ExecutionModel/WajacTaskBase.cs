using System;
using System.IO;
using System.Xml.Serialization;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Entitlement;
using MELVENIX.Sesam.Wind.Helpers.Extensions;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.Logger;
using MELVENIX.Sesam.Wind.NewDataMerger.Wind;
using GALDALOR.Sesam.Wind.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel.Contexts;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;
using OBBEBEX.One.TaskExecution.ExecutionModel;

namespace GALDALOR.Sesam.ExecutionModel
{
    /// <summary>
    /// A base class that can be used from all WAJAC tasks.
    /// </summary>
    public abstract class WajacTaskBase : SesamExecutableTask<SesamWindLoadcase>
    {
        protected const string MinimumVersionForBiSea = "7.10.0";
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(System.Reflection.MethodInfo.GetCurrentMethod()?.DeclaringType);
        /// <summary>
        /// Default spectral width parameters; the defaults step in
        /// UpdateHeightsPeriodsPeakShapesAndSigmas can overwrite them for this task instance.
        /// </summary>
        protected double SigmaA = 0.07;
        protected double SigmaB = 0.09;
        protected double SigmaA2 = 0.07;
        protected double SigmaB2 = 0.09;


        protected WajacTaskBase()
        {
            Application = "Wajac";
            ExpectedReturnCode = 0;
            Name = "Run Wajac";
        }

        /// <summary>
        /// Method to handle the integration with Sifprocessor.
        /// Updates the Height, Period, Peak Shape, Sigma and Sigma2 parameter if they are modified from the API call.
        /// </summary>
        /// <param name="lc"></param>
        public (double[], double[], double[],
            double[], double[], double[]) UpdateHeightsPeriodsPeakShapesAndSigmas(SesamWindLoadcase lc)
        {
            (double[] heights, double[] periods, double[] peakShape,
                double[] gamma, double[] spreading, double[] mainWaveDirection
            ) = (null, null, null, null, null, null);
            try
            {
                // Integration tests (and Ariel runner) with version should not go through the following check since wave height is null/empty
                if (Version.TryParse(lc.Model.Version, out _)
                    && SWiMVersionCheckService.ModelVersionIsGreaterThanOrEqualTo(lc.Model, BackwardCompatibility.VersionWhenWaveDataBinCheckWasIntroduced))
                {
                    (heights, periods, peakShape, gamma, spreading, mainWaveDirection)
                        = WajacInputFileChecks.CheckLengthAndConvertWaveData(lc.Combination, out var errorMessage);
                    // A non-empty message means the wave arrays have inconsistent lengths or could
                    // not be converted, so the run stops before any solver input is written.
                    if (!string.IsNullOrEmpty(errorMessage))
                    {
                        throw new WindDataException(errorMessage);
                    }
                }

                // Runs in every case, after the check, so arrays still null at this point are
                // replaced with defaults; the sigma fields are passed by reference and may be
                // overwritten here.
                WajacInputFile.IfWaveInputParametersAreNullThenReturnDefaultOnes(lc.Combination, ref heights, ref periods,
                    ref peakShape, ref gamma,
                    ref spreading, ref mainWaveDirection,
                    ref SigmaA, ref SigmaB, ref SigmaA2, ref SigmaB2);
            }
            catch (Exception e)
            {
                Log.Error($"{nameof(UpdateHeightsPeriodsPeakShapesAndSigmas)} ", e);
                // If this call returns instead of throwing, the method returns whatever arrays
                // were set before the failure, possibly all null.
                LogAndThrowException(e, lc?.WorkingDirectory, Application);
            }
            return (heights, periods, peakShape, gamma, spreading, mainWaveDirection);
        }


        internal static void DeletePreviouslyGeneratedOutputIfExists(string workingDirectory, string application,
            string femFileName, int femFileNumber)
        {
            if (Log.IsDebugEnabled)
            {
                Log.Debug(nameof(DeletePreviouslyGeneratedOutputIfExists));
            }

            try
            {
                // Both loads and timings candidates are deleted so a later step cannot pick up
                // output from an earlier run with the same FEM file number.
                var waveLoadsFiles = FileNames.ListOfPossibleWaveLoadsFiles(Path.Combine(workingDirectory, femFileName), femFileNumber);
                foreach (var waveLoadsFile in waveLoadsFiles)
                {
                    FileUtils.DeleteFileIfExists(Path.Combine(workingDirectory, waveLoadsFile));
                }
                var waveTimeingsFiles = FileNames.ListOfPossibleWaveTimingsFiles(Path.Combine(workingDirectory, femFileName), femFileNumber);
                foreach (var waveTimingsFile in waveTimeingsFiles)
                {
                    FileUtils.DeleteFileIfExists(Path.Combine(workingDirectory, waveTimingsFile));
                }
            }
            catch (Exception e)
            {
                LogAndThrowException(e, workingDirectory, application, nameof(DeletePreviouslyGeneratedOutputIfExists));
            }
        }

        /// <summary>
        /// In SWIM 5.2 Wajac (who is noormally reading all the inputs from wajac.dat) sometimes was reading some inputs
        /// directly from .swim file. If created using a default project (where you cannot really touch those inputs) it sent
        /// blank values to wajac.dat. If you now run that file using SWIM 5.3 you will get a crash since Wajac actually now
        /// need those data. Luckily, if those inputs in 5.2 was not modified (wave height, wave period, current id, spread angle) you can
        /// simply find a 5.3 project, copy the contents of the .dat file to this one to make it go through. This is what the method does.
        /// </summary>
		/// <param name="lc"></param>
        internal static void
            IfTheRunWasStartedFromSWiM5_2WeNeedToEnableAllCellsInOrderNotToGetBlankValuesForSomeWajacVariables(
                ref SesamWindLoadcase lc)
        {
            if (lc?.Model != null
                && lc.Model.Version != null)
            {
                // Development builds carry a version string that is not a release number, so they
                // are never treated as old projects.
                if (lc.Model.Version == BackwardCompatibility.DevelopmentBuildNo)
                {
                    return;
                }

                // An unparsable version string is treated like a newer model and left untouched;
                // only models parsing below 5.2.9999.9999, that is every 5.2 build and older, get
                // the cells enabled.
                if (!Version.TryParse(lc.Model.Version, out var modelVersion)
                    || modelVersion >= Version.Parse("5.2.9999.9999"))
                {
                    return;
                }

                // All these flags must be set together so that every wave variable is written to
                // wajac.dat instead of a blank value.
                lc.Combination.SpectrumEnabled = true;
                lc.Combination.WaveSpectrum = 2;
                lc.Combination.WaveHeightEnabled = true;
                lc.Combination.WavePeriodEnabled = true;
                lc.Combination.PeakShapeEnabled = true;
                lc.Combination.SeedEnabled = true;
                // This flag is held as a string, unlike the boolean flags around it, so it is set
                // to the text "true".
                lc.Combination.CurrentIdEnabled = "true";
                lc.Combination.MainWaveDirectionEnabled = true;
            }
        }


        /// <summary>
        /// Making sure that WAJAC created the expected amount of load cases for this run.
        /// </summary>
        /// <param name="lc"></param>
        protected internal static void MakeSureThatWajacCreatedTheExpectedAmountOfLoadcases(SesamWindLoadcase lc, bool isPermanentLoad = false)
        {
            // With multiple loads files there is no single S-file holding all steps, so the count
            // check is skipped entirely.
            if (lc.UseMultipleLoadsFiles)
            {
                return;
            }

            try
            {
                var discretization = DiscretizationReader
                    .Read(Path.Combine(lc.WorkingDirectory,
                        ExecutionFileHelper.FindWajacOutputSFile(lc.StructureFileName, lc.WorkingDirectory, isPermanentLoad)));
                // Expected count includes both ends of the simulation: a length of 600 with time
                // step 0.5 gives 600 / 0.5 = 1200 steps plus the step at time zero, so 1201 load
                // cases.
                var numberOfExpectedTimeSteps = (lc.GetSimulationLength() / lc.Model.ProjectSettings.TimeStep).ToInt() + 1;
                if (!discretization.Index.End.Equals(numberOfExpectedTimeSteps))
                {
                    throw new ApplicationException($"Error: Number of load cases generated by WAJAC {discretization.Index.End} is different from the expected {numberOfExpectedTimeSteps}.");
                }
            }
            catch (ApplicationException)
            {
                // Rethrown unchanged so the count mismatch message reaches the caller instead of
                // being replaced by the generic read error below.
                throw;
            }
            catch
            {
                // Any other failure (file not found, unreadable discretization) is reported as one
                // read error; the inner exception is not kept.
                throw new ApplicationException("Error when trying to read S-file output from WAJAC.");
            }
        }


        protected static void CheckErrorsInWajacLisFile(SesamWindLoadcase loadCase, string applicationName)
        {
            var errorTextCausingLogReported =
                ExecutionFileHelper.LisFileContainsErrorText(loadCase, "WAJAC.LIS", "*** ERROR");
            // An empty or null result means no line containing the error marker was found in
            // WAJAC.LIS.
            if (!string.IsNullOrEmpty(errorTextCausingLogReported))
            {
                LogAndThrowException("Error reported in WAJAC.LIS: " + errorTextCausingLogReported, loadCase.WorkingDirectory, applicationName);
            }
        }
    }
}
