using System.Linq;
using System.Xml.Linq;

namespace MELVENIX.Sesam.Wind.Helpers.XmlUtilities
{
    /// <summary>
    /// Looks up a property of an XML-serialized object in its file without deserializing it: a
    /// property is an element with the property's name, anywhere in the document.
    /// </summary>
    public static class XmlUtil
    {
        public static bool FileContainsProperty(string filePath, string propertyName)
        {
            return FindProperty(filePath, propertyName) != null;
        }

        /// <summary>
        /// The text of the first element with the property's name, or null when the file has none.
        /// </summary>
        public static string FileGetPropertyValue(string filePath, string propertyName)
        {
            return FindProperty(filePath, propertyName)?.Value;
        }

        private static XElement FindProperty(string filePath, string propertyName)
        {
            return XDocument.Load(filePath).Descendants().FirstOrDefault(e => e.Name.LocalName == propertyName);
        }
    }
}
