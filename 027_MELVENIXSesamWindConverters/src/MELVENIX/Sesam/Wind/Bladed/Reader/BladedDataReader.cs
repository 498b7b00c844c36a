using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using OBBEBEX.One.Geometry;
using StructureWithResults;

namespace MELVENIX.Sesam.Wind.Bladed.Reader
{
    /// <summary>
    /// Reads the structure of a Bladed project file and the member loads of a Bladed run.
    /// The structure is given by keyword lines of the project file, numbers separated by blanks:
    /// "NODE n x y z", "MEMBER m startNode endNode material", "MATERIAL name E G density" and
    /// "SUPPORT n"; other "KEYWORD value" lines are listed as project variables.
    /// Member loads are read through the Bladed results API: a 2D output group whose secondary
    /// axis has two entries per member (end 1, end 2 of member 1, then of member 2, ...) and whose
    /// variables end with Fx, Fy, Fz, Mx, My and Mz.
    /// </summary>
    public static class BladedDataReader
    {
        public static readonly string[] LoadComponents = { "Fx", "Fy", "Fz", "Mx", "My", "Mz" };

        public static StructureWithResultsBeamMaterial GetMaterialIntoStructureWithResultsBeamMaterial(BladedMaterial material)
        {
            return new StructureWithResultsBeamMaterial { Name = material.Name };
        }

        /// <summary>
        /// Reads the project file; false when it does not exist or defines no member.
        /// </summary>
        public static bool ReadProjectFile(string projectFile, List<string> variables, List<Beam> beams, out List<BladedMaterial> materials,
                                           out Dictionary<int, Point3D> nodes, out List<int> supportPoints)
        {
            materials = new List<BladedMaterial>();
            nodes = new Dictionary<int, Point3D>();
            supportPoints = new List<int>();
            if (string.IsNullOrEmpty(projectFile) || !File.Exists(projectFile))
            {
                return false;
            }

            var members = new List<string[]>();
            foreach (string line in File.ReadLines(projectFile))
            {
                string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length < 2)
                {
                    continue;
                }

                switch (words[0].ToUpperInvariant())
                {
                    case "NODE" when words.Length >= 5:
                        nodes[Int(words[1])] = new Point3D(Number(words[2]), Number(words[3]), Number(words[4]));
                        break;
                    case "MEMBER" when words.Length >= 4:
                        members.Add(words);
                        break;
                    case "MATERIAL" when words.Length >= 5:
                        materials.Add(new BladedMaterial { Name = words[1], YoungsModulus = Number(words[2]), ShearModulus = Number(words[3]), Density = Number(words[4]) });
                        break;
                    case "SUPPORT":
                        supportPoints.Add(Int(words[1]));
                        break;
                    default:
                        variables.Add(line.Trim());
                        break;
                }
            }

            foreach (string[] member in members)
            {
                int start = Int(member[2]);
                int end = Int(member[3]);
                if (!nodes.ContainsKey(start) || !nodes.ContainsKey(end))
                {
                    throw new InvalidDataException($"Member {member[1]} of {Path.GetFileName(projectFile)} refers to a node that is not defined.");
                }

                beams.Add(new Beam
                {
                    Number = Int(member[1]),
                    StartNodeNumber = start,
                    EndNodeNumber = end,
                    StartNode = nodes[start],
                    EndNode = nodes[end],
                    MaterialName = member.Length > 4 ? member[4] : null
                });
            }

            return beams.Any();
        }

