using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace MELVENIX.Sesam.Wind.Helpers.Resource
{
    /// <summary>
    /// Reads the default input files that are embedded in an assembly as
    /// "&lt;assembly name&gt;.Templates.&lt;file name&gt;" (the input creator's templates).
    /// </summary>
    public static class ReadResource
    {
        /// <summary>
        /// Writes the template of the input file into the project folder under the file's name.
        /// False when the assembly has no template of that name (compared without case).
        /// </summary>
        public static bool CloneTemplateInputFile(string projectFolderPath, string inputFile, Assembly assembly)
        {
            string resourceName = $"{assembly.GetName().Name}.Templates.{Path.GetFileName(inputFile)}";
            string resource = assembly.GetManifestResourceNames()
                .FirstOrDefault(r => string.Equals(r, resourceName, StringComparison.OrdinalIgnoreCase));
            if (resource == null)
            {
                return false;
            }

            string target = Path.Combine(projectFolderPath, inputFile);
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            using (Stream source = assembly.GetManifestResourceStream(resource))
            using (var destination = System.IO.File.Create(target))
            {
                source.CopyTo(destination);
            }

            return true;
        }
    }
}
