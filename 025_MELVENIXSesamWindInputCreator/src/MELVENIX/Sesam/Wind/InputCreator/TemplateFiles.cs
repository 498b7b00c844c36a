using System.IO;
using System.Linq;
using System.Reflection;

namespace MELVENIX.Sesam.Wind.InputCreator
{
    /// <summary>
    /// The default input files, embedded in this assembly as "MELVENIX.Sesam.Wind.InputCreator.Templates.NAME".
    /// </summary>
    internal static class TemplateFiles
    {
        private const string ResourcePrefix = "MELVENIX.Sesam.Wind.InputCreator.Templates.";

        /// <summary>
        /// The template text, or null when there is no template of that name (compared without case).
        /// </summary>
        internal static string Read(string templateName)
        {
            Assembly assembly = typeof(TemplateFiles).Assembly;
            string resource = assembly.GetManifestResourceNames()
                .FirstOrDefault(r => string.Equals(r, ResourcePrefix + templateName, System.StringComparison.OrdinalIgnoreCase));
            if (resource == null)
            {
                return null;
            }

            using Stream stream = assembly.GetManifestResourceStream(resource);
            using StreamReader reader = new StreamReader(stream);
            return reader.ReadToEnd();
        }

        /// <summary>
        /// Writes the template into the folder under the given file name; false when there is no such template.
        /// </summary>
        internal static bool CopyTo(string templateName, string folder, string fileName)
        {
            string content = Read(templateName);
            if (content == null)
            {
                return false;
            }

            Directory.CreateDirectory(folder);
            System.IO.File.WriteAllText(Path.Combine(folder, fileName), content);
            return true;
        }
    }
}
