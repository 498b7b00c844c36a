using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace MELVENIX.Sesam.Wind.Converters.BHawCToWind
{
    /// <summary>
    /// Interface load files (.interface, .wind) and interface displacement files (.interfaceDisp),
    /// also packed in a .zip-file: comment lines start with '#', every other line holds
    /// time Fx Fy Fz Mx My Mz (displacements: time Ux Uy Uz Rx Ry Rz) separated by blanks.
    /// </summary>
    public static class InterfaceFile
    {
        public static readonly string[] WindFileExtensions = { ".interface", ".wind", ".zip" };

        public static readonly string[] InterfaceDisplacementFileExtensions = { ".interfaceDisp", ".zip" };

        /// <summary>
        /// The interface load files in the project folder and its subfolders, relative to the
        /// project folder: upper-cased name to name as on disk, and the set of upper-cased names.
        /// </summary>
        public static (Dictionary<string, string> filenameOriginallyCased, HashSet<string> filenameUpperCased) GetWindFileNames(string projectFolder)
        {
            return GetFileNames(projectFolder, WindFileExtensions);
        }

        /// <summary>
        /// As GetWindFileNames, for interface displacement files.
        /// </summary>
        public static (Dictionary<string, string> filenameOriginallyCased, HashSet<string> filenameUpperCased) GetInterfaceDisplacementFileNames(string projectFolder)
        {
            return GetFileNames(projectFolder, InterfaceDisplacementFileExtensions);
        }

        /// <summary>
        /// Writes an interface file: the comment lines, then one line per row.
        /// </summary>
        public static void Write(string file, IEnumerable<string> comments, IEnumerable<double[]> rows)
        {
            using (var writer = new StreamWriter(file))
            {
                foreach (string comment in comments)
                {
                    writer.WriteLine("# " + comment);
                }

                writer.WriteLine("# Time Fx Fy Fz Mx My Mz");
                foreach (double[] row in rows)
                {
                    writer.WriteLine(string.Join(" ", row.Select(v => v.ToString("R", CultureInfo.InvariantCulture))));
                }
            }
        }

        private static (Dictionary<string, string>, HashSet<string>) GetFileNames(string projectFolder, string[] extensions)
        {
            var originallyCased = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(projectFolder) || !Directory.Exists(projectFolder))
            {
                return (originallyCased, new HashSet<string>());
            }

            foreach (string file in Directory.EnumerateFiles(projectFolder, "*", SearchOption.AllDirectories)
                         .Where(f => extensions.Any(e => string.Equals(Path.GetExtension(f), e, StringComparison.OrdinalIgnoreCase))))
            {
                string relative = Path.GetRelativePath(projectFolder, file);
                originallyCased[relative.ToUpperInvariant()] = relative;
            }

            return (originallyCased, new HashSet<string>(originallyCased.Keys));
        }
    }
}
