using System;
using System.Xml;
using System.Xml.Linq;
using MELVENIX.Sesam.Wind.Helpers.XmlUtilities;
using SesamWindModel;

namespace MELVENIX.Sesam.Wind.Helpers.File
{
    /// <summary>
    /// Checks on a workspace file (the XML of a SesamWindExtensionSetUp) made on the file itself,
    /// before it is opened.
    /// </summary>
    public static class XmlFile
    {
        private const string FloatingStructureType = "FloatingOWT";

        /// <summary>
        /// True when the file is an XML document whose root is a SesamWindExtensionSetUp.
        /// </summary>
        public static bool IsWorkspaceFile(string path)
        {
            if (string.IsNullOrEmpty(path) || !System.IO.File.Exists(path))
            {
                return false;
            }

            try
            {
                return XDocument.Load(path).Root?.Name.LocalName == nameof(SesamWindExtensionSetUp);
            }
            catch (XmlException)
            {
                return false;
            }
        }

        /// <summary>
        /// Only floating workspaces may lie in a path with spaces. True when the path has a space
        /// and the workspace file is not a floating workspace; a path without a workspace file
        /// counts as not floating.
        /// </summary>
        public static bool PathHasSpacesAndIsNotFloatingWorkspace(string path, string workspaceFilePath = null)
        {
            if (string.IsNullOrEmpty(path) || !path.Contains(' '))
            {
                return false;
            }

            return !IsFloatingWorkspace(workspaceFilePath);
        }

        private static bool IsFloatingWorkspace(string workspaceFilePath)
        {
            if (!IsWorkspaceFile(workspaceFilePath))
            {
                return false;
            }

            return string.Equals(XmlUtil.FileGetPropertyValue(workspaceFilePath, nameof(SesamWindExtensionSetUpProjectSettings.StructureType)), FloatingStructureType, StringComparison.Ordinal);
        }
    }
}
