/*
 * Runs an external program as one task step and records facts about the run in an
 * ApplicationsUsed.xml file in the working directory. ExecuteTask finds the executable path,
 * either through the cloud application finder or through an application-version searcher that
 * retries. It then starts the process hidden, polls it once a second for abort requests, a
 * subclass monitor hook, free disk space and memory, and finally compares its exit code with
 * ExpectedReturnCode. The Write/Update helpers add version, machine, timing, model and metadata
 * entries to that same XML file and log their own errors instead of throwing. LogAndThrowException
 * stores a failure message there and then throws. PeakVirtualMemoryUsed and
 * MinDiskSpaceDuringProcessing are filled by ExecuteTask and read by
 * WriteApplicationVersionUsedEndDateTimeToDisk, so the end-time write belongs after the run.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using MELVENIX.ApplicationVersionManager.Core;
using MELVENIX.Sesam.Core;
using MELVENIX.Sesam.Wind.DamageResults;
using MELVENIX.Sesam.Wind.Helpers.ApplicationsUsed;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.Feature;
using MELVENIX.Sesam.Wind.Helpers.Math;
using MELVENIX.Sesam.Wind.Logger;
using MELVENIX.Sesam.Wind.Prediction;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;
using Version = System.Version;

namespace GALDALOR.Sesam.ExecutionModel
{
    /// <summary>
    /// Base for tasks that launch one external application. A subclass sets Application,
    /// RequiredVersion, DefaultExecutableName and the other protected properties before ExecuteTask
    /// runs. TC must be a SesamWindExecutableContext, which supplies WorkingDirectory, Arguments
    /// and the version-service config path.
    /// </summary>
    public abstract class SesamExecutableTask<TC> : ExecutableTaskBase<TC> where TC : SesamWindExecutableContext
    {
        /// <summary>
        /// One static logger shared by every closed generic form of this class.
        /// </summary>
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        protected SesamExecutableTask()
        {
            SkipApplicationFind = false;
        }

        /// <summary>
        /// When true, ExecuteTask skips the executable lookup and uses DefaultExecutableName
        /// directly as the path to start.
        /// </summary>
        protected bool SkipApplicationFind { get; set; }

        /// <summary>
        /// Application id used for the executable and version lookups, in status texts and as the
        /// default entry name in ApplicationsUsed.xml. ExecuteTask refuses to run while it is null.
        /// </summary>
        protected string Application { get; set; }

        /// <summary>
        /// Version passed to the executable lookups; the local version lookup only logs it.
        /// </summary>
        protected string RequiredVersion { get; set; }

        /// <summary>
        /// Platform is only used by the non-cloud executable lookup; the cloud finder is not given
        /// it.
        /// </summary>
        protected string Platform { get; set; }

        /// <summary>
        /// The run counts as successful only when the process exit code equals this value; an int
        /// left unset means 0.
        /// </summary>
        protected int ExpectedReturnCode { get; set; }

        /// <summary>
        /// Preferred executable name, shown in status texts ahead of Application and used as the
        /// path itself when SkipApplicationFind is set.
        /// </summary>
        protected string DefaultExecutableName { get; set; }

        /// <summary>
        /// Largest private memory size sampled from the running process. ExecuteTask resets it to 0
        /// at start and raises it once a second.
        /// </summary>
        protected long PeakVirtualMemoryUsed { get; set; }

        /// <summary>
        /// Smallest free-space figure seen for the working directory during the run. ExecuteTask
        /// starts it at long.MaxValue, so it stays at long.MaxValue if the process ends before the
        /// first poll.
        /// </summary>
        protected long MinDiskSpaceDuringProcessing { get; set; }
        
        /// <summary>
        /// When true, standard error is not redirected, so no drain task is started and the failure
        /// message carries no error text.
        /// </summary>
        protected bool ApplicationHasNoStandardErrorStream { get; set; }

        #region ExecutableTaskBase<TContext> Members

        protected override void PreExecute(IScope scope, object context)
        {
            var status = "Starting processing in " + Application;
            scope.Status = status;
            scope.Update();
        }

        protected override void PostExecute(IScope scope, object context)
        {
            string status = "Completed processing in " + Application;
            scope.Status = status;
            scope.Update();
        }
        
        #endregion
        
        #region Process Info

        /// <summary>
        /// Builds the status text from the display name and an optional message, for example
        /// "Processing in X. step 2". It pushes the text to the scope and also stores it on the
        /// load case combination, so the job keeps the last status.
        /// </summary>
        protected void SetJobStatus(SesamWindLoadcase lc, IScope scope, string message = "")
        {
            var status = "Processing in " + GetDisplayApplicationName() +
                         (string.IsNullOrEmpty(message) ? "" : ". " + message);
            scope.Status = status;
            scope.Update();

            lc.Combination.JobStatus = status;
        }

        /// <summary>
        ///     Deletes 'ApplicationsUsed.xml' from the working directory, if it exists.
        /// </summary>
        protected void DeleteXmlFileStoringExecutionInformation(SesamWindExecutableContext lc)
        {
            // Failures while deleting are only logged, so a locked or missing directory does not
            // stop the caller.
            try
            {
                var filePath = Path.Combine(lc.WorkingDirectory,"ApplicationsUsed.xml");
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            catch (Exception e)
            {
                Log.Error("DeleteXmlFileStoringExecutionInformation ", e);
            }
        }
        
        /// <summary>
        ///     Writes data to 'ApplicationsUsed.xml' it is recorded when this application is ready to write, usually upon last application run.
        /// </summary>
        protected void WriteApplicationVersionUsedToDisk(SesamWindExecutableContext lc, string workingDirectory, string explicitlyGivenApplicationName = null, string version = null)
        {
            
            // Records two entries: first the entry assembly that drives the pipeline, then the
            // named application with a resolved version. Both get the same UTC date, time and
            // machine snapshot.
            if (Log.IsDebugEnabled) Log.Debug(MethodBase.GetCurrentMethod()?.Name ?? "");

            try
            {
                // The working directory may not exist yet, and the XML update needs it.
                FileUtils.EnsureDirectoryExists(workingDirectory);

                var date = UtcDateAsString();
                var time = UtcTimeAsString();

                // Free space is measured on the context's WorkingDirectory, which can differ from
                // the workingDirectory argument that receives the file.
                var freeSpace = Utils.GetTotalFreeSpaceInGb(lc.WorkingDirectory).ToString(CultureInfo.InvariantCulture);
                var freeMemory = Utils.GetAvailableMemoryInGb().ToString(CultureInfo.InvariantCulture);
                var freeProcessors = Utils.GetAvailableProcessors().ToString(CultureInfo.InvariantCulture);
                var machineName = Utils.GetMachineName();
                var os = Utils.GetOs();
                
                var dir = Path.Combine(workingDirectory, "ApplicationsUsed.xml");

                // this is the application that triggers the execution pipeline for the work to be done.
                try
                {
                    SesamWindFatigueResultsModel.Operations.UpdateApplicationUsed(dir, Assembly.GetEntryAssembly()?.GetName().Name,
                        Assembly.GetEntryAssembly()?.GetName().Version.ToString(), date, time,
                        freeProcessors, freeSpace, freeMemory, machineName, os, SesamWindExecutableContext.IsCloudContext);
                }
                catch (Exception e)
                {
                    Log.Error($"Could not update the executing assembly in '{dir}' ", e);
                }

                // A version given by the caller wins; otherwise it is looked up under the explicit
                // name, falling back to Application when no explicit name is given.
                if (string.IsNullOrEmpty(version))
                {
                    version = FindExecutableVersion(explicitlyGivenApplicationName, RequiredVersion,
                        DefaultExecutableName, lc.AppVersionServiceLocatorConfigPath);
                }
                
                version = MELVENIX.Sesam.Wind.Helpers.String.Parse.WashVersionString(version);
                if (string.IsNullOrEmpty(version) || Version.Parse(version) <= new Version(0, 0, 0, 0))
                {
                    version = FindExecutableVersion(Application, RequiredVersion,
                        DefaultExecutableName, lc.AppVersionServiceLocatorConfigPath);
                }
                
                if (Log.IsInfoEnabled) Log.Info($"'{explicitlyGivenApplicationName ?? Application}', version: {version}.");

                // The entry name is the explicit name when given, otherwise Application.
                SesamWindFatigueResultsModel.Operations.UpdateApplicationUsed(dir,
                    explicitlyGivenApplicationName ?? Application, version, date,  time, freeProcessors, freeSpace, freeMemory, machineName,
                    os, SesamWindExecutableContext.IsCloudContext);

            }
            catch (Exception e)
            {
                Log.Error("WriteApplicationVersionUsedEndDateTimeToDisk ", e);
            }
        }

        /// <summary>
        ///     Writes data to 'ApplicationsUsed.xml' it is recorded when this application is ready to write, usually upon last application run.
        /// </summary>
        protected void WriteApplicationVersionUsedToDisk(SesamWindExecutableContext lc, string workingDirectory,
            System.Collections.Generic.List<string> applicationNames)
        {
            // List form: writes the entry assembly, then one combined entry such as "A + B"
            // without a version, then one entry per application with its version but with null
            // date and time.
            if (Log.IsDebugEnabled) Log.Debug(MethodBase.GetCurrentMethod()?.Name ?? "");

            try
            {
                FileUtils.EnsureDirectoryExists(workingDirectory);

                var date = UtcDateAsString();
                var time = UtcTimeAsString();

                var freeSpace = Utils.GetTotalFreeSpaceInGb(lc.WorkingDirectory).ToString(CultureInfo.InvariantCulture);
                var freeMemory = Utils.GetAvailableMemoryInGb().ToString(CultureInfo.InvariantCulture);
                var freeProcessors = Utils.GetAvailableProcessors().ToString(CultureInfo.InvariantCulture);
                var machineName = Utils.GetMachineName();
                var os = Utils.GetOs();

                Assembly entryAssembly = Assembly.GetEntryAssembly();

                // Unlike the single-name overload, a missing entry assembly just skips this entry
                // instead of going through a caught null dereference.
                if (entryAssembly != null)
                    SesamWindFatigueResultsModel.Operations.UpdateApplicationUsed(
                        Path.Combine(workingDirectory, "ApplicationsUsed.xml"),
                        entryAssembly.GetName().Name,
                        entryAssembly.GetName().Version.ToString(),
                        date,
                        time,
                        freeProcessors,
                        freeSpace,
                        freeMemory,
                        machineName,
                        os, SesamWindExecutableContext.IsCloudContext);

                var combinedAppName = GetCombinedApplicationName(applicationNames);

                SesamWindFatigueResultsModel.Operations.UpdateApplicationUsed(
                    Path.Combine(workingDirectory, "ApplicationsUsed.xml"),
                    combinedAppName,
                    null,
                    date,
                    time,
                    freeProcessors,
                    freeSpace,
                    freeMemory,
                    machineName,
                    os, SesamWindExecutableContext.IsCloudContext);

                // Each name is looked up separately with the task's RequiredVersion and
                // DefaultExecutableName. An exception from any write ends the loop, and the
                // remaining names are not written.
                foreach (var applicationName in applicationNames)
                {
                    var version = FindExecutableVersion(applicationName, RequiredVersion, DefaultExecutableName,
                        lc.AppVersionServiceLocatorConfigPath);

                    if (Log.IsInfoEnabled) Log.Info($"'{Application}', version: {version}.");

                    SesamWindFatigueResultsModel.Operations.UpdateApplicationUsed(
                        Path.Combine(workingDirectory, "ApplicationsUsed.xml"),
                        applicationName,
                        version,
                        null,
                        null,
                        freeProcessors,
                        freeSpace,
                        freeMemory,
                        machineName,
                        os, SesamWindExecutableContext.IsCloudContext);
                }
            }
            catch (Exception e)
            {
                Log.Error("WriteApplicationVersionUsedToDisk ", e);
            }
        }

        /// <summary>
        /// Name shown to users: DefaultExecutableName if set, otherwise Application.
        /// </summary>
        protected virtual string GetDisplayApplicationName()
        {
            return DefaultExecutableName ?? Application;
        }

        /// <summary>
        /// Current UTC time as two-digit hours, minutes and seconds, for example 9:05:03 becomes
        /// "09:05:03". Any exception yields "00:00:00".
        /// </summary>
        private static string UtcTimeAsString()
        {
            try
            {
                return $"{DateTime.UtcNow.TimeOfDay.Hours:00}:{DateTime.UtcNow.TimeOfDay.Minutes:00}:{DateTime.UtcNow.TimeOfDay.Seconds:00}";
            }
            catch (Exception)
            {
                return "00:00:00";
            }
        }

        /// <summary>
        /// Current UTC date as year-month-day, with month and day padded to two digits. On an
        /// exception the fixed fallback text is returned.
        /// </summary>
        private static string UtcDateAsString()
        {
            try
            {
                return $"{DateTime.UtcNow.Date.Year}-{DateTime.UtcNow.Date.Month:00}-{DateTime.UtcNow.Date.Day:00}";
            }
            catch (Exception)
            {
                return "01-01-2001";
            }
        }

        /// <summary>
        /// Joins names with " + ": ["A", "B", "C"] gives "A + B + C", a single name is returned as
        /// is, and an empty list gives an empty string. The first name only seeds the result; later
        /// names are appended.
        /// </summary>
        private static string GetCombinedApplicationName(System.Collections.Generic.List<string> applicationNames)
        {
            var combinedAppName = string.Empty;

            bool firstTime = true;
            foreach (var name in applicationNames)
            {
                if (string.IsNullOrEmpty(combinedAppName)) combinedAppName = name;
                if (!firstTime)
                {
                    combinedAppName += " + ";
                    combinedAppName += name;
                }

                firstTime = false;
            }

            return combinedAppName;
        }
        
        /// <summary>
        ///     Writes data to 'ApplicationsUsed.xml' it is recorded when this application is ready to write, usually upon last application run.
        /// </summary>
        protected void WriteApplicationVersionUsedEndDateTimeToDisk(string workingDirectory, string explicitlyGivenApplicationName = null)
        {
            // Records end date, end time, peak memory and minimum disk space for one entry. These
            // values come from the most recent ExecuteTask on this instance, or stay 0 when none
            // ran.
            if (Log.IsDebugEnabled) Log.Debug(MethodBase.GetCurrentMethod()?.Name ?? "");
            
            try
            {
                var date = UtcDateAsString();
                var time = UtcTimeAsString();

                // The entry is the explicit name when given, otherwise Application; errors are
                // logged, not thrown.
                SesamWindFatigueResultsModel.Operations.UpdateApplicationUsedWhenProcessEnded(
                    Path.Combine(workingDirectory, "ApplicationsUsed.xml"),
                    explicitlyGivenApplicationName ?? Application, date, time, PeakVirtualMemoryUsed,
                    MinDiskSpaceDuringProcessing);
            }
            catch (Exception e)
            {
                Log.Error($"{MethodBase.GetCurrentMethod()?.Name} ", e);
            }
        }
        
        /// <summary>
        ///     Writes data to 'ApplicationsUsed.xml' it is recorded when this application is ready to write, usually upon last application run.
        /// </summary>
        protected void WriteApplicationVersionUsedEndDateTimeToDisk(string workingDirectory,
            System.Collections.Generic.List<string> applicationNames)
        {
            if (Log.IsDebugEnabled) Log.Debug(MethodBase.GetCurrentMethod()?.Name ?? "");
            
            try
            {
                var date = UtcDateAsString();
                var time = UtcTimeAsString();

                // The combined name must match the one written by the list overload of
                // WriteApplicationVersionUsedToDisk, for the end data to land on the same entry.
                var combinedAppName = GetCombinedApplicationName(applicationNames);

                SesamWindFatigueResultsModel.Operations.UpdateApplicationUsedWhenProcessEnded(Path.Combine(workingDirectory,
                    "ApplicationsUsed.xml"), combinedAppName ?? Application, date, time,
                    PeakVirtualMemoryUsed,
                    MinDiskSpaceDuringProcessing);
            }
            catch (Exception e)
            {
                Log.Error("WriteApplicationVersionUsedEndDateTimeToDisk ", e);
            }
        }
        
        protected void WriteMetaDataToDisk(SesamWindLoadcase lc, bool waveWindAnalysis = true, bool superElementCreation = false, bool update = true)
        {
            try
            {
                string applicationsUsedPath = Path.Combine(lc.WorkingDirectory,
                    "ApplicationsUsed.xml");

                // With update false, the metadata goes into the file in InitialWorkingDirectory,
                // and nothing is written when that file already holds metadata.
                if (!update) // do NOT update already existing meta-data, as may be wrong, because main tasks have now run
                {
                    // use the saved from inital creation part, as represents that of the executing solver module, and update it with our alike data below:
                    applicationsUsedPath = Path.Combine(lc.InitialWorkingDirectory,
                        "ApplicationsUsed.xml");

                    var existing = SesamWindFatigueResultsModel.Operations.GetDeserialized(applicationsUsedPath)
                        ?.AnalysisInformation
                        ?.MetaData;
                    if (existing != null) return; // just avoid update
                }

                long minTime;

                // A runtime estimate is made only for fixed structures with the prediction feature
                // on. Otherwise minTime is 0.
                if (lc.Model.ProjectSettings.StructureType == SesamWindModel.StructureType.Fixed && Features.ShowRuntimePredictionEstimates)
                {
                    minTime = EstimateRuntimePerLoadCase(lc).minTime;
                }
                else
                {
                    minTime = 0;
                }

                // Besides the model and the analysis flags, this stores a machine snapshot taken
                // now and the license days left. The minimum time goes through
                // NotAvailableWhenZero, and the two remaining time slots are always given 0.
                SesamWindFatigueResultsModel.Operations.UpdateMetaData(lc.Model,
                    applicationsUsedPath,
                    waveWindAnalysis,
                    superElementCreation,
                    lc.ConvertFormat,
                    lc.DoDynamicAnalysis,
                    lc.DoDynamicanalysisModelSuperPosition,
                    lc.DoQuasiStaticAnalysis(),
                    Utils.GetTotalFreeSpaceInGb(lc.WorkingDirectory),
                    Utils.GetAvailableMemoryInGb(),
                    Utils.GetAvailableProcessors(),
                    Utils.GetAvailableProcesses(),
                    Utils.GetMachineName(),
                    Utils.GetObfuscatedGetDiskNames(),
                    LicenseHelper.GetLicenseDaysLeft(),
                    SesamWindFatigueResultsModel.Operations.NotAvailableWhenZero(minTime),
                    SesamWindFatigueResultsModel.Operations.NotAvailableWhenZero(0L),
                    SesamWindFatigueResultsModel.Operations.NotAvailableWhenZero(0L)
                );
            }
            catch (Exception e)
            {
                Log.Error("WriteMetaDataToDisk ", e);
            }
        }

        private static (long minTime, long avgTime, long maxTime) EstimateRuntimePerLoadCase(SesamWindLoadcase lc)
        {
            // Runs the predictor only when the model names a structure file, resolved against the
            // project directory. Without one, the estimate is (0, 0, 0).
            if (!string.IsNullOrEmpty(lc.Model.ProjectSettings.StructureFile))
            {
                return Predictor.EstimateRuntimePerLoadCase(new Predictor.PredictorInput
                {
                    FemFile = Path.Combine(lc.ProjectDirectory,
                        lc.Model.ProjectSettings.StructureFile),
                    MudLine = lc.Model.ProjectSettings.BelowMud,
                    WaterDepth = lc.Model.ProjectSettings.Depth,
                    WaterDepthDifference = lc.Combination.WaterDepthDifference,
                    WaveTimeIncrement = lc.Model.ProjectSettings.TimeStep,
                    TimeIncrement = lc.Model.ProjectSettings.TimeIncrement,
                    OutputPostProcessingTimeIncrement = lc.Model.ProjectSettings
                        .OutputPostProcessingTimeIncrement,
                    SimLength = lc.Model.ProjectSettings.SeastatsSimulationLength,
                    WorkspaceType = lc.Model.ProjectSettings.WorkspaceType,
                    DoDynamicAnalysis = lc.Model.ProjectSettings.DoDynamicAnalysis,
                    DoDynamicAnalysisModal = lc.Model.ProjectSettings.DoDynamicAnalysisModalSuperposition,
                    Applications = (lc.RunWajac, lc.RunMerger, lc.RunSestra, lc.RunFramework),
                });
            }

            return (0, 0, 0);
        }

        /// <summary>
        ///     Writes data to 'ApplicationsUsed.xml' about model data and result output - if we failed before that, this data is
        ///     already recorded in the DB and in the .\Runfiles directory.
        /// </summary>
        protected void WriteModelDataToDisk(SesamWindExecutableContext lc, int numberOfNodes, int numberOfElements,
            int numberOfElementsBetweenSeaLevelAndMudline = 0,
            string numberOfWaveComponents = null, string numberOfScreenedElements = null,
            string numberOfHotspots = null)
        {
            try
            {
                SesamWindFatigueResultsModel.Operations.UpdateModelData(
                    Path.Combine(lc.WorkingDirectory,
                        "ApplicationsUsed.xml"), numberOfNodes,
                    numberOfElements, numberOfElementsBetweenSeaLevelAndMudline, numberOfWaveComponents,
                    numberOfScreenedElements, numberOfHotspots);
            }
            catch (Exception e)
            {
                Log.Error("WriteModelDataToDisk ", e);
            }
        }
        
        protected void UpdateApplicationsUsedWithSesamCoreInformation(SesamWindLoadcase lc)
        {
            try
            {
                // Hotspot and screened-element counts are read from project files and then stored
                // in the XML. A parse failure is logged and nothing is stored.
                var hotspots = Parse.GetNumberOfHotspots(lc.ProjectDirectory,lc.Model.ProjectSettings);
                var screened = Parse.GetNumberOfScreenedElements(lc.ProjectDirectory,lc.Model.ProjectSettings);

                SesamWindFatigueResultsModel.Operations.UpdateModelDataWithSesamCoreInformation(
                    Path.Combine(lc.WorkingDirectory,
                        "ApplicationsUsed.xml"),
                    hotspots,
                    screened);
            }
            catch (Exception e)
            {
                Log.Error("UpdateApplicationsUsedWithSesamCoreInformation ", e);
            }
        }

        protected void WriteTimingToDisk(SesamWindExecutableContext lc, double simulationLength, double waveTimeStep,
            double structuralAnalysisTimeStep, double finalTimeStep)
        {
            try
            {
                SesamWindFatigueResultsModel.Operations.UpdateTiming(Path.Combine(lc.WorkingDirectory,
                        "ApplicationsUsed.xml"), simulationLength,
                    waveTimeStep, structuralAnalysisTimeStep, finalTimeStep);
            }
            catch (Exception e)
            {
                Log.Error("WriteTimingToDisk ", e);
            }
        }
        
        /// <summary>
        ///     Writes data to 'ApplicationsUsed.xml' about selected analysis step.
        /// </summary>
        protected void WriteSelectedAnalysisStepForTheRunToDisk(SesamWindLoadcase lc)
        {
            try
            {
                // If the XML does not exist yet, a version entry is written first so that the file
                // exists before the analysis steps are added to it.
                var dir = Path.Combine(lc.WorkingDirectory,
                    "ApplicationsUsed.xml");

                if (!File.Exists(dir))
                {
                    WriteApplicationVersionUsedToDisk(lc, lc.WorkingDirectory);
                }

                // The Run flags come straight from the load case, while the precompute,
                // reconstruction and Morison flags come from the model and default to false when
                // any link in the chain is null.
                var model = new SesamWindFatigueResults.SesamWindFatigueResultsAnalysisInformationSelectedAnalysisStepsForTheRun()
                {
                    RunFloatingWasimSetup = lc.RunFloatingWasimSetup,
                    RunFloatingWasimSnapshots = lc.RunFloatingWasimSnapshots,
                    RunFloatingWasimSolve = lc.RunFloatingWasimSolve,
                    RunFloatingWasimStru = lc.RunFloatingWasimStru,
                    RunFloatingPrecompute = lc.Model?.General?.ShallRunPrecomputeUnitResponse ?? false,
                    RunFloatingResponseReconstruction = lc.Model?.General?.ShallRunResponseReconstruction ?? false,
                    RunFloatingResponseReconstructionWithMorison =
                        lc.Model?.ProjectSettings?.ResponseReconstruction?.IncludeMorisonLoads ?? false,
                    RunMerger = lc.RunMerger,
                    RunSestra = lc.RunSestra,
                    RunPostProcessing = lc.RunPostProcessing,
                    RunWajac = lc.RunWajac
                };

                SesamWindFatigueResultsModel.Operations.UpdateSelectedAnalysisStepsForTheRun(dir, model);
            }
            catch (Exception e)
            {
                Log.Error("WriteSelectedAnalysisStepForTheRunToDisk ", e);
            }
        }

        protected void RemoveApplicationReference(SesamWindExecutableContext lc, string applicationName)
        {
            try
            {
                SesamWindFatigueResultsModel.Operations.RemoveApplicationReference(
                    Path.Combine(lc.WorkingDirectory,
                        "ApplicationsUsed.xml"), applicationName);
            }
            catch (Exception e)
            {
                Log.Error("RemoveApplicationReference ", e);
            }
        }

        /// <summary>
        /// In a cloud context the shared application finder resolves the path without Platform or
        /// the config path. Otherwise the local version service is used with retries.
        /// </summary>
        private string FindExecutable(SesamWindExecutableContext context)
        {
            if (Log.IsDebugEnabled) Log.Debug($"{nameof(FindExecutable)} - App. name: {Application}, req. ver.: {RequiredVersion}, def. exe: {DefaultExecutableName}, is cloud context: {SesamWindExecutableContext.IsCloudContext}");

            if (SesamWindExecutableContext.IsCloudContext)
            {
                return SesamWindExecutableContext.CurrentApplicationFinder.FindApplicationExecutable(Application,
                    RequiredVersion, DefaultExecutableName);
            }
            
            return FindExecutable(Application, RequiredVersion, Platform, DefaultExecutableName,
                context.AppVersionServiceLocatorConfigPath);
        }
        
        private static string FindExecutable(string applicationId, string requiredVersion, string platform, string defaultExeName, string appVersionServiceLocatorConfigPath)
        {
            if (Log.IsDebugEnabled) Log.Debug($"{MethodBase.GetCurrentMethod()?.Name} - App. id: {applicationId}, req. ver.: {requiredVersion}, def. exe: {defaultExeName}, conf. path: {appVersionServiceLocatorConfigPath}");

            // The searcher comes from the explicit config file when it exists, otherwise from the
            // default locator.
            var appVerSearcher = GetAppVersionSearcher(appVersionServiceLocatorConfigPath);

            var exePath = GetExecutablePathFromAvm(applicationId, requiredVersion, platform, defaultExeName, appVerSearcher);
            
            if (Log.IsDebugEnabled) Log.Debug("Exec. path found: " + exePath);

            return exePath;
        }

        protected string FindExecutableVersion(string applicationId, string requiredVersion, string defaultExeName, string appVersionServiceLocatorConfigPath)
        {
            try
            {

                if (Log.IsDebugEnabled) Log.Debug($"{nameof(FindExecutableVersion)} - App. id: {applicationId}, req. ver.: {requiredVersion}, def. exe: {defaultExeName}, conf. path: {appVersionServiceLocatorConfigPath}, is cloud context: {SesamWindExecutableContext.IsCloudContext}");

                if (SesamWindExecutableContext.IsCloudContext)
                {
                    return SesamWindExecutableContext.CurrentApplicationFinder.FindApplicationVersion(applicationId);
                }

                var appVerSearcher = GetAppVersionSearcher(appVersionServiceLocatorConfigPath);

                // A null searcher or an unknown application gives null rather than an exception.
                var exePath = appVerSearcher?.GetDefaultApplication(applicationId)?.VersionNumber;

                if (Log.IsDebugEnabled) Log.Debug("Ver. found: " + exePath);

                return exePath;
            }
            catch (Exception)
            {
                return "0.0.0.0";

            }
        }

        private static AppVersionSearcher GetAppVersionSearcher(string appVersionServiceLocatorConfigPath)
        {
            AppVersionService avs;
            // An empty path or a file that does not exist falls back to the default service
            // instead of failing.
            if (!string.IsNullOrEmpty(appVersionServiceLocatorConfigPath) &&
                File.Exists(appVersionServiceLocatorConfigPath))
            {
                if (Log.IsDebugEnabled) Log.Debug("Using explicit app. ver. svc, from config: " + appVersionServiceLocatorConfigPath);

                avs = new AppVersionService(new XmlDataContext(appVersionServiceLocatorConfigPath));
            }
            else
            {
                if (Log.IsDebugEnabled) Log.Debug("Using default app. ver. svc.");

                avs = AppVersionServiceLocator.Default;
            }

            return avs.AppVersionSearcher;
        }
        
        /// <summary>
        /// Retries the lookup only on ApplicationException, with no pause between tries. With
        /// maxAttempts starting at 4, the counter goes 4, 3, 2, 1, 0, -1, so the sixth failure
        /// throws InvalidOperationException. Other exception types propagate at once.
        /// </summary>
        private static string GetExecutablePathFromAvm(string applicationName, string requiredVersion, string platform,
            string defaultExeName, AppVersionSearcher appVersionSearcher)
        {
            string exePath = null;
            
            int maxAttempts = 4;
            bool keepTry = true;
            while (keepTry)
            {
                try
                {
                    exePath = appVersionSearcher.GetExecutablePath(applicationName, requiredVersion, platform, defaultExeName);
                    keepTry = false;
                }
                catch (ApplicationException)
                {
                    if (maxAttempts < 0)
                    {
                        throw new InvalidOperationException($"Failed to get path to {applicationName} {requiredVersion}.");
                    }
                    maxAttempts--;
                }
            }

            return exePath;
        }

        /// <summary>
        /// Hook called about once a second while the process runs. Returning true kills the process
        /// tree and stops waiting, and the exit code is still checked afterwards. Exceptions from
        /// it are logged and polling continues.
        /// </summary>
        protected virtual bool MonitorApplication(IScope scope, TC context)
        {
            return false;
        }

        protected override void ExecuteTask(IScope scope, TC data)
        {
            if (Log.IsDebugEnabled) Log.Debug("ExecuteTask");
            if (scope == null)
            {
                Log.Error("ExecuteTask: Scope not specified.");
                throw new NullReferenceException("Scope not specified.");
            }

            if (data == null)
            {
                Log.Error("ExecuteTask: Context not specified.");
                throw new NullReferenceException("Context not specified.");
            }

            // Failure messages are recorded in the XML of the initial working directory when one
            // is set, otherwise in WorkingDirectory.
            var initialWorkingDirectory = data?.WorkingDirectory;
            if (!string.IsNullOrEmpty(data?.InitialWorkingDirectory))
            {
                initialWorkingDirectory = data?.InitialWorkingDirectory;
            }
            
            if (Application == null)
            {
                Log.Error($"ExecuteTask: Scope not specified.");
                LogAndThrowException("Scope not specified.", initialWorkingDirectory, DefaultExecutableName ?? Application);
            }
            
            var exePath = string.Empty;

            // Errors raised during the lookup, including the not-found exception thrown just
            // below, are caught here. The scope is marked faulted and the error is rethrown
            // through LogAndThrowException.
            if (!SkipApplicationFind)
            {
                try
                {
                    exePath = FindExecutable(data);
                    
                    if (!string.IsNullOrEmpty(exePath))
                    {
                        // When a default executable name is set and the found path does not
                        // already end with it or match it by file name, a trailing
                        // "<Application>.exe" is swapped for that name. Because the comparison
                        // works on an upper-cased copy, the rest of the returned path is
                        // upper-cased too.
                        if (!string.IsNullOrEmpty(DefaultExecutableName) && !exePath.EndsWith(DefaultExecutableName) &&
                            !string.Equals(Path.GetFileNameWithoutExtension(exePath), DefaultExecutableName,
                                StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (exePath.ToUpperInvariant().EndsWith((Application + ".exe").ToUpperInvariant()))
                            {
                                exePath = exePath.ToUpperInvariant()
                                    .Replace((Application + ".exe").ToUpperInvariant(),
                                        DefaultExecutableName);
                            }
                        }
                    }
                    else
                    {
                        var message = $"Executable for {Application} not found";

                        Log.Error("ExecuteTask: " + message);
                        LogAndThrowException(message, initialWorkingDirectory, GetDisplayApplicationName());
                    }
                }
                catch (Exception e)
                {
                    scope.State = TaskProgressEventType.TaskFaulted;
                    scope.Update();
                    LogAndThrowException(e, initialWorkingDirectory, GetDisplayApplicationName());
                }
            }
            else
            {
                exePath = DefaultExecutableName;
            }

            // Checked even when the lookup was skipped. A relative DefaultExecutableName then
            // resolves against the current directory, not WorkingDirectory.
            if (!File.Exists(exePath))
            {
                var message = $"Executable file not found: {exePath}. Check the AVM configuration.";
                Log.Error(message);
                throw new FileNotFoundException(message);
            }
            
            scope.Status = $"Starting process '{exePath}'.";
            scope.Update();

            // UseShellExecute must be false for stream redirection; the window is hidden and not
            // created, so the program runs without a console.
            var processStartInfo =
                new ProcessStartInfo(exePath, data.Arguments)
                {
                    WorkingDirectory = data.WorkingDirectory,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    RedirectStandardError = !ApplicationHasNoStandardErrorStream,
                    UseShellExecute = false,
                    CreateNoWindow = true
                };

            var debugString =
                $"Starting process; FileName: {processStartInfo.FileName}, arguments: {processStartInfo.Arguments}, working dir.: {processStartInfo.WorkingDirectory}";
            Log.Debug(debugString);

            var process = System.Diagnostics.Process.Start(processStartInfo);

            // Standard error is drained while the process runs, so a full pipe cannot block it.
            var errorReadTask = ApplicationHasNoStandardErrorStream ? null : process?.StandardError.ReadToEndAsync();

            // Resets the shared measurements, so Min and Max start from neutral values for this
            // run.
            MinDiskSpaceDuringProcessing = long.MaxValue;
            PeakVirtualMemoryUsed = 0;

            while (process != null && !process.HasExited)
            {
                try
                {
                    // An abort or suspend request surfaces as an exception. The whole process tree
                    // is then killed, the scope is marked aborted, and the exception is rethrown.
                    scope.CheckIfSuspendOrAbort();
                }
                catch (Exception)
                {
                    ProcessUtilities.KillRecursively(process);
                    scope.State = TaskProgressEventType.TaskAborted;
                    scope.Status = "Application task was aborted by the client";
                    scope.Update();
                    throw;
                }

                // Samples the process's private memory and the free space of the working directory
                // on each pass, which feeds the end-time record.
                UpdateDiskSizeLeftAndPeakMemoryUsed(processStartInfo.WorkingDirectory, process.PrivateMemorySize64);

                try
                {
                    if (MonitorApplication(scope, data))
                    {
                        ProcessUtilities.KillRecursively(process);
                        break;
                    }
                }
                catch (Exception e)
                {
                    Log.Error($"ExecuteTask: Got error while monitoring {Application} execution: ", e);
                }

                // The one-second sleep sets both the polling rate and how soon an abort takes
                // effect.
                Thread.Sleep(TimeSpan.FromSeconds(1));
            }

            // Check program exit code and return status accordantly
            if (process != null && process.ExitCode == ExpectedReturnCode)
            {
                scope.Progress = 1;
                scope.Status = "Program finished";
                scope.Update();
                return;
            }
            
            // Standard error is collected while the process runs. For a null process, or when the
            // stream is not redirected, the error text is empty.
            var error = ApplicationHasNoStandardErrorStream ? string.Empty : errorReadTask?.Result;
            // Builds one line from the application name, path, exit code and standard error text,
            // with line breaks removed so the message stays on a single line.
            var message2 = $"{Application} {exePath} terminated with exit code {process?.ExitCode}. {error}";
            message2 = message2.Replace(Environment.NewLine, string.Empty);

            // For SesamCore only, text found in its SCORE.MLG output file is appended to the
            // message.
            if (string.Equals(Application, "SesamCore", StringComparison.InvariantCultureIgnoreCase))
            {
                message2 = message2 + " " + CheckForErrorInSesamCoreOutputFile(scope.Context);
            }

            scope.Status = message2;
            scope.Update();

            Log.Error("ExecuteTask: " + message2);
            // Always ends by throwing ApplicationException after storing the message in the XML.
            LogAndThrowException(message2, initialWorkingDirectory, GetDisplayApplicationName());
        }

        private static string CheckForErrorInSesamCoreOutputFile(object context)
        {
            // Searches the load case's SCORE.MLG for lines marked "score Error:" and returns what
            // the helper finds.
            return ExecutionFileHelper.SCoreMlgContainsErrorText(ExecutionFileHelper.GetLc(context),
                "SCORE.MLG", "score Error:");
        }

        /// <summary>
        /// Keeps the running minimum of free space and the maximum of the sampled memory. Sampling
        /// errors are ignored so that polling never fails on them.
        /// </summary>
        private void UpdateDiskSizeLeftAndPeakMemoryUsed(string directory, long peakVirtualMemorySize64)
        {
            try
            {
                long freeDiskSpace = Utils.GetTotalFreeSpaceInGb(directory);
                MinDiskSpaceDuringProcessing = System.Math.Min(freeDiskSpace, MinDiskSpaceDuringProcessing);

                PeakVirtualMemoryUsed = System.Math.Max(peakVirtualMemorySize64, PeakVirtualMemoryUsed);
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Writes the message, the exception and one level of inner exception to the console;
        /// deeper inner exceptions are not printed.
        /// </summary>
        protected void LogException(string message, Exception e)
        {
            Console.WriteLine(message);
            Console.WriteLine(e.Message);
            Console.WriteLine(e.StackTrace);

            if (e.InnerException == null) return;

            Console.WriteLine(
                "Details:");
            Console.WriteLine(e.InnerException.Message);
            Console.WriteLine(e.InnerException.StackTrace);
        }

        protected static void LogAndThrowException(Exception e, string workingDirectory, string application, string callingMethod = "")
        {
            // Uses the text returned by Log.Debug for the exception as the message, then follows
            // the string overload.
            LogAndThrowException(Log.Debug(e), workingDirectory, application, callingMethod);
        }

        /// <summary>
        /// Always throws ApplicationException. The message goes into the XML under the application
        /// name only when both the working directory and the message are non-empty. An empty
        /// application name is stored as "Exception", and the exception type prefix is stripped
        /// before storing.
        /// </summary>
        protected static void LogAndThrowException(string message, string workingDirectory, string application, string callingMethod = "")
        {
            message = Log.Debug(message);

            Log.Error("Exception in " + callingMethod +": " + message);

            if (string.IsNullOrEmpty(workingDirectory)) throw new ApplicationException(message);
            if (string.IsNullOrEmpty(message)) throw new ApplicationException(message);
            if (string.IsNullOrEmpty(application)) application = "Exception";
            message = FileUtils.GetMessageWithoutExceptionType(message);

            SesamWindFatigueResultsModel.Operations.UpdateApplicationUsedMessage(
                Path.Combine(workingDirectory, "ApplicationsUsed.xml"), application, message);

            throw new ApplicationException(message);
        }

        /// <summary>
        /// Logs each file in the directory at info level; a missing directory is only logged as an
        /// error.
        /// </summary>
        protected static void LogDirFiles(string path)
        {
            try
            {
                string[] files = Directory.GetFiles(
                    path);

                Log.Info("List of files in directory: " + path);
                foreach (string t in files) Log.Info(" -  " + t);
            }
            catch (Exception e)
            {
                Log.Error("Log directory failed ", e);
            }
        }

        /// <summary>
        /// Progress hook for subclasses; this base returns 0, and nothing in this class calls it.
        /// </summary>
        protected virtual double ReadProgress(string workingDirectory, string arguments)
        {
            return 0;
        }

        protected void CheckUpdateInputData(SesamWindLoadcase loadCase)
        {
            // A negative or near-zero output increment is replaced by TimeIncrement, so later step
            // counts never divide by zero. The load case model is changed in place.
            if (loadCase.Model.ProjectSettings.OutputPostProcessingTimeIncrement < 0 ||
                Basics.IsZero(loadCase.Model.ProjectSettings.OutputPostProcessingTimeIncrement, Basics.DefaultTolerance))
            {
                loadCase.Model.ProjectSettings.OutputPostProcessingTimeIncrement =
                    loadCase.Model.ProjectSettings.TimeIncrement;
            }
        }

        protected bool AppVersionExists(string application, string requiredVersionNumber, SesamWindLoadcase lc)
        {
            try
            {
                Log.Debug("AppVersionExists");
                
                var currentVersionAsString = FindExecutableVersion(application, null, null, lc.AppVersionServiceLocatorConfigPath);
                var currentVersion = new Version(currentVersionAsString);
                var requiredVersion = new Version(requiredVersionNumber);

                currentVersion = Utils.NormalizeVersion(currentVersion);

                if (currentVersion <= new Version("1.0.0.0"))
                {
                    return true;
                }

                requiredVersion = Utils.NormalizeVersion(requiredVersion);

                Log.Debug($"Installed ver.: {currentVersion}, req. ver.: {requiredVersion}");

                return currentVersion >= requiredVersion;
            }
            catch (Exception e)
            {
                Log.Error("AppVersionExists ", e);
                return false;
            }
        }

        /// <summary>
        /// Returns the time step, simulation length, output increment and the number of output
        /// steps. Normally the step and the increment are both TimeStep: with TimeStep 0.1 and
        /// length 600, steps = round((600 - 0.1) / 0.1) = 5999.
        /// </summary>
        internal protected static (double timeStep, double lengthInSeconds, double outputPostProcessingTimeIncrement, int steps) GetTimingParameters(SesamWindLoadcase lc, bool ignoreOneMoreTimeStepBecauseHydroDDoesItToo = false)
        {
            var timeStep = lc.Model.ProjectSettings.TimeStep;
            var lengthInSeconds = lc.GetSimulationLength();
            var outputPostProcessingTimeIncrement = lc.Model.ProjectSettings.TimeStep;
            
            // For response reconstruction with Morison loads, the combination's time step and
            // simulation length are used, and the length is cut by one step, or by two when the
            // flag is set. With step 0.05, length 600 and the flag set: 599.95 - 0.05 = 599.9, so
            // steps = round((599.9 - 0.05) / 0.05) = 11997.
            if (lc.Model.ProjectSettings?.AnalysisMethod?.ResponseReconstruction == true && 
                lc.Model.ProjectSettings?.ResponseReconstruction?.IncludeMorisonLoads == true)
            {
                var fullTimeStep = lc.Combination.TimeStep;
                var fullSimLength = lc.Combination.SeastatsSimulationLength - (ignoreOneMoreTimeStepBecauseHydroDDoesItToo ? fullTimeStep : 0);

                timeStep = fullTimeStep;
                outputPostProcessingTimeIncrement = fullTimeStep;
                lengthInSeconds = fullSimLength - fullTimeStep;
                
            }

            // Rounding away from zero absorbs floating-point error in the division; the cast
            // truncates whatever remains.
            int steps = (int)System.Math.Round((lengthInSeconds - timeStep) / outputPostProcessingTimeIncrement, MidpointRounding.AwayFromZero);

            return (timeStep, lengthInSeconds, outputPostProcessingTimeIncrement, steps);

        }

        #endregion
    }
}
