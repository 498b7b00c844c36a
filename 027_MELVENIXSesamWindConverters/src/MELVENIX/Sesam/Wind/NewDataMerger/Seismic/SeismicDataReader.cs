using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MELVENIX.Sesam.Wind.Helpers.FEMFile;
using MELVENIX.Sesam.Wind.NewDataMerger.Validation;
using MELVENIX.Sesam.Wind.NewDataMerger.Wind;

namespace MELVENIX.Sesam.Wind.NewDataMerger.Seismic
{
    /// <summary>
    /// Reads seismic acceleration (.quakeAcc) and displacement (.quakeDisp) files. Comments and
    /// separators are as in wind files (see WindDataReader); a line holds
    /// [node id | z level] time X Y Z [RX RY RZ]: three translations, optionally followed by three
    /// rotations. The first column is there when the configuration says the file holds node ids
    /// or z levels.
    /// </summary>
    public static class SeismicDataReader
    {
        /// <summary>
        /// The rows of the file per node, time first and then six values (missing rotations are 0).
        /// Node ids of the file are internal node numbers. A file with z levels gives, with
        /// <paramref name="mapZLevelsToNodes"/>, the data of the nearest z level for every node of
        /// InternalNodeNumbersToApplySeismicLoadsTo (z from the structure file), otherwise the
        /// z levels numbered 1, 2, ... from the lowest. A file without either applies to all nodes
        /// of InternalNodeNumbersToApplySeismicLoadsTo, or to key 0 when none is given.
        /// </summary>
        public static Dictionary<int, List<double[]>> ReadAndGroupCardsByNodeOrZLevelId(SeismicDataConfiguration configuration, bool isAcceleration, bool mapZLevelsToNodes,
                                                                                     List<LoadsValidationError> errors)
        {
            string file = isAcceleration ? configuration.SeismicAccelerationDataFile : configuration.SeismicDisplacementDataFile;
            bool hasFirstColumn = configuration.NodeIdsInSeismicFile || configuration.ZLevelsInInSeismicFile;
            int leadingColumns = hasFirstColumn ? 1 : 0;
            var byFirstColumn = new Dictionary<double, List<double[]>>();

            foreach ((int lineNumber, double[] values) in WindDataReader.ReadRows(file, errors))
            {
                int components = values.Length - leadingColumns - 1;
                if (components != 3 && components != WindDataReader.NumberOfComponents)
                {
                    errors.Add(new LoadsValidationError(file, lineNumber, $"Expected {leadingColumns + 4} or {leadingColumns + 7} values ({Columns(configuration)}time, X, Y, Z and optionally RX, RY, RZ), found {values.Length}."));
                    continue;
                }

                double key = hasFirstColumn ? values[0] : 0.0;
                if (configuration.NodeIdsInSeismicFile && (key < 1 || Math.Abs(key - Math.Round(key)) > 0))
                {
                    errors.Add(new LoadsValidationError(file, lineNumber, $"The node id {key.ToString(CultureInfo.InvariantCulture)} is not a positive whole number."));
                    continue;
                }

                var row = new double[1 + WindDataReader.NumberOfComponents];
                Array.Copy(values, leadingColumns, row, 0, values.Length - leadingColumns);
                if (!byFirstColumn.TryGetValue(key, out List<double[]> rows))
                {
                    rows = new List<double[]>();
                    byFirstColumn.Add(key, rows);
                }

                if (rows.Count > 0 && row[0] <= rows[rows.Count - 1][0])
                {
                    errors.Add(new LoadsValidationError(file, lineNumber, $"The time {row[0].ToString(CultureInfo.InvariantCulture)} does not follow the time {rows[rows.Count - 1][0].ToString(CultureInfo.InvariantCulture)} of the line before."));
                    continue;
                }

                rows.Add(row);
            }

            if (byFirstColumn.Count == 0 && errors.Count == 0)
            {
                errors.Add(new LoadsValidationError(file, 0, "The file holds no seismic data."));
            }

            List<int> nodes = configuration.InternalNodeNumbersToApplySeismicLoadsTo ?? new List<int>();
            if (configuration.NodeIdsInSeismicFile)
            {
                return byFirstColumn.ToDictionary(k => (int)k.Key, k => k.Value);
            }

            if (configuration.ZLevelsInInSeismicFile)
            {
                List<double> zLevels = byFirstColumn.Keys.OrderBy(z => z).ToList();
                if (!mapZLevelsToNodes || zLevels.Count == 0)
                {
                    return zLevels.Select((z, i) => (i, z)).ToDictionary(l => l.i + 1, l => byFirstColumn[l.z]);
                }

                Dictionary<int, double> nodeZ = Cards.GetCardsWithName(Cards.ReadCardsFromFile(configuration.StructureFilePath), "GCOORD")
                    .GroupBy(c => Convert.ToInt32(c[0]))
                    .ToDictionary(g => g.Key, g => g.First()[3]);
                return nodes.Where(nodeZ.ContainsKey)
                    .ToDictionary(n => n, n => byFirstColumn[zLevels.OrderBy(z => Math.Abs(z - nodeZ[n])).First()]);
            }

            if (!byFirstColumn.TryGetValue(0.0, out List<double[]> allNodes))
            {
                return new Dictionary<int, List<double[]>>();
            }

            return nodes.Any() ? nodes.Distinct().ToDictionary(n => n, n => allNodes) : new Dictionary<int, List<double[]>> { { 0, allNodes } };
        }

        private static string Columns(SeismicDataConfiguration configuration)
        {
            return configuration.NodeIdsInSeismicFile ? "node id, " : configuration.ZLevelsInInSeismicFile ? "z level, " : string.Empty;
        }
    }
}
