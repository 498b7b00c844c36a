using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using MELVENIX.Sesam.Wind.Bladed.Reader;
using MELVENIX.Sesam.Wind.Converters.BHawCToWind;
using OBBEBEX.One.Geometry;

namespace MELVENIX.Sesam.Wind.Bladed.LoadFileConverter
{
    /// <summary>
    /// A Bladed member loads file (.$25 deformed, .$82 undeformed forces) with its header (.%25,
    /// .%82) and the checks that tell whether it can be converted with a project file: binary
    /// format, data length as the header declares, two member ends per member of the project.
    /// </summary>
    public class BladedFile
    {
        private static readonly string[] BinaryFormats = { "R*4", "R*8", "I*4" };

        public BladedFile(string bladedResultFile, string bladedProjectFile)
        {
            BladedResultFile = bladedResultFile;
            FilePath = Path.GetDirectoryName(bladedResultFile);
            BladedHeaderFile = BladedDataReader.GetHeaderFile(bladedResultFile);

            string format = BladedDataReader.GetHeaderValues(bladedResultFile, "FORMAT").FirstOrDefault();
            Binary = format != null && BinaryFormats.Contains(format.ToUpperInvariant());

            List<string> dimensions = BladedDataReader.GetHeaderValues(bladedResultFile, "DIMENS");
            long values = dimensions.Aggregate(1L, (product, d) => product * long.Parse(d, CultureInfo.InvariantCulture));
            long bytesPerValue = format == "R*8" ? 8 : 4;
            HasCorrectLength = Binary && dimensions.Any() && File.Exists(bladedResultFile) && new FileInfo(bladedResultFile).Length == values * bytesPerValue;

            var beams = new List<Beam>();
            try
            {
                GetListOfBeams(bladedProjectFile, new List<string>(), beams, out _, out _, out _);
            }
            catch (InvalidDataException)
            {
                beams.Clear();
            }

            HasCorrectAmountOfBeams = beams.Any() && BladedDataReader.GetSecondaryCount(bladedResultFile) == beams.Count * 2;
        }

        public string BladedResultFile { get; }

        /// <summary>
        /// Folder of the result file.
        /// </summary>
        public string FilePath { get; }

        public string BladedHeaderFile { get; }

        public bool Binary { get; }

        public bool HasCorrectLength { get; }

        public bool HasCorrectAmountOfBeams { get; }

        public bool Convertible => Binary && HasCorrectLength && HasCorrectAmountOfBeams;

        /// <summary>
        /// The members, materials, nodes and support points of a Bladed project file; false when
        /// the file does not exist or has no member.
        /// </summary>
        public static bool GetListOfBeams(string bladedProjectFile, List<string> variables, List<Beam> beams, out List<BladedMaterial> materials,
                                          out Dictionary<int, Point3D> nodes, out List<int> supportPoints)
        {
            return BladedDataReader.ReadProjectFile(bladedProjectFile, variables, beams, out materials, out nodes, out supportPoints);
        }

        /// <summary>
        /// The name of the first member loads file in the folder ("*.$82" for undeformed forces,
        /// otherwise "*.$25"), in ordinal order; empty when there is none.
        /// </summary>
        public static string FindBladedFile(string folder, bool undeformedForces)
        {
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                return string.Empty;
            }

            return Directory.GetFiles(folder, undeformedForces ? "*.$82" : "*.$25")
                .Select(Path.GetFileName)
                .OrderBy(f => f, StringComparer.Ordinal)
                .FirstOrDefault() ?? string.Empty;
        }

        /// <summary>
        /// Writes the loads of one member end (member, end 1 or 2) as an interface file. The name
        /// gets the extension ".interface". False when the file has no such member end.
        /// </summary>
        public bool ConvertLoads(Tuple<int, int> memberAndEnd, ref string interfaceFileName, string bladedProjectFile)
        {
            List<double[]> loads = BladedDataReader.ReadMemberEndLoads(BladedResultFile, memberAndEnd.Item1, memberAndEnd.Item2);
            if (loads == null)
            {
                return false;
            }

            interfaceFileName = Path.ChangeExtension(interfaceFileName, ".interface");
            InterfaceFile.Write(interfaceFileName,
                new[] { $"Converted from Bladed file {Path.GetFileName(BladedResultFile)} (project {Path.GetFileName(bladedProjectFile)}), member {memberAndEnd.Item1} end {memberAndEnd.Item2}" },
                loads);
            return true;
        }
    }
}