        /// <summary>
        /// The loads at one member end of a Bladed run, time first and then Fx, Fy, Fz, Mx, My,
        /// Mz; null when the run has no such member end.
        /// </summary>
        public static List<double[]> ReadMemberEndLoads(string loadFile, int member, int end)
        {
            Run run = ResultsApi.GetRun(Path.GetDirectoryName(Path.GetFullPath(loadFile)), Path.GetFileNameWithoutExtension(loadFile));
            if (run == null)
            {
                throw new FileNotFoundException("No Bladed run found for " + loadFile, loadFile);
            }

            // The variables of the group are named in the VARIAB line of its header.
            List<string> variableNames = GetHeaderValues(loadFile, "VARIAB");
            string[] componentVariables = LoadComponents
                .Select(c => variableNames.FirstOrDefault(n => n.EndsWith(c, StringComparison.OrdinalIgnoreCase)))
                .ToArray();
            if (componentVariables.Any(v => v == null))
            {
                throw new InvalidDataException($"The Bladed run {Path.GetFileNameWithoutExtension(loadFile)} has no {string.Join(", ", LoadComponents)} member loads.");
            }

            if (member < 1 || end < 1 || end > 2 || ((member - 1) * 2) + (end - 1) >= GetSecondaryCount(loadFile))
            {
                return null;
            }

            bool doublePrecision = string.Equals(GetHeaderValues(loadFile, "FORMAT").FirstOrDefault(), "R*8", StringComparison.OrdinalIgnoreCase);
            uint index = (uint)(((member - 1) * 2) + (end - 1));
            var columns = new List<double[]>();
            double[] times = ToArray(doublePrecision
                ? run.GetVariable2D_Float64(componentVariables[0]).GetIndependentVariable(IndependentVariableId.Primary).GetValuesAsNumber()
                : run.GetVariable2D_Float32(componentVariables[0]).GetIndependentVariable(IndependentVariableId.Primary).GetValuesAsNumber());
            foreach (string name in componentVariables)
            {
                columns.Add(doublePrecision
                    ? ToArray(run.GetVariable2D_Float64(name).GetDataAtIndex(index))
                    : ToArray(run.GetVariable2D_Float32(name).GetDataAtIndex(index)));
            }

            return Enumerable.Range(0, columns[0].Length)
                .Select(i => new[] { times[i] }.Concat(columns.Select(c => c[i])).ToArray())
                .ToList();
        }

        /// <summary>
        /// The values of a keyword line of the header (.%NN) of a Bladed data file (.$NN).
        /// </summary>
        public static List<string> GetHeaderValues(string dataFile, string keyword)
        {
            string header = GetHeaderFile(dataFile);
            if (!File.Exists(header))
            {
                return new List<string>();
            }

            string line = File.ReadLines(header).FirstOrDefault(l => l.Trim().StartsWith(keyword + " ", StringComparison.OrdinalIgnoreCase) || l.Trim().StartsWith(keyword + "\t", StringComparison.OrdinalIgnoreCase));
            if (line == null)
            {
                return new List<string>();
            }

            // Text in single quotes is one value.
            return Regex.Matches(line.Trim(), @"'([^']*)'|(\S+)").Skip(1)
                .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value)
                .ToList();
        }

        /// <summary>
        /// "run1.$25" gives "run1.%25".
        /// </summary>
        public static string GetHeaderFile(string dataFile)
        {
            string extension = Path.GetExtension(dataFile);
            return extension.StartsWith(".$", StringComparison.Ordinal) ? Path.ChangeExtension(dataFile, ".%" + extension.Substring(2)) : dataFile;
        }

        /// <summary>
        /// Number of entries on the secondary axis of a 2D (NDIMENS 3) data file; 1 for 1D.
        /// </summary>
        public static int GetSecondaryCount(string dataFile)
        {
            List<string> dimensions = GetHeaderValues(dataFile, "DIMENS");
            return dimensions.Count == 3 ? Int(dimensions[1]) : 1;
        }

        private static double[] ToArray(VectorOfFloat values)
        {
            return Enumerable.Range(0, values.Count).Select(i => (double)values[i]).ToArray();
        }

        private static double[] ToArray(VectorOfDouble values)
        {
            return Enumerable.Range(0, values.Count).Select(i => values[i]).ToArray();
        }

        private static int Int(string text) => int.Parse(text, CultureInfo.InvariantCulture);

        private static double Number(string text) => double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
    }
}
