/*
 * Tests the Operations helpers that keep a fatigue-results XML file, ApplicationsUsed.xml, in a
 * fresh temporary folder for each test instance. xUnit builds a new instance for every fact, so
 * the constructor gives each test its own empty folder and Dispose deletes it along with
 * everything written to it. Most tests run a sequence of updates against one file and then read it
 * back with GetDeserialized. Each assertion therefore checks the combined effect of the calls
 * before it, including calls made while the file does not yet exist.
 */
using System;
using System.IO;
using System.Linq;
using SesamWindFatigueResults;
using SesamWindFatigueResultsModel;
using SesamWindModel;
using MELVENIX.Sesam.Wind.Common;
using Xunit;

namespace SesamWindManager.Tests.FatigueResultsModel
{
    public class OperationsTests : IDisposable
    {
        /// <summary>
        /// The Guid in N format adds 32 hex digits without hyphens, so concurrent runs get separate
        /// folders.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "t001_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// This property hides System.IO.File inside the class, which is why the tests spell out
        /// System.IO.File where they need the framework type.
        /// </summary>
        private string File => Path.Combine(folder, "ApplicationsUsed.xml");

        public OperationsTests() => Directory.CreateDirectory(folder);

        public void Dispose() => Directory.Delete(folder, true);

        [Fact]
        public void ApplicationRecordIsWrittenUpdatedAndReadBack()
        {
            Operations.UpdateApplicationUsed(File, "SesamWindManager", "1.0", "2024-01-02", "10:00:00", "8", "100", "16", "PC1", "Linux", false);
            Operations.UpdateApplicationUsed(File, "Wajac", "9.1", "2024-01-02", "10:00:05", "8", "100", "16", "PC1", "Linux");
            // Re-registering SesamWindManager keeps its first start; it moves to the end.
            Operations.UpdateApplicationUsed(File, "sesamwindmanager", "1.1", "2024-02-02", "11:00:00", "8", "100", "16", "PC1", "Linux");
            // The memory is passed as 2048 * 1024 = 2097152; the next test expects such a value
            // stored as MaxMemoryInKB "2048", that is, divided by 1024.
            Operations.UpdateApplicationUsedWhenProcessEnded(File, "Wajac", "2024-01-02", "10:01:00", 2048 * 1024, 0);
            Operations.UpdateApplicationUsedMessage(File, "Wajac", "failed");

            var apps = Operations.GetDeserialized(File).ApplicationsUsed;
            // Names match without regard to case. The third call updated the first record instead
            // of adding one, taking the new spelling and version 1.1, while the start stays
            // 2024-01-02 10:00:00.
            Assert.Equal(new[] { "sesamwindmanager", "Wajac" }, apps.Select(a => a.Name));
            Assert.Equal(("1.1", "2024-01-02", "10:00:00"), (apps[0].Version, apps[0].StartDate, apps[0].StartTime));
            Assert.Equal("failed", apps[1].Message);
            Assert.Equal("10:00:05", apps[1].StartTime);

            // Removal also ignores case: WAJAC removes the Wajac record.
            Operations.RemoveApplicationReference(File, "WAJAC");
            Assert.Single(Operations.GetDeserialized(File).ApplicationsUsed);
        }

        [Fact]
        public void EndOfProcessRecordsMemoryAndNotAvailable()
        {
            // Ending a process that was never registered, while no file exists, is expected to
            // create no file.
            Operations.UpdateApplicationUsedWhenProcessEnded(File, "Sestra", "2024-01-02", "10:01:00", 1, 1);
            Assert.False(System.IO.File.Exists(File));

            Operations.UpdateApplicationUsed(File, "Sestra", "1", "2024-01-02", "10:00:00", "8", "100", "16", "PC1", "Linux");
            Operations.UpdateApplicationUsedWhenProcessEnded(File, "Sestra", "2024-01-02", "10:01:00", 2048 * 1024, 0);
            var app = Operations.GetDeserialized(File).ApplicationsUsed.Single();
            // The zero passed last is expected to show as NA, the same form NotAvailableWhenZero
            // gives for -1 further down.
            Assert.Equal(("2048", "NA", true), (app.MaxMemoryInKB, app.MinDiskSpaceInGB, app.CloudRun));
        }

