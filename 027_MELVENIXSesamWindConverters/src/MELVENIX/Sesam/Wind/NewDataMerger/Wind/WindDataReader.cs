using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.NewDataMerger.Validation;

namespace MELVENIX.Sesam.Wind.NewDataMerger.Wind
{
    /// <summary>
    /// Reads wind (.wind), interface load (.interface) and interface displacement (.interfaceDisp)
    /// files. Lines starting with '#' are comments and empty lines are skipped; every other line
    /// holds numbers separated by blanks, tabs, commas or semicolons:
    /// [node id] time Fx Fy Fz Mx My Mz (for displacements: time Ux Uy Uz Rx Ry Rz).
    /// The node id column is there only when the file gives loads in several nodes; node ids
    /// are internal node numbers of the structure.
    /// </summary>
    public static class WindDataReader
    {
        /// <summary>
        /// Forces and moments (or displacements and rotations) per row.
        /// </summary>
        public const int NumberOfComponents = 6;

        private static readonly char[] Separators = { ' ', '\t', ',', ';' };

        /// <summary>
        /// The rows of the file per node: time first, then the six components multiplied by
        /// <paramref name="scaleFactor"/>. Without node ids in the file every row belongs to
        /// <paramref name="interfaceNodeId"/>. Lines that cannot be used are reported in
        /// <paramref name="errors"/> and left out; times must increase per node.
        /// </summary>
        public static Dictionary<int, List<double[]>> ReadAndGroupCardsByNodeId(int interfaceNodeId, double scaleFactor, string file, bool nodeIdsInFile, bool isDisplacement,
                                                                                List<LoadsValidationError> errors)
        {
            var result = new Dictionary<int, List<double[]>>();
            int leadingColumns = nodeIdsInFile ? 1 : 0;
            int expectedColumns = leadingColumns + 1 + NumberOfComponents;
            string columns = (nodeIdsInFile ? "node id, " : string.Empty) + (isDisplacement ? "time, Ux, Uy, Uz, Rx, Ry, Rz" : "time, Fx, Fy, Fz, Mx, My, Mz");

            foreach ((int lineNumber, double[] values) in ReadRows(file, errors))
            {
                if (values.Length != expectedColumns)
                {
                    errors.Add(new LoadsValidationError(file, lineNumber, $"Expected {expectedColumns} values ({columns}), found {values.Length}."));
                    continue;
                }

                int nodeId = interfaceNodeId;
                if (nodeIdsInFile)
                {
                    if (values[0] < 1 || Math.Abs(values[0] - Math.Round(values[0])) > 0)
                    {
                        errors.Add(new LoadsValidationError(file, lineNumber, $"The node id {values[0].ToString(CultureInfo.InvariantCulture)} is not a positive whole number."));
                        continue;
                    }

                    nodeId = (int)values[0];
                }

                var row = new double[1 + NumberOfComponents];
                row[0] = values[leadingColumns];
                for (int i = 0; i < NumberOfComponents; i++)
                {
                    row[i + 1] = values[leadingColumns + 1 + i] * scaleFactor;
                }

                if (!result.TryGetValue(nodeId, out List<double[]> rows))
                {
                    rows = new List<double[]>();
                    result.Add(nodeId, rows);
                }

                if (rows.Count > 0 && row[0] <= rows[rows.Count - 1][0])
                {
                    errors.Add(new LoadsValidationError(file, lineNumber, $"The time {row[0].ToString(CultureInfo.InvariantCulture)} does not follow the time {rows[rows.Count - 1][0].ToString(CultureInfo.InvariantCulture)} of the line before for node {nodeId}."));
                    continue;
                }

                rows.Add(row);
            }

            if (result.Count == 0 && errors.Count == 0)
            {
                errors.Add(new LoadsValidationError(file, 0, "The file holds no " + (isDisplacement ? "displacements." : "loads.")));
            }

            return result;
        }

        /// <summary>
        /// The simulation length (last time minus first time) and the time increment (between the
        /// first two rows) of a time series file whose first column is the time, both rounded to
        /// <paramref name="decimals"/>. A file that cannot be read or has fewer than two rows
        /// throws a WindDataException.
        /// </summary>
        public static (double simulationLength, double increment) GetSimulationLengthAndIncrement(string file, int decimals)
        {
            var errors = new List<LoadsValidationError>();
            List<(int lineNumber, double[] values)> rows = ReadRows(file, errors);
            if (errors.Count > 0 || rows.Count < 2)
            {
                throw new WindDataException($"The time series '{file}' cannot be read: " + (errors.Count > 0 ? errors[0].ToString() : "it has fewer than two rows."));
            }

            double first = rows[0].values[0];
            double simulationLength = rows[rows.Count - 1].values[0] - first;
            double increment = rows[1].values[0] - first;
            return (Math.Round(simulationLength, decimals), Math.Round(increment, decimals));
        }

        /// <summary>
        /// The numeric lines of a data file with their line numbers; a missing file or a value that
        /// is not a number is reported in <paramref name="errors"/>.
        /// </summary>
        internal static List<(int lineNumber, double[] values)> ReadRows(string file, List<LoadsValidationError> errors)
        {
            var rows = new List<(int, double[])>();
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
            {
                errors.Add(new LoadsValidationError(file, 0, "The file does not exist."));
                return rows;
            }

            int lineNumber = 0;
            foreach (string line in File.ReadLines(file))
            {
                lineNumber++;
                string trimmed = line.Trim();
                if (trimmed.Length == 0 || trimmed.StartsWith("#", StringComparison.Ordinal))
                {
                    continue;
                }

                string[] tokens = trimmed.Split(Separators, StringSplitOptions.RemoveEmptyEntries);
                var values = new double[tokens.Length];
                string notANumber = null;
                for (int i = 0; i < tokens.Length && notANumber == null; i++)
                {
                    if (!double.TryParse(tokens[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
                    {
                        notANumber = tokens[i];
                    }
                }

                if (notANumber != null)
                {
                    errors.Add(new LoadsValidationError(file, lineNumber, $"'{notANumber}' is not a number."));
                    continue;
                }

                rows.Add((lineNumber, values));
            }

            return rows;
        }

        /// <summary>
        /// The components of <paramref name="rows"/> (time first) linearly interpolated at
        /// <paramref name="time"/>; a time outside the rows throws a WindDataException.
        /// </summary>
        internal static double[] Interpolate(List<double[]> rows, double time, string description)
        {
            const double tolerance = 1e-9;
            double first = rows[0][0];
            double last = rows[rows.Count - 1][0];
            if (time < first - tolerance || time > last + tolerance)
            {
                throw new WindDataException(FormattableString.Invariant($"The {description} covers the time {first} to {last}, but the analysis needs the time {time}."));
            }

            int upper = rows.FindIndex(r => r[0] >= time - tolerance);
            if (upper <= 0 || Math.Abs(rows[upper][0] - time) <= tolerance)
            {
                return rows[Math.Max(upper, 0)].Skip(1).ToArray();
            }

            double[] before = rows[upper - 1];
            double[] after = rows[upper];
            double weight = (time - before[0]) / (after[0] - before[0]);
            return before.Skip(1).Select((value, i) => value + (weight * (after[i + 1] - value))).ToArray();
        }
    }
}
