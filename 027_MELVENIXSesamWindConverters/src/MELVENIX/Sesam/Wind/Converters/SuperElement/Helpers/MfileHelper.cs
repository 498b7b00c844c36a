using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace MELVENIX.Sesam.Wind.Converters.SuperElement.Helpers
{
    /// <summary>
    /// Reads the reduced superelement matrices and load vectors Sestra prints for the retained
    /// degrees of freedom (6 per retained node: x, y, z, rx, ry, rz), and writes matrices. A block
    /// starts with a title line and is followed by its numbers:
    /// "STIFFNESS MATRIX n", "MASS MATRIX n", "DAMPING MATRIX n": n lines of n numbers;
    /// "LOAD VECTOR loadcase n": one line of n numbers.
    /// </summary>
    public class MfileHelper
    {
        public const string Stiffness = "STIFFNESS MATRIX";

        public const string Mass = "MASS MATRIX";

        public const string Damping = "DAMPING MATRIX";

        public const string LoadVector = "LOAD VECTOR";

        /// <summary>
        /// The matrix with the given title; null when the file has none.
        /// </summary>
        public double[,] ReadMatrix(string file, string title)
        {
            List<string> lines = File.ReadAllLines(file).ToList();
            int start = lines.FindIndex(l => l.Trim().StartsWith(title, StringComparison.OrdinalIgnoreCase));
            if (start < 0)
            {
                return null;
            }

            int size = int.Parse(lines[start].Trim().Substring(title.Length).Trim(), CultureInfo.InvariantCulture);
            var matrix = new double[size, size];
            for (int row = 0; row < size; row++)
            {
                double[] values = ParseNumbers(lines[start + 1 + row]);
                if (values.Length != size)
                {
                    throw new InvalidDataException($"{title}: row {row + 1} has {values.Length} values, expected {size}.");
                }

                for (int column = 0; column < size; column++)
                {
                    matrix[row, column] = values[column];
                }
            }

            return matrix;
        }

        /// <summary>
        /// The load vectors of the file by load case number, in file order.
        /// </summary>
        public SortedDictionary<int, double[]> ReadLoadVectors(string file)
        {
            var vectors = new SortedDictionary<int, double[]>();
            string[] lines = File.ReadAllLines(file);
            for (int i = 0; i < lines.Length - 1; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith(LoadVector, StringComparison.OrdinalIgnoreCase))
                {
                    double[] header = ParseNumbers(line.Substring(LoadVector.Length));
                    vectors[(int)header[0]] = ParseNumbers(lines[i + 1]);
                }
            }

            return vectors;
        }

        public void WriteMatrix(TextWriter writer, string title, double[,] matrix)
        {
            int size = matrix.GetLength(0);
            writer.WriteLine($"{title} {size.ToString(CultureInfo.InvariantCulture)}");
            for (int row = 0; row < size; row++)
            {
                writer.WriteLine(FormatNumbers(Enumerable.Range(0, size).Select(column => matrix[row, column])));
            }
        }

        public static string FormatNumbers(IEnumerable<double> values)
        {
            return string.Join(" ", values.Select(v => v.ToString("E8", CultureInfo.InvariantCulture)));
        }

        private static double[] ParseNumbers(string line)
        {
            return line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(t => double.Parse(t, NumberStyles.Float, CultureInfo.InvariantCulture))
                .ToArray();
        }
    }
}