        [Fact]
        public void AnalysisInformationIsKeptAcrossUpdates()
        {
            var model = new SesamWindExtensionSetUp { ProjectSettings = new SesamWindExtensionSetUpProjectSettings { StructureType = StructureType.Floating } };
            // The null wave-component count is expected to become NA. The hotspot and screened
            // counts 3 and 4 are replaced by the 7 and 8 of the next call.
            Operations.UpdateModelData(File, 10, 20, 5, null, "3", "4");
            Operations.UpdateModelDataWithSesamCoreInformation(File, 7, 8);
            // The expected checksum 42-2-4-12.0-1.500-MEC starts with the argument 42. It then has
            // 2 and 4, the reverse of their order here, then 12 with one decimal and 1.5 with
            // three. With notanumber among the arguments, PredictedRuntime is expected to stay
            // null rather than throw.
            Operations.UpdateMetaData(model, File, true, true, SuperelementFormatType.SpatialConvergence, false, true, false, 12, 1.5, 4, 2, "MACHINE", "C", "42", "notanumber", "1", "2");
            Operations.UpdateTiming(File, 600, 0.5, 0.1, 0.05);
            Operations.UpdateSelectedAnalysisStepsForTheRun(File, new SesamWindFatigueResultsAnalysisInformationSelectedAnalysisStepsForTheRun { RunWajac = true });

            var info = Operations.GetDeserialized(File).AnalysisInformation;
            Assert.Equal((10, 20, 5, "NA", "7", "8"), (info.ModelData.NumberOfNodes, info.ModelData.NumberOfElements, info.ModelData.ElementsBetweenSeaLevelAndMudLine, info.ModelData.NumberOfWaveComponents, info.ModelData.NumberOfHotspots, info.ModelData.NumberOfScreenedElements));
            Assert.Equal("Floating", info.MetaData.ProjectSettings.StructureType);
            // SuperelementFormatType.SpatialConvergence is expected to set SpatialConvergence and
            // not SuperElementCreation.
            Assert.False(info.MetaData.SuperElementCreation);
            Assert.True(info.MetaData.SpatialConvergence);
            Assert.Equal("42-2-4-12.0-1.500-MEC", info.MetaData.CheckSum);
            Assert.Null(info.MetaData.PredictedRuntime);
            Assert.Equal(600, info.Timing.SimulationLength);
            Assert.True(info.SelectedAnalysisStepsForTheRun.RunWajac);
        }

        [Fact]
        public void LicenseDaysLeftComesFromTheChecksum()
        {
            // The expected value moves with the file's contents: -888 with no file, and -777 once
            // the file holds only timing. It becomes 0 once an application record exists, and 30
            // after UpdateMetaData, whose first checksum argument is 30.
            Assert.Equal(-888, Operations.GetLicenseDaysLeft(File));
            Operations.UpdateTiming(File, 1, 1, 1, 1);
            Assert.Equal(-777, Operations.GetLicenseDaysLeft(File));
            Operations.UpdateApplicationUsed(File, "A", "1", "2024-01-02", "10:00:00", "8", "100", "16", "PC1", "Linux");
            Assert.Equal(0, Operations.GetLicenseDaysLeft(File));
            var model = new SesamWindExtensionSetUp { ProjectSettings = new SesamWindExtensionSetUpProjectSettings() };
            Operations.UpdateMetaData(model, File, true, false, SuperelementFormatType.None, false, false, true, 1, 1, 1, 1, "M", "C", "30", "100", "90", "110");
            Assert.Equal(30, Operations.GetLicenseDaysLeft(File));
        }

