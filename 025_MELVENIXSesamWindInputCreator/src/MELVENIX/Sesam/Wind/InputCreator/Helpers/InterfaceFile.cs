using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MELVENIX.Sesam.Wind.InputCreator.Helpers
{
    /// <summary>
    /// The interface files in a project folder and its subfolders, for matching them to load cases:
    /// the names relative to the folder, upper-cased for matching and mapped back to their case on disk.
    /// </summary>
    public static class InterfaceFile
    {
        private static readonly string[] WindExtensions = { ".interface", ".wind", ".zip" };
        private static readonly string[] DisplacementExtensions = { ".interfaceDisp", ".zip" };

        public static (Dictionary<string, string> originallyCased, HashSet<string> upperCased) GetWindFileNames(string projectFolderPath)
        {
            return GetFileNames(projectFolderPath, WindExtensions);
        }

        public static (Dictionary<string, string> originallyCased, HashSet<string> upperCased) GetInterfaceDisplacementFileNames(string projectFolderPath)
        {
            return GetFileNames(projectFolderPath, DisplacementExtensions);
        }

        private static (Dictionary<string, string>, HashSet<string>) GetFileNames(string projectFolderPath, string[] extensions)
        {
            var originallyCased = new Dictionary<string, string>();
            var upperCased = new HashSet<string>();
            if (!Directory.Exists(projectFolderPath))
            {
                return (originallyCased, upperCased);
            }

            foreach (string file in Directory.EnumerateFiles(projectFolderPath, "*", SearchOption.AllDirectories)
                                             .Where(f => extensions.Contains(Path.GetExtension(f), StringComparer.OrdinalIgnoreCase)))
            {
                string relative = Path.GetRelativePath(projectFolderPath, file);
                string upper = relative.ToUpperInvariant();
                if (upperCased.Add(upper))
                {
                    originallyCased[upper] = relative;
                }
            }

            return (originallyCased, upperCased);
        }
    }
}
