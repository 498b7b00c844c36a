/*
 * Sends workspace settings through XmlSerializer and back, to fix how renamed members are stored
 * and read. It also checks two values derived from the settings and the combination.
 */
using System.IO;
using System.Xml.Serialization;
using SesamWindModel;
using Xunit;

namespace SesamWindManager.Tests.SesamWindModelNames
{
    public class RenamedNamesTests
    {
        /// <summary>
        /// Serializes a setup that holds only the given project settings and returns the XML as a
        /// string.
        /// </summary>
        private static string Write(SesamWindExtensionSetUpProjectSettings settings)
        {
            using var writer = new StringWriter();
            new XmlSerializer(typeof(SesamWindExtensionSetUp)).Serialize(writer, new SesamWindExtensionSetUp { ProjectSettings = settings });
            return writer.ToString();
        }

        private static SesamWindExtensionSetUp Read(string xml) =>
            (SesamWindExtensionSetUp)new XmlSerializer(typeof(SesamWindExtensionSetUp)).Deserialize(new StringReader(xml));

        [Fact]
        public void WorkspaceFileKeepsItsStructureTypeNames()
        {
            var xml = Write(new SesamWindExtensionSetUpProjectSettings { StructureType = StructureType.Floating });
            // Floating is written as FloatingOWT, and changing the text to FixedOWT reads back as
            // Fixed. Files keep the stored names while the code uses the shorter enum names.
            Assert.Contains("<StructureType>FloatingOWT</StructureType>", xml);
            Assert.Equal(StructureType.Floating, Read(xml).ProjectSettings.StructureType);
            Assert.Equal(StructureType.Fixed, Read(xml.Replace(">FloatingOWT<", ">FixedOWT<")).ProjectSettings.StructureType);
        }

        [Fact]
        public void MissingExplicitDataValuesStayUnset()
        {
            var settings = new SesamWindExtensionSetUpProjectSettings
            {
                ResponseReconstruction = new SesamWindExtensionSetUpProjectSettingsResponseReconstruction
                {
                    ExplicitData = new SesamWindExtensionSetUpProjectSettingsResponseReconstructionExplicitData { Dx = 1.5 }
                }
            };
            var data = Read(Write(settings)).ProjectSettings.ResponseReconstruction.ExplicitData;
            // Only Dx was set. After the round trip RotZ must still be null, not zero, so an unset
            // value stays unset.
            Assert.Equal((1.5, (double?)null), (data.Dx, data.RotZ));
        }

        [Fact]
        public void PostProcessingFileCountFollowsTheCodeCheckProgram()
        {
            var settings = new SesamWindExtensionSetUpProjectSettings { NumberOfAdditionalFrameworkFiles = 2, NumberOfAdditionalSesamCoreFiles = 5 };
            // While CodeCheckWithSesamCore is false the count comes from the framework field (2).
            // Once it is true the core field (5) is used, and the flag survives serialization.
            Assert.Equal(2, settings.GetNumberOfAdditionalPostProcessingFiles());
            settings.CodeCheckWithSesamCore = true;
            Assert.Equal(5, Read(Write(settings)).ProjectSettings.GetNumberOfAdditionalPostProcessingFiles());
        }

        [Fact]
        public void FloatingResponseReconstructionTakesTheCombinationLength()
        {
            var settings = new SesamWindExtensionSetUpProjectSettings
            {
                StructureType = StructureType.Floating, SeastatsSimulationLength = 3600,
                AnalysisMethod = new SesamWindExtensionSetUpProjectSettingsAnalysisMethod { ResponseReconstruction = true }
            };
            var combination = new SesamWindExtensionSetUpWaveWindCombination { SeastatsSimulationLength = 600 };
            // For a floating structure with response reconstruction, the combination's 600 is
            // used. Switching to Fixed falls back to the project's 3600.
            Assert.Equal(600, combination.GetSimulationLength(settings));
            settings.StructureType = StructureType.Fixed;
            Assert.Equal(3600, combination.GetSimulationLength(settings));
        }
    }
}
