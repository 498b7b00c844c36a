/*
 * Checks rules of the wind workspace model. These cover how load factor strings are cleaned,
 * parsed and picked per run, which output folder and name a wave-wind combination uses for each
 * coupled analysis, and when unique ids are kept. They also cover which parts of the set-up are
 * visible for a given structure, workflow and workspace type, and that a workspace file survives
 * an XmlSerializer round trip.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using SesamWindModel;
using Xunit;

namespace SesamWindManager.Tests.SesamWindModelNames
{
    public class WorkspaceRulesTests
    {
        [Fact]
        public void DlcVariablesAreRoundedAndZeroFactorsReplaced()
        {
            var combination = new SesamWindExtensionSetUpWaveWindCombination
            {
                LoadFactorEnvironment = 0.0004, LoadFactorGravity = "1.23456;0;7", LoadFactorBuoyancy = "", WaveHeight = "2.5"
            };
            ModelFileAccess.CheckAndUpdateSomeDlcVariables(combination);
            Assert.Equal(1, combination.LoadFactorEnvironment);
            Assert.Equal("1.235;1", combination.LoadFactorGravity);
            Assert.Equal("1", combination.LoadFactorBuoyancy);
            Assert.Equal("2.5", combination.WaveHeight);
        }

        [Fact]
        public void EntriesParseWithDefaultsAndRunsTakeFirstOrLastFactor()
        {
            // Entries that cannot be read come back as 1, and null gives a single 1. A comma is
            // accepted as the decimal mark, so '1,35' reads as 1.35.
            Assert.Equal(new[] { 1.0, 1.0, 2.0 }, ModelFileAccess.GetListOfEntriesAsDouble("x;1;;2"));
            Assert.Equal(new[] { 1.0 }, ModelFileAccess.GetListOfEntriesAsDouble(null));
            Assert.Equal(new[] { 1.35, 0.9 }, ModelFileAccess.GetListOfEntriesAsDouble("1,35;0,9"));
            var dlc = new SesamWindExtensionSetUpWaveWindCombination { LoadFactorBuoyancy = "0.9;1.1", LoadFactorGravity = "1.35" };
            // With two buoyancy factors, false picks the first (0.9) and true the last (1.1). A
            // single gravity factor is both first and last, so it gives 1.35 either way.
            Assert.Equal(0.9, ModelFileAccess.GetBuoyancyForThisRun(false, dlc));
            Assert.Equal(1.1, ModelFileAccess.GetBuoyancyForThisRun(true, dlc));
            Assert.Equal(1.35, ModelFileAccess.GetGravityForThisRun(true, dlc));
        }

        [Fact]
        public void CombinationHelpersPickFilesByAnalysisTypeAndKeepValidIds()
        {
            var c = new SesamWindExtensionSetUpWaveWindCombination
            {
                BladedOutputFilesFolder = "b", BladedOutputFilesName = "bn", SimaOutputFilesFolder = "s", SimaOutputFilesName = "sn", ResultInputFile = "  "
            };
            // Bladed selects the Bladed folder, while Undefined falls to the Sima fields. A
            // ResultInputFile of only whitespace counts as no direct result file.
            Assert.Equal("b", c.OutputFilesFolder(CoupledAnalysisType.Bladed));
            Assert.Equal("sn", c.OutputFilesName(CoupledAnalysisType.Undefined));
            Assert.False(c.HasDirectResultInputFile());
            // A missing id is filled with one that starts with the given prefix. A valid GUID
            // already in place is kept, even when another prefix is passed.
            c.EnsureUniqueId("a");
            Assert.StartsWith("a", c.UniqueId);
            var id = Guid.NewGuid().ToString();
            c.UniqueId = id;
            c.EnsureUniqueId("zz");
            Assert.Equal(id, c.UniqueId);
        }

        [Fact]
        public void VisibilityFollowsStructureWorkflowAndWorkspaceType()
        {
            // With default settings, a new set-up shows the FLS, floating, depth and fixed
            // occurrence probability parts and hides simulation length per load case.
            var model = new SesamWindExtensionSetUp();
            Assert.True(model.FLSVisible() && model.FloatingOwtVisible() && model.DepthVisible() && model.FixedOccProbVisible());
            Assert.False(model.SimulationLengthPerLoadCaseVisible());
            // A fixed structure with the superelement sequential workflow in an FLS workspace
            // hides the ULS, gravity/buoyancy and seismic acceleration parts but shows occurrence
            // probability. Switching to ULS with integrated direct results hides occurrence
            // probability. A floating Sima set-up then shows the Sima coupled analysis part and
            // not the Bladed one.
            model.ProjectSettings = new SesamWindExtensionSetUpProjectSettings
            {
                StructureType = StructureType.Fixed, WorkflowType = WorkflowType.SuperelementSequential, WorkspaceType = WorkspaceType.FLS
            };
            Assert.True(model.FixedSuperelementOwt());
            Assert.False(model.ULSVisible());
            Assert.False(model.FixedFGravBuoVisible());
            Assert.True(model.FixedOccProbVisible());
            Assert.False(model.SeismicAccelerationFilesVisible());
            model.ProjectSettings.WorkspaceType = WorkspaceType.ULS;
            model.ProjectSettings.WorkflowType = WorkflowType.IntegratedDirectResults;
            Assert.False(model.FixedOccProbVisible());
            Assert.True(model.DepthVisible());
            model.ProjectSettings.StructureType = StructureType.Floating;
            model.ProjectSettings.CoupledAnalysisType = CoupledAnalysisType.Sima;
            Assert.True(model.CoupledAnalysisSimaVisible());
            Assert.False(model.CoupledAnalysisBladedVisible());
        }

        [Fact]
        public void WorkspaceFileIsReadAndWrittenBack()
        {
            // The XML spells the structure type as FixedOWT. The test checks the name, wind speed
            // and workflow it reads. After writing and reading again, it checks the gravity string
            // and the version, which are both kept as text.
            const string xml = "<?xml version=\"1.0\"?><SesamWindExtensionSetUp><ProjectSettings><StructureType>FixedOWT</StructureType>"
                + "<WorkflowType>SuperelementSequential</WorkflowType></ProjectSettings>"
                + "<WaveWindCombination><Name>DLC1</Name><WindSpeed>12</WindSpeed><LoadFactorGravity>1.1;0.9</LoadFactorGravity></WaveWindCombination>"
                + "<Version>7.2</Version></SesamWindExtensionSetUp>";
            var serializer = new XmlSerializer(typeof(SesamWindExtensionSetUp));
            var model = (SesamWindExtensionSetUp)serializer.Deserialize(new StringReader(xml));
            Assert.Equal("DLC1", model.WaveWindCombination[0].Name);
            Assert.Equal(12, model.WaveWindCombination[0].WindSpeed);
            Assert.Equal(WorkflowType.SuperelementSequential, model.ProjectSettings.WorkflowType);
            var writer = new StringWriter();
            serializer.Serialize(writer, model);
            var again = (SesamWindExtensionSetUp)serializer.Deserialize(new StringReader(writer.ToString()));
            Assert.Equal("1.1;0.9", again.WaveWindCombination[0].LoadFactorGravity);
            Assert.Equal("7.2", again.Version);
        }
    }
}