        [Fact]
        public void SummariesRoundSecondsAndSkipUnfinishedApplications()
        {
            // Wajac starts at 23:59:50 and ends at 00:00:10 on the next date, so a duration has to
            // combine date and time, as ExtractTimeFromString does below.
            Operations.UpdateApplicationUsed(File, "Wajac", "9.1", "2024-01-02", "23:59:50", "8", "100", "16", "PC1", "Linux");
            Operations.UpdateApplicationUsedWhenProcessEnded(File, "Wajac", "2024-01-03", "00:00:10", 0, 0);
            Operations.UpdateApplicationUsedMessage(File, "Wajac", "bad");
            // Sestra is registered but never ended, so it is the unfinished application that the
            // summary skips.
            Operations.UpdateApplicationUsed(File, "Sestra", "3.0", "2024-01-03", "00:00:10", "8", "100", "16", "PC1", "Linux");

            // The summary takes a folder, not the file: a folder with no results file gives an
            // empty string and null results.
            Assert.Equal("", Operations.GetProcessingTimeSummary(Path.Combine(folder, "none"), out var none, true));
            Assert.Null(none);
            // The message update stamps the current time as end, so only the name and error are fixed.
            Assert.StartsWith("Wajac ", Operations.GetProcessingTimeSummary(folder, out var results, true));
            Assert.Contains("Error: bad", Operations.GetProcessingTimeSummary(folder, out _, true));
            Assert.DoesNotContain("Sestra", Operations.GetProcessingTimeSummary(results.ApplicationsUsed));
            // Versions come back in registration order.
            Assert.Equal(new[] { ("Wajac", "9.1"), ("Sestra", "3.0") }, Operations.GetApplicationsAndVersions(File));

            var times = Operations.GetProcessingTimesAndMessageForEachApplication(File, out _, true);
            // The per-application list still holds the unfinished Sestra, as its second entry with
            // time 0.
            Assert.Equal(("Sestra", 0), (times[1].name, times[1].time));
            Assert.Equal(new DateTime(2024, 1, 3, 0, 0, 10), Operations.ExtractTimeFromString("2024-01-03", "00:00:10"));
            Assert.Equal("NA", Operations.NotAvailableWhenZero(-1));
        }

        [Fact]
        public void HighestDamageIsTheLastMaximumOfTheBeam()
        {
            // Builds a beam with one joint and one position, holding one hotspot per damage value.
            SesamWindFatigueResultsBeam Beam(int number, string name, params double[] damages) => new SesamWindFatigueResultsBeam
            {
                InternalNumber = number, ElementName = name,
                Joint = new[] { new SesamWindFatigueResultsBeamJoint { Position = new[] { new SesamWindFatigueResultsBeamJointPosition {
                    Hotspot = damages.Select(d => new SesamWindFatigueResultsBeamJointPositionHotspot { DamageSum = d }).ToArray() } } } }
            };
            // B1a and B1b share internal number 1, and both reach 0.5.
            var results = new SesamWindFatigueResults.SesamWindFatigueResults { Beam = new[] { Beam(1, "B1a", 0.2, 0.5), Beam(1, "B1b", 0.5, 0.1), Beam(2, "B2", 0.9) } };
            MELVENIX.Sesam.Wind.Helpers.Core.XmlSerialization<SesamWindFatigueResults.SesamWindFatigueResults>.Serialize(results, File);

            // With a tie at 0.5, the later beam, B1b, is expected. Lookups by number, by name and
            // on an already read results object are all covered.
            Assert.Equal(new Tuple<double, string>(0.5, "B1b"), Operations.GetHighestDamageForBeam(File, 1));
            Assert.Equal(new Tuple<double, string>(0.9, "B2"), Operations.GetHighestDamageForBeam(File, "B2"));
            // An internal number that no beam has gives damage 0 and an empty name.
            Assert.Equal(new Tuple<double, string>(0, ""), Operations.GetHighestDamageForBeam(results, 3));
        }

        [Fact]
        public void CorruptFileReadsAsEmptyAndIsReplacedOnUpdate()
        {
            System.IO.File.WriteAllText(File, "<not xml");
            // Unparseable XML is expected to read as an object with no application list instead of
            // throwing; the next update writes a valid file over it.
            Assert.Null(Operations.GetDeserialized(File).ApplicationsUsed);
            Operations.UpdateApplicationUsed(File, "A", "1", "2024-01-02", "10:00:00", "8", "100", "16", "PC1", "Linux");
            Assert.Single(Operations.GetDeserialized(File).ApplicationsUsed);
        }
    }
}
