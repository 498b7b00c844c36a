/*
 * Tests how XmlFile tells workspace files apart from other XML and decides whether a path with
 * spaces is allowed. Each test instance gets its own temporary folder, which the constructor
 * creates and Dispose deletes. The folder name holds spaces on purpose, so every workspace written
 * into it lies in a path with spaces. WriteWorkspace builds the workspace files that the facts
 * then check.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using MELVENIX.Sesam.Wind.Helpers.File;
using SesamWindModel;
using Xunit;

namespace SesamWindManager.Tests.SesamWindCommon.Helpers
{
    public class WorkspaceFileChecksTests : IDisposable
    {
        /// <summary>
        /// The spaces in this name are what the path checks below react to, and the GUID keeps
        /// parallel test instances apart.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "t024 workspace " + Guid.NewGuid().ToString("N"));

        public WorkspaceFileChecksTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Serialises a workspace whose only setting is the structure type, so the structure type
        /// is the one thing that can change the outcome of the path check.
        /// </summary>
        private string WriteWorkspace(string name, StructureType structureType)
        {
            var path = Path.Combine(folder, name);
            var workspace = new SesamWindExtensionSetUp { ProjectSettings = new SesamWindExtensionSetUpProjectSettings { StructureType = structureType } };
            using (var stream = File.Create(path))
            {
                new XmlSerializer(typeof(SesamWindExtensionSetUp)).Serialize(stream, workspace);
            }

            return path;
        }

        [Fact]
        public void OnlyFloatingWorkspacesMayLieInAPathWithSpaces()
        {
            var floating = WriteWorkspace("floating.xml", StructureType.Floating);
            var fixedWorkspace = WriteWorkspace("fixed.xml", StructureType.Fixed);

            Assert.True(XmlFile.IsWorkspaceFile(floating));
            // With a path containing spaces, the test expects a floating workspace to pass (false)
            // and a fixed one to be flagged (true).
            Assert.False(XmlFile.PathHasSpacesAndIsNotFloatingWorkspace(floating, floating));
            Assert.True(XmlFile.PathHasSpacesAndIsNotFloatingWorkspace(fixedWorkspace, fixedWorkspace));
            // Without a workspace argument, the spaces in the folder name are enough for a true
            // result. Stripping every space from the temp path gives false.
            Assert.True(XmlFile.PathHasSpacesAndIsNotFloatingWorkspace(folder));
            Assert.False(XmlFile.PathHasSpacesAndIsNotFloatingWorkspace(Path.GetTempPath().Replace(" ", string.Empty)));
        }

        [Fact]
        public void AFileThatIsNoWorkspaceIsTold()
        {
            var broken = Path.Combine(folder, "broken.xml");
            // The root element is never closed, so this is not well-formed XML. The next file is
            // valid XML with a different root, and the third file does not exist. The test expects
            // false in all three cases rather than an exception.
            File.WriteAllText(broken, "<SesamWindExtensionSetUp><ProjectSettings>");
            var other = Path.Combine(folder, "other.xml");
            File.WriteAllText(other, "<Other/>");

            Assert.False(XmlFile.IsWorkspaceFile(broken));
            Assert.False(XmlFile.IsWorkspaceFile(other));
            Assert.False(XmlFile.IsWorkspaceFile(Path.Combine(folder, "missing.xml")));
        }
    }
}
