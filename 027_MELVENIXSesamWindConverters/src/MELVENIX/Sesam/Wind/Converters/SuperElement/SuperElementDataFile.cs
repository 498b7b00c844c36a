using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using MELVENIX.Sesam.SifApi.Core;
using MELVENIX.Sesam.Wind.Converters.SuperElement.Helpers;
using MELVENIX.Sesam.Wind.Helpers.FEMFile;

namespace MELVENIX.Sesam.Wind.Converters.SuperElement
{
    /// <summary>
    /// Writes the superelement of a Sestra reduction for a turbine tool: the retained nodes (the
    /// nodes of the structure file with a superelement BNBCD fix code) with their coordinates, and
    /// the reduced stiffness, mass and (on request) damping matrices Sestra printed.
    /// </summary>
    public class SuperElementDataFile
    {
        private readonly MfileHelper mfileHelper;

        public SuperElementDataFile(MfileHelper mfileHelper)
        {
            this.mfileHelper = mfileHelper;
        }

        /// <summary>
        /// The name of the superelement file of a load case row: the structure file prefix, the
        /// project annotations and the combination values joined by '_', characters not allowed
        /// in a file name replaced by '-', then the extension. The unique id is not used, so
        /// reruns of a row overwrite their file.
        /// </summary>
        public static string GetSuperelementFileName(string uniqueId, string name, string structureFile, int rowNumber, double windSpeed, double yawError, double windDirection,
                                                     double mainWaveDirection, double waveSeed, string seaStateDescription, string projectNameAnnotation,
                                                     string projectPositionAnnotation, string projectAdditionalAnnotation, string extension)
        {
            string Number(double value) => value.ToString(CultureInfo.InvariantCulture);
            var parts = new List<string>
            {
                Path.GetFileNameWithoutExtension(structureFile ?? string.Empty),
                projectNameAnnotation,
                projectPositionAnnotation,
                "Row" + rowNumber.ToString(CultureInfo.InvariantCulture),
                name,
                "WS" + Number(windSpeed),
                "Yaw" + Number(yawError),
                "WD" + Number(windDirection),
                "MWD" + Number(mainWaveDirection),
                "Seed" + Number(waveSeed),
                seaStateDescription,
                projectAdditionalAnnotation
            };
            string fileName = string.Join("_", parts.Where(p => !string.IsNullOrWhiteSpace(p)).Select(p => p.Trim()));
            fileName = Path.GetInvalidFileNameChars().Aggregate(fileName, (current, c) => current.Replace(c, '-'));
            return fileName + extension;
        }

        /// <summary>
        /// Superelement file for BHawC (Siemens format); a non-zero gravity adds the gravity load
        /// vector (mass matrix times -gravity in every z direction).
        /// </summary>
        public void ConvertToSiemensFormat(string sFile, string sescan, string outputFile, string format, string prefix, bool calculateDamping, double gravity,
                                           double belowMud, SignatureProvider signature)
        {
            Write(sFile, sescan, outputFile, format, prefix, calculateDamping, signature, (writer, mass) =>
            {
                writer.WriteLine("BELOW MUD " + belowMud.ToString(CultureInfo.InvariantCulture));
                if (gravity != 0.0)
                {
                    writer.WriteLine("GRAVITY " + gravity.ToString(CultureInfo.InvariantCulture));
                    writer.WriteLine("GRAVITY LOAD VECTOR " + mass.GetLength(0).ToString(CultureInfo.InvariantCulture));
                    writer.WriteLine(MfileHelper.FormatNumbers(GravityLoads(mass, gravity)));
                }
            });
        }

        /// <summary>
        /// Superelement file for Bladed.
        /// </summary>
        public void ConvertToBladedFormat(string sFile, string sescan, string outputFile, string format, string prefix, bool calculateDamping, SignatureProvider signature)
        {
            Write(sFile, sescan, outputFile, format, prefix, calculateDamping, signature, (writer, mass) => { });
        }

        /// <summary>
        /// The retained nodes of the structure file: internal number and x, y, z.
        /// </summary>
        internal static List<double[]> GetRetainedNodes(string sFile)
        {
            List<ISifData> cards = Cards.ReadCardsFromFile(sFile);
            Dictionary<double, ISifData> coordinates = Cards.GetCardsWithName(cards, "GCOORD").GroupBy(c => c[0]).ToDictionary(g => g.Key, g => g.First());
            return Cards.GetBnbcdCards(cards, Cards.SuperelementFixCode)
                .Select(b => b[0])
                .Distinct()
                .Select(n => coordinates.TryGetValue(n, out ISifData c) ? new[] { n, c[1], c[2], c[3] } : new[] { n, 0.0, 0.0, 0.0 })
                .ToList();
        }

        internal static void WriteHeader(TextWriter writer, string sFile, string format, string prefix, SignatureProvider signature)
        {
            writer.WriteLine("# " + signature?.GetSignature());
            writer.WriteLine($"# Superelement in {format} format from {Path.GetFileName(sFile)}");
            writer.WriteLine("PREFIX " + prefix);
            List<double[]> nodes = GetRetainedNodes(sFile);
            writer.WriteLine("RETAINED NODES " + nodes.Count.ToString(CultureInfo.InvariantCulture));
            foreach (double[] node in nodes)
            {
                writer.WriteLine(MfileHelper.FormatNumbers(node));
            }
        }

        private void Write(string sFile, string sescan, string outputFile, string format, string prefix, bool calculateDamping, SignatureProvider signature,
                           Action<TextWriter, double[,]> writeFormatSpecific)
        {
            double[,] stiffness = mfileHelper.ReadMatrix(sescan, MfileHelper.Stiffness) ?? throw new InvalidDataException("No stiffness matrix in " + sescan);
            double[,] mass = mfileHelper.ReadMatrix(sescan, MfileHelper.Mass) ?? throw new InvalidDataException("No mass matrix in " + sescan);
            double[,] damping = calculateDamping ? mfileHelper.ReadMatrix(sescan, MfileHelper.Damping) ?? throw new InvalidDataException("No damping matrix in " + sescan) : null;

            using (var writer = new StreamWriter(outputFile))
            {
                WriteHeader(writer, sFile, format, prefix, signature);
                writeFormatSpecific(writer, mass);
                mfileHelper.WriteMatrix(writer, MfileHelper.Stiffness, stiffness);
                mfileHelper.WriteMatrix(writer, MfileHelper.Mass, mass);
                if (damping != null)
                {
                    mfileHelper.WriteMatrix(writer, MfileHelper.Damping, damping);
                }
            }
        }

        private static IEnumerable<double> GravityLoads(double[,] mass, double gravity)
        {
            int size = mass.GetLength(0);
            // Degrees of freedom come 6 per node, z is the third.
            return Enumerable.Range(0, size).Select(row => Enumerable.Range(0, size).Where(column => column % 6 == 2).Sum(column => mass[row, column] * -gravity));
        }
    }
}
