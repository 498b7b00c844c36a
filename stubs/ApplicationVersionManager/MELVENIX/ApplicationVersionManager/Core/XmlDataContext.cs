// Stand-in for the Application Version Manager (MELVENIX.ApplicationVersionManager.Core).
// The configuration file lists the folders that hold the programs:
//   <AppVersionService>
//     <ApplicationFolder>/opt/sesam</ApplicationFolder>
//   </AppVersionService>
// A relative folder is taken from the configuration file's own folder.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace MELVENIX.ApplicationVersionManager.Core
{
    /// <summary>
    /// The application folders read from an XML configuration file.
    /// </summary>
    public class XmlDataContext
    {
        public const string ApplicationFolderElement = "ApplicationFolder";

        public XmlDataContext(string configurationFilePath)
        {
            var document = XDocument.Load(configurationFilePath);
            var baseFolder = Path.GetDirectoryName(Path.GetFullPath(configurationFilePath)) ?? string.Empty;

            ApplicationFolders = document.Descendants(ApplicationFolderElement)
                .Select(element => element.Value.Trim())
                .Where(folder => folder.Length > 0)
                .Select(folder => Path.GetFullPath(Path.Combine(baseFolder, folder)))
                .ToList();
        }

        public IReadOnlyList<string> ApplicationFolders { get; }
    }
}
