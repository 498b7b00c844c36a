/*
 * Reads and updates an XML fatigue results file holding beam hotspot damage, model data, metadata,
 * timing and a list of the applications that took part in a run. Each update method loads the
 * file, replaces or edits one section and writes the whole document back through Serialize. Some
 * update methods start from an empty result when the file is absent, and others do nothing.
 * Readers load through GetDeserialized, which turns any failure into an empty result, while
 * updates load through DeserializeForUpdate, which lets I/O failures escape. Application entries
 * are matched by name ignoring case, and ExtractTimeFromString parses their date and time strings
 * back into per-application durations.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Logger;
using MELVENIX.Sesam.Wind.Helpers.Core;

using SesamWindFatigueResults;
using SesamWindModel;

namespace SesamWindFatigueResultsModel
{
    /// <summary>
    /// Holds no state apart from the logger; each public method opens the file on its own and, for
    /// updates, rewrites it, so calls never share an in-memory result.
    /// </summary>
    public static class Operations
    {
        /// <summary>
        /// Selects beams by internal number. If several beams carry the same number, all of them
        /// are searched and the returned name is that of the beam holding the highest hotspot
        /// damage.
        /// </summary>
        public static Tuple<double, string> GetHighestDamageForBeam(SesamWindFatigueResults.SesamWindFatigueResults damageXml, int internalBeamNumber)
        {
            return HighestDamageForBeam(damageXml.Beam.Where(x => x.InternalNumber == internalBeamNumber));
        }

        /// <summary>
        /// Loads through GetDeserialized, so a file that cannot be read or parsed is searched as
        /// the empty result that method returns.
        /// </summary>
        public static Tuple<double, string> GetHighestDamageForBeam(string resultFile, int beamNumber)
        {
            var damageXml = GetDeserialized(resultFile);
            return GetHighestDamageForBeam(damageXml, beamNumber);
        }

        /// <summary>
        /// Matches ElementName with ordinary string equality, so this lookup is case-sensitive,
        /// unlike the application lookups further down.
        /// </summary>
        public static Tuple<double, string> GetHighestDamageForBeam(SesamWindFatigueResults.SesamWindFatigueResults damageXml, string beamName)
        {
            return HighestDamageForBeam(damageXml.Beam.Where(x => x.ElementName == beamName));
        }

        /// <summary>
        /// Uses the same loading path as the number overload, so read failures are absorbed by
        /// GetDeserialized rather than handled here.
        /// </summary>
        public static Tuple<double, string> GetHighestDamageForBeam(string resultFile, string beamName)
        {
            var damageXml = GetDeserialized(resultFile);
            return GetHighestDamageForBeam(damageXml, beamName);
        }

        /// <summary>
        /// Walks beam, joint, position and hotspot, keeping the largest DamageSum and its beam's
        /// element name. The skip test is strictly less-than, so a later equal value replaces the
        /// earlier one and the last hotspot with the top value names the beam. For example, sums of
        /// 0.3 on beam A and then 0.3 on beam B return (0.3, "B"). No hotspots, or only negative
        /// sums, give (0, empty string).
        /// </summary>
        private static Tuple<double, string> HighestDamageForBeam(IEnumerable<SesamWindFatigueResultsBeam> sesamWindFatigueResultsBeams)
        {
            double maxDamage = 0;
            string name = string.Empty;

            foreach (var beam in sesamWindFatigueResultsBeams)
            {
                foreach (var joint in beam.Joint)
                {
                    foreach (var position in joint.Position)
                    {
                        foreach (var hotspot in position.Hotspot)
                        {
                            // A hotspot with a DamageSum of exactly zero still passes this test,
                            // so a beam whose hotspots are all zero is still named in the result.
                            if (hotspot.DamageSum < maxDamage) continue;
                            maxDamage = hotspot.DamageSum;
                            name = beam.ElementName;
                        }
                    }
                }
            }

            return new Tuple<double, string>(maxDamage, name);
        }

        /// <summary>
        /// Stores start information for one application and replaces any entry with the same name,
        /// ignoring case. The new entry is appended, so it moves to the end of the array.
        /// </summary>
        public static void UpdateApplicationUsed(string file, string application, string version, string startDate, string startTime, string numberOfProcessors, string availableDiskSpaceInGb, string availableMemoryInGb, string machineName, string os, bool cloudRun = true)
        {
            // Every update reads the whole file, changes one part and writes it all back. An
            // unreadable or locked file makes the update throw, so its old content is not written
            // over; a file that reads but does not parse is replaced by a fresh result.
            var fatigueResults = File.Exists(file) ? DeserializeForUpdate(file) : new SesamWindFatigueResults.SesamWindFatigueResults();
            List<SesamWindFatigueResultsApplication> applications;
            // With no list yet, the new entry becomes the only one and there is no earlier start
            // date to carry over.
            if (fatigueResults.ApplicationsUsed == null)
            {
                applications = new List<SesamWindFatigueResultsApplication>();
            }
            else
            {
                applications = fatigueResults.ApplicationsUsed.ToList();

                // Find returns only the first case-insensitive match, so any further entries with
                // the same name stay in the list.
                var oldApplication = applications.Find(x => string.Equals(x.Name, application, StringComparison.InvariantCultureIgnoreCase));
                if (oldApplication != null)
                {
                    // For these two names, a repeated call keeps the first recorded start date and
                    // time. The duration later computed from start to end then covers the whole
                    // run rather than the latest call, while every other application takes the
                    // start passed in.
                    if (string.Equals(oldApplication.Name, "SesamWindManager", StringComparison.InvariantCultureIgnoreCase) || 
                        string.Equals(oldApplication.Name, "OBBEBEX.Sesam.Wind.WorkerHost", StringComparison.InvariantCultureIgnoreCase))
                    {
                        startDate = oldApplication.StartDate;                        
                        startTime = oldApplication.StartTime;
                    }

                    applications.Remove(oldApplication);
                }
            }

            // Add new one
            applications.Add(new SesamWindFatigueResultsApplication { Name = application, Version = version, StartDate = startDate, StartTime = startTime, CloudRun = cloudRun, NumberOfProcessors = numberOfProcessors, AvailableDiskSpaceInGB = availableDiskSpaceInGb, AvailableMemoryInGB = availableMemoryInGb, MachineName = machineName, Os = os });
            fatigueResults.ApplicationsUsed = applications.ToArray();

            // Write updated results
            Serialize(fatigueResults, file);
        }
                
        /// <summary>
        /// Replaces the whole ModelData section with the values given, so earlier model counts are
        /// dropped rather than merged.
        /// </summary>
        public static void UpdateModelData(string file, int numberOfNodes, int numberOfElements, int numberOfElementsBetweenSeaLevelAndMudline, string numberOfWaveComponents ,string numberOfScreenedElements, string numberOfHotspots)
        {
            var fatigueResults = File.Exists(file) ? DeserializeForUpdate(file) : new SesamWindFatigueResults.SesamWindFatigueResults();
            fatigueResults.AnalysisInformation ??= new SesamWindFatigueResultsAnalysisInformation();
            
            fatigueResults.AnalysisInformation.ModelData = new SesamWindFatigueResultsAnalysisInformationModelData { NumberOfNodes = numberOfNodes, NumberOfElements = numberOfElements, ElementsBetweenSeaLevelAndMudLine = numberOfElementsBetweenSeaLevelAndMudline, NumberOfWaveComponents = numberOfWaveComponents,NumberOfScreenedElements = numberOfScreenedElements, NumberOfHotspots = numberOfHotspots};
            if (!string.IsNullOrEmpty(numberOfWaveComponents))
            {
                fatigueResults.AnalysisInformation.ModelData.NumberOfWaveComponents = numberOfWaveComponents;
            }
            Serialize(fatigueResults, file);            
        }

        /// <summary>
        /// Keeps the node, element, sea-level-to-mudline and wave-component values from any
        /// existing ModelData, falling back to 0 and "NA". Only the hotspot and screened-element
        /// counts are overwritten, and both are stored as strings.
        /// </summary>
        public static void UpdateModelDataWithSesamCoreInformation(string file, int numberOfHotspots, int numberOfScreenedElements)
        {
            var fatigueResults = File.Exists(file) ? DeserializeForUpdate(file) : new SesamWindFatigueResults.SesamWindFatigueResults();
            fatigueResults.AnalysisInformation ??= new SesamWindFatigueResultsAnalysisInformation();
            // Guarantees an object to copy from, so when no ModelData existed the copied counts
            // come from a default instance.
            fatigueResults.AnalysisInformation.ModelData ??= new SesamWindFatigueResultsAnalysisInformationModelData();
            fatigueResults.AnalysisInformation.ModelData = new SesamWindFatigueResultsAnalysisInformationModelData
            {
                NumberOfNodes = fatigueResults.AnalysisInformation?.ModelData?.NumberOfNodes ?? 0, 
                NumberOfElements = fatigueResults.AnalysisInformation?.ModelData?.NumberOfElements ?? 0, 
                ElementsBetweenSeaLevelAndMudLine = fatigueResults.AnalysisInformation?.ModelData?.ElementsBetweenSeaLevelAndMudLine ?? 0, 
                NumberOfWaveComponents = fatigueResults.AnalysisInformation?.ModelData?.NumberOfWaveComponents ?? "NA",
                NumberOfHotspots = numberOfHotspots.ToString(), 
                NumberOfScreenedElements = numberOfScreenedElements.ToString()
            };
            Serialize(fatigueResults, file);            
        }

        /// <summary>
        /// Rebuilds the whole MetaData section on each call, so values set by an earlier call, such
        /// as predicted runtimes, are lost unless they are passed again.
        /// </summary>
        public static void UpdateMetaData(SesamWindExtensionSetUp model, string file, bool waveWindAnalysis, bool superElementCreation, SuperelementFormatType formatType, bool dynamicDirectTimeIntegrationAnalysis, bool dynamicModalSuperpositionAnalysis, bool quasiStaticAnalysis, long diskSpace, double availableMemory, int processors, int processes, string machineName, string diskName, string daysLeft, string predictedRuntime, string lower, string upper)
        {
            var fatigueResults = File.Exists(file) ? DeserializeForUpdate(file) : new SesamWindFatigueResults.SesamWindFatigueResults();
            fatigueResults.AnalysisInformation ??= new SesamWindFatigueResultsAnalysisInformation();
            // SuperElementCreation and SpatialConvergence are never both true: when
            // superElementCreation is false both are false, and otherwise the format type selects
            // exactly one. CheckSum joins days left, processes, processors, disk space (one
            // decimal) and memory (three decimals) with hyphens, then appends the first and last
            // machine-name characters and the disk name, all in invariant culture. For example,
            // "30", 4, 8, 120, 15.5, "NODE" and "C" give "30-4-8-120.0-15.500-NEC", and
            // GetLicenseDaysLeft reads back the part before the first hyphen.
            fatigueResults.AnalysisInformation.MetaData = new SesamWindFatigueResultsAnalysisInformationMetaData
            {
                ProjectSettings = new SesamWindFatigueResultsAnalysisInformationMetaDataProjectSettings
                {
                    StructureType = model.ProjectSettings.StructureType.ToString(),
                    WorkflowType = model.ProjectSettings.WorkflowType.ToString(),
                    WorkspaceType = model.ProjectSettings.WorkspaceType.ToString(),
                    CoupledAnalysisType = model.ProjectSettings.CoupledAnalysisType.ToString()
                },
                WaveWindAnalysis = waveWindAnalysis,
                SuperElementCreation = superElementCreation && formatType != SuperelementFormatType.SpatialConvergence,
                SpatialConvergence = superElementCreation && formatType == SuperelementFormatType.SpatialConvergence,
                DynamicDirectTimeIntegrationAnalysis = dynamicDirectTimeIntegrationAnalysis,
                DynamicModalSuperpositionAnalysis = dynamicModalSuperpositionAnalysis,
                QuasiStaticAnalysis = quasiStaticAnalysis, 
                CheckSum = FormattableString.Invariant($"{daysLeft}-{processes}-{processors}-{diskSpace:F1}-{availableMemory:F3}-{machineName.FirstOrDefault()}{machineName.LastOrDefault()}{diskName}")
            };

            // The runtime and both bounds are written only when the prediction parses as a whole
            // number, and the bounds themselves are not checked. Otherwise they stay unset on the
            // new MetaData.
            if (long.TryParse(predictedRuntime, out _))
            {
                fatigueResults.AnalysisInformation.MetaData.PredictedRuntime = predictedRuntime;
                fatigueResults.AnalysisInformation.MetaData.LowerPredictedRuntime = lower;
                fatigueResults.AnalysisInformation.MetaData.UpperPredictedRuntime = upper;
            }

            Serialize(fatigueResults, file);
        }

        /// <summary>
        /// Replaces the Timing section as a whole with the four values, storing them as given
        /// without checking them against each other.
        /// </summary>
        public static void UpdateTiming(string file, double simulationLength, double waveTimeStep, double structuralAnalysisTimeStep, double finalTimeStep)
        {
            var fatigueResults = File.Exists(file) ? DeserializeForUpdate(file) : new SesamWindFatigueResults.SesamWindFatigueResults();
            fatigueResults.AnalysisInformation ??= new SesamWindFatigueResultsAnalysisInformation();
            fatigueResults.AnalysisInformation.Timing = new SesamWindFatigueResultsAnalysisInformationTiming { SimulationLength = simulationLength, WaveTimeStep = waveTimeStep, StructuralAnalysisTimeStep = structuralAnalysisTimeStep, FinalTimeStep = finalTimeStep };

            Serialize(fatigueResults, file);
        }

        /// <summary>
        /// Unlike UpdateApplicationUsed, this does nothing when the file or the application list is
        /// missing, so an end record is only written into an existing list.
        /// </summary>
        public static void UpdateApplicationUsedWhenProcessEnded(string file, string application, string endDate, string endTime, long peakVirtualMemoryUsedinBytes, long minDiskSpaceInGb)
        {
            if (!File.Exists(file)) return;
            var fatigueResults = DeserializeForUpdate(file);
            if (fatigueResults.ApplicationsUsed == null) return;

            var applications = fatigueResults.ApplicationsUsed.ToList();
            // A missing entry is not an error: an entry is still appended, with null version and
            // start values and "0" for the machine details. Bytes become kilobytes by integer
            // division, so 2,097,152 bytes give "2048", while anything under 1024 bytes, like a
            // zero disk figure, becomes "NA". Fields not copied into the rebuilt entry, such as
            // Message, are dropped.
            var oldApplication = applications.FirstOrDefault(x => string.Equals(x.Name, application, StringComparison.InvariantCultureIgnoreCase));

            // Add new one
            var newApplication = new SesamWindFatigueResultsApplication { Name = application, Version = oldApplication?.Version, StartDate = oldApplication?.StartDate, StartTime = oldApplication?.StartTime, EndDate = endDate, EndTime = endTime, NumberOfProcessors = oldApplication?.NumberOfProcessors ?? "0", AvailableDiskSpaceInGB = oldApplication?.AvailableDiskSpaceInGB ?? "0", AvailableMemoryInGB = oldApplication?.AvailableMemoryInGB ?? "0", MachineName = oldApplication?.MachineName ?? "0", Os = oldApplication?.Os ?? "0", MaxMemoryInKB = NotAvailableWhenZero(peakVirtualMemoryUsedinBytes / 1024), MinDiskSpaceInGB = NotAvailableWhenZero(minDiskSpaceInGb), CloudRun = oldApplication?.CloudRun ?? false };

            // Remove old one
            applications.Remove(applications.Find(x => string.Equals(x.Name, application, StringComparison.InvariantCultureIgnoreCase)));

            // Add new one
            applications.Add(newApplication);
            // The rebuilt entry is appended after the first match is removed, so it ends up last
            // in the array.
            fatigueResults.ApplicationsUsed = applications.ToArray();

            // Write updated results
            Serialize(fatigueResults, file);
        }

        /// <summary>
        /// Writes positive values in invariant culture, so 2048 gives "2048"; zero and negative
        /// values both become "NA".
        /// </summary>
        public static string NotAvailableWhenZero(long value)
        {
            return value > 0 ? value.ToString(System.Globalization.CultureInfo.InvariantCulture) : "NA";
        }

        /// <summary>
        /// Stores the caller's object as the section and replaces any earlier one; a null argument
        /// leaves the section null before the write.
        /// </summary>
        public static void UpdateSelectedAnalysisStepsForTheRun(string file, SesamWindFatigueResultsAnalysisInformationSelectedAnalysisStepsForTheRun analysisSteps)
        {
            var fatigueResults = File.Exists(file) ? DeserializeForUpdate(file) : new SesamWindFatigueResults.SesamWindFatigueResults();
            fatigueResults.AnalysisInformation ??= new SesamWindFatigueResultsAnalysisInformation();

            fatigueResults.AnalysisInformation.SelectedAnalysisStepsForTheRun = analysisSteps;
            Serialize(fatigueResults, file);
        }

        /// <summary>
        /// Records a message for an application and stamps its end with the current UTC time, in
        /// the year-month-day and hour:minute:second form that ExtractTimeFromString parses back.
        /// Zero padding turns 9 minutes 5 seconds past 14 into "14:09:05". Like the process-ended
        /// update, it only touches an existing list and drops fields it does not copy.
        /// </summary>
        public static void UpdateApplicationUsedMessage(string file, string application, string message)
        {
            if (!File.Exists(file)) return;
            var fatigueResults = DeserializeForUpdate(file);
            if (fatigueResults.ApplicationsUsed == null) return;

            var applications = fatigueResults.ApplicationsUsed.ToList();
            // Missing details default to "NA" here, while the process-ended update uses "0" for
            // the same fields.
            var oldApplication = applications.FirstOrDefault(x => string.Equals(x.Name, application, StringComparison.InvariantCultureIgnoreCase));

            // Add new one
            var newApplication = new SesamWindFatigueResultsApplication { Name = application, Version = oldApplication?.Version, StartDate = oldApplication?.StartDate, StartTime = oldApplication?.StartTime, EndDate = $"{DateTime.UtcNow.Date.Year}-{DateTime.UtcNow.Date.Month:00}-{DateTime.UtcNow.Date.Day:00}", EndTime = $"{DateTime.UtcNow.TimeOfDay.Hours:00}:{DateTime.UtcNow.TimeOfDay.Minutes:00}:{DateTime.UtcNow.TimeOfDay.Seconds:00}", NumberOfProcessors = oldApplication?.NumberOfProcessors ?? "NA", AvailableDiskSpaceInGB = oldApplication?.AvailableDiskSpaceInGB ?? "NA", AvailableMemoryInGB = oldApplication?.AvailableMemoryInGB ?? "NA", MachineName = oldApplication?.MachineName ?? "NA", Os = oldApplication?.Os ?? "NA", Message = message };

            // Remove old one
            applications.Remove(applications.Find(x => string.Equals(x.Name, application, StringComparison.InvariantCultureIgnoreCase)));

            // Add new one
            applications.Add(newApplication);
            fatigueResults.ApplicationsUsed = applications.ToArray();

            // Write updated results
            Serialize(fatigueResults, file);
        }

        /// <summary>
        /// Removes every entry with the given name, ignoring case, not only the first. The file is
        /// rewritten even when nothing matched.
        /// </summary>
        public static void RemoveApplicationReference(string applicationUsedXmlFilePath, string applicationName)
        {
            if (!File.Exists(applicationUsedXmlFilePath)) return;
            var fatigueResults = DeserializeForUpdate(applicationUsedXmlFilePath);
            if (fatigueResults.ApplicationsUsed == null) return;

            fatigueResults.ApplicationsUsed = fatigueResults.ApplicationsUsed.Where(x => !string.Equals(x.Name, applicationName, StringComparison.InvariantCultureIgnoreCase)).ToArray();

            // Write updated results
            Serialize(fatigueResults, applicationUsedXmlFilePath);
        }

        /// <summary>
        /// Reads ApplicationsUsed.xml from the folder and passes the parsed result out through
        /// results, which is null when the file does not exist. Only applications with full start
        /// and end values are listed. For example, A taking 12 s and B taking 5 s with message "x"
        /// give "A 12 sec. B 5 sec. Error: x " when errors are included, trailing space and all.
        /// </summary>
        public static string GetProcessingTimeSummary(string folder, out SesamWindFatigueResults.SesamWindFatigueResults results, bool includeErrorMessage)
        {
            var applicationProcessTimes = GetProcessingTimesAndMessageForEachApplication(Path.Combine(folder, "ApplicationsUsed.xml"), out results);

            var message = string.Empty;

            foreach (var (name, time, errorMessage, _) in applicationProcessTimes)
            {
                if (includeErrorMessage)
                {
                    message += string.IsNullOrEmpty(errorMessage) ? $"{name} {time} sec. " : $"{name} {time} sec. Error: {errorMessage} ";
                }
                else
                {
                    // Omit error message
                    message += $"{name} {time} sec. ";
                }
            }
            return message;
        }

        /// <summary>
        /// Works on an in-memory array and, like the file overload, lists only applications with
        /// complete start and end values; it never includes their messages.
        /// </summary>
        public static string GetProcessingTimeSummary(SesamWindFatigueResultsApplication[] applicationsUsed)
        {
            var applicationProcessTimes = GetProcessingTimesAndMessageForEachApplication(applicationsUsed, false);

            var message = string.Empty;

            foreach (var (name, time, _, _) in applicationProcessTimes)
            {
                // Omit error message
                message += $"{name} {time} sec. ";
            }
            return message;
        }

        /// <summary>
        /// Passes true so that applications without end values are listed too; their computed time
        /// is ignored here. A missing file gives an empty list, and a file that fails to load is
        /// read as the empty result from GetDeserialized.
        /// </summary>
        public static List<(string name, string version)> GetApplicationsAndVersions(string file)
        {
            var applicationVersions = new List<(string name, string version)> { };
            if (!File.Exists(file)) return applicationVersions;

            var fatigueResults = GetDeserialized(file);
            var applicationProcessTimes = GetProcessingTimesAndMessageForEachApplication(fatigueResults.ApplicationsUsed, true);

            foreach (var (name, _, _, version) in applicationProcessTimes)
            {
                applicationVersions.Add((name, version));
            }
            return applicationVersions;
        }

        /// <summary>
        /// results is set to null first, so callers get null rather than an earlier value when the
        /// file is missing. A file that exists but fails to load gives the empty result from
        /// GetDeserialized.
        /// </summary>
        public static List<(string name, int time, string errorMessage, string version)> GetProcessingTimesAndMessageForEachApplication(
            string file, out SesamWindFatigueResults.SesamWindFatigueResults results, bool getAllApplications = false)
        {
            var processes = new List<(string name, int time, string errorMessage, string version)> { };

            results = null;
            if (!File.Exists(file)) return processes;
            results = GetDeserialized(file);

            processes = GetProcessingTimesAndMessageForEachApplication(results.ApplicationsUsed, getAllApplications);

            return processes;
        }

        /// <summary>
        /// Turns each entry into its name, whole seconds, message and version, with a null message
        /// or version becoming an empty string. Durations round half away from zero, so 12.5 s
        /// gives 13. An entry whose dates fail to parse is skipped by the catch, so one bad entry
        /// does not stop the rest.
        /// </summary>
        private static List<(string name, int time, string errorMessage, string version)> GetProcessingTimesAndMessageForEachApplication(
            SesamWindFatigueResultsApplication[] applicationsUsed, bool getAllApplications = false)
        {
            var processes = new List<(string name, int time, string errorMessage, string version)> { };
            if (applicationsUsed == null || applicationsUsed.Length <= 0) return processes;

            foreach (var application in applicationsUsed)
            {
                try
                {
                    // Both values come from the clock, so an entry admitted by getAllApplications
                    // without complete timestamps gets a duration that rounds to zero unless the
                    // two reads are half a second apart.
                    var start = DateTime.UtcNow;
                    var end = DateTime.UtcNow;
                    if (application.StartDate != null && application.StartTime != null && application.EndDate != null && application.EndTime != null)
                    {
                        start = ExtractTimeFromString(application.StartDate, application.StartTime);
                        end = ExtractTimeFromString(application.EndDate, application.EndTime);
                    }
                    else if (!getAllApplications)
                    {
                        continue;
                    }

                    processes.Add(new(application.Name, (int)Math.Round((end - start).TotalSeconds, MidpointRounding.AwayFromZero),
                        application.Message ?? "", application.Version ?? ""));
                }
                catch
                {
                    // Just skip the process line
                }
            }

            return processes;
        }

        /// <summary>
        /// Expects year-month-day and hour:minute:second text and uses the first, second and last
        /// part of each, so extra middle parts are ignored. Non-numeric text throws a
        /// FormatException, out-of-range values throw from the DateTime constructor, and a single
        /// part fails on the index. The result has unspecified kind, and callers use only the
        /// difference between two such values.
        /// </summary>
        public static DateTime ExtractTimeFromString(string date, string time) =>
          new(Convert.ToInt32(date.Split('-').First()), Convert.ToInt32(date.Split('-')[1]), Convert.ToInt32(date.Split('-').Last()),
              Convert.ToInt32(time.Split(':').First()), Convert.ToInt32(time.Split(':')[1]), Convert.ToInt32(time.Split(':').Last()));

        /// <summary>
        /// Reads the day count that UpdateMetaData stores at the front of CheckSum. A missing file,
        /// a missing application list, an empty checksum and an empty first part each return their
        /// own negative value. Text that is not an integer gives 0, and so does any exception, such
        /// as a result with no AnalysisInformation or MetaData.
        /// </summary>
        public static int GetLicenseDaysLeft(string file)
        {
            try
            {
                if (!File.Exists(file))
                {
                    return -888;
                }
                var fatigueResults = GetDeserialized(file);
                if (fatigueResults.ApplicationsUsed == null)
                {
                    return -777;
                }

                var checkSum = fatigueResults.AnalysisInformation.MetaData.CheckSum;
                if(string.IsNullOrEmpty(checkSum))
                {
                    return -666;
                }

                // Splitting on '-' puts the day count first, so "30-4-8-120.0-15.500-NEC" gives
                // "30".
                var firstHalfOfCheckSum = checkSum.Split('-').FirstOrDefault();
                if(string.IsNullOrEmpty(firstHalfOfCheckSum))
                {
                    return -555;
                }
                // TryParse leaves daysLeft at 0 on failure, and that 0 is returned.
                _ = int.TryParse(firstHalfOfCheckSum, out int daysLeft);
                return daysLeft;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Used only for reading: any failure, from a missing file to malformed XML, returns a new
        /// empty result, so callers cannot tell a bad file from an empty one.
        /// </summary>
        public static SesamWindFatigueResults.SesamWindFatigueResults GetDeserialized(string resultFile)
        {
            try
            {
                return XmlSerialization<SesamWindFatigueResults.SesamWindFatigueResults>.Deserialize(resultFile);
            }
            catch (Exception)
            {
                // Ignore problems with the serialization of the file
                return new SesamWindFatigueResults.SesamWindFatigueResults();
            }
        }

        private static SesamWindFatigueResults.SesamWindFatigueResults DeserializeForUpdate(string resultFile)
        {
            try
            {
                return XmlSerialization<SesamWindFatigueResults.SesamWindFatigueResults>.Deserialize(resultFile);
            }
            catch (Exception exception) when (exception is not IOException and not UnauthorizedAccessException)
            {
                // Only parse errors give an empty result; read errors are passed on, so an update
                // never writes over a file it could not read.
                return new SesamWindFatigueResults.SesamWindFatigueResults();
            }
        }

        /// <summary>
        /// Logs the first line of the failure message and rethrows, so the calling update method
        /// ends with the original exception.
        /// </summary>
        private static void Serialize(SesamWindFatigueResults.SesamWindFatigueResults results, string resultFile)
        {
            try
            {
                XmlSerialization<SesamWindFatigueResults.SesamWindFatigueResults>.Serialize(results, resultFile);
            }
            catch (Exception exception)
            {
                Log.Error($"XML serialization failed when writing results: {results} to '{resultFile}', message: {RemoveCallStack(exception)}");
                throw;
            }
        }

        private static string RemoveCallStack(Exception exception)
        {
            return RemoveCallStack(exception.Message);
        }

        private static string RemoveCallStack(string text)
        {
            try
            {
                // Splits on the last newline character, which is '\n' on both Windows and Unix,
                // keeps the first line and strips carriage returns and outer spaces. For example,
                // "Access denied.\r\n   at X" gives "Access denied.". Null or empty text gives an
                // empty string.
                return string.IsNullOrEmpty(text) ? string.Empty : text.Split([Environment.NewLine.Last()], StringSplitOptions.None).First().Replace("\r", string.Empty).Trim(' ');
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
        
        /// <summary>
        /// The logger is created for the declaring type found by reflection. As a static field, it
        /// is initialised before its first use even though it is declared last.
        /// </summary>
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
    }
}
