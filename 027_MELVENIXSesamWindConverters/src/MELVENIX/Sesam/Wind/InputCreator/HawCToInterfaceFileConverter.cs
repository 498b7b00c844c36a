/*
 * Converts each file that matches the pattern directly in the source folder, in ordinal name
 * order, on a background task. ReadRows turns the file's numeric lines into rows of time and six
 * load components, and InterfaceFile.Write writes them with a one-line note naming the source
 * file. A file that fails with an I/O, access or data error is reported and counted as not
 * converted, and the remaining files still run. The task returns all messages with both counts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MELVENIX.Sesam.Wind.Converters.BHawCToWind;

namespace MELVENIX.Sesam.Wind.InputCreator
{
    /// <summary>
    /// Converts HawC (HAWC2) result files, one time step per line, into interface load files
    /// ("run1.dat" gives "run1.interface" in the target folder). Columns are numbered from 0.
    /// A component that is fixed takes its factor as a constant value; any other is its column
    /// times its factor. Horizontal pairs (Fx, Fy and Mx, My) whose both components come from
    /// columns are turned about the vertical axis by the wind direction column (degrees). Every
    /// line must reach the wind force column as well.
    /// </summary>
    public static class HawCToInterfaceFileConverter
    {
        public static Task<(List<string> messages, int numberOfConvertedFiles, int numberOfNotConvertedFiles)> ConvertToInterfaceFile(
            string sourceFolder, string targetFolder, string searchPattern, int onlyTakeEveryNthTimestep, int timeColumn, int windDirectionColumn, int windForceColumn,
            bool fxIsFixed, double fxFactor, int fxColumn, bool fyIsFixed, double fyFactor, int fyColumn, bool fzIsFixed, double fzFactor, int fzColumn,
            bool mxIsFixed, double mxFactor, int mxColumn, bool myIsFixed, double myFactor, int myColumn, bool mzIsFixed, double mzFactor, int mzColumn,
            char[] separators)
        {
            // The three arrays share the order Fx, Fy, Fz, Mx, My, Mz; ReadRows relies on this
            // order for its indexes and for the pairs it rotates.
            var isFixed = new[] { fxIsFixed, fyIsFixed, fzIsFixed, mxIsFixed, myIsFixed, mzIsFixed };
            var factors = new[] { fxFactor, fyFactor, fzFactor, mxFactor, myFactor, mzFactor };
            var columns = new[] { fxColumn, fyColumn, fzColumn, mxColumn, myColumn, mzColumn };

            return Task.Run(() =>
            {
                var messages = new List<string>();
                int converted = 0;
                int notConverted = 0;
                foreach (string file in Directory.GetFiles(sourceFolder, searchPattern, SearchOption.TopDirectoryOnly).OrderBy(f => f, StringComparer.Ordinal))
                {
                    string target = Path.Combine(targetFolder, Path.GetFileNameWithoutExtension(file) + ".interface");
                    try
                    {
                        // A step interval of 0 or less is raised to 1, which takes every time step
                        // and keeps the modulo in ReadRows from dividing by zero.
                        List<double[]> rows = ReadRows(file, separators, Math.Max(onlyTakeEveryNthTimestep, 1), timeColumn, windDirectionColumn, windForceColumn, isFixed, factors, columns);
                        InterfaceFile.Write(target, new[] { "Converted from HawC file " + Path.GetFileName(file) }, rows);
                        messages.Add($"Converted {file} to {target}");
                        converted++;
                    }
                    catch (Exception e) when (e is IOException || e is InvalidDataException || e is UnauthorizedAccessException)
                    {
                        messages.Add($"Could not convert {file}: {e.Message}");
                        notConverted++;
                    }
                }

                return (messages, converted, notConverted);
            });
        }

        private static List<double[]> ReadRows(string file, char[] separators, int everyNth, int timeColumn, int windDirectionColumn, int windForceColumn,
                                               bool[] isFixed, double[] factors, int[] columns)
        {
            // The highest column any kept line must reach; columns of fixed components are left
            // out because they are never read. Example: time 0, direction 5, force 6 and Fx to Mz
            // in 10 to 15 with Mz fixed gives 14.
            int lastColumn = new[] { timeColumn, windDirectionColumn, windForceColumn }.Concat(columns.Where((c, i) => !isFixed[i])).Max();
            var rows = new List<double[]>();
            int dataLine = 0;
            int lineNumber = 0;
            foreach (string line in File.ReadLines(file))
            {
                lineNumber++;
                string[] tokens = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                // Header lines do not start with a number.
                if (tokens.Length == 0 || !double.TryParse(tokens[0], NumberStyles.Float, CultureInfo.InvariantCulture, out _))
                {
                    continue;
                }

                if (dataLine++ % everyNth != 0)
                {
                    continue;
                }

                // Lines that are skipped are not checked, so a short line that is not kept does
                // not stop the file.
                if (tokens.Length <= lastColumn)
                {
                    throw new InvalidDataException($"line {lineNumber} has {tokens.Length} columns, column {lastColumn} is needed");
                }

                double Value(int column) => double.TryParse(tokens[column], NumberStyles.Float, CultureInfo.InvariantCulture, out double v)
                    ? v
                    : throw new InvalidDataException($"line {lineNumber}: '{tokens[column]}' is not a number");

                // Row layout: time, then Fx, Fy, Fz, Mx, My, Mz scaled by their factors.
                var row = new double[7];
                row[0] = Value(timeColumn);
                for (int i = 0; i < 6; i++)
                {
                    row[i + 1] = isFixed[i] ? factors[i] : Value(columns[i]) * factors[i];
                }

                // The wind direction is given in degrees, and it is read even when no pair is
                // rotated.
                double angle = Value(windDirectionColumn) * Math.PI / 180.0;
                // x = 0 rotates Fx, Fy (row[1], row[2]) and x = 3 rotates Mx, My (row[4], row[5]);
                // a pair with a fixed component is left as it is.
                foreach (int x in new[] { 0, 3 })
                {
                    if (!isFixed[x] && !isFixed[x + 1])
                    {
                        double valueX = row[x + 1];
                        double valueY = row[x + 2];
                        // Counterclockwise rotation about z: at 90 degrees, (1, 0) becomes (0, 1).
                        row[x + 1] = (valueX * Math.Cos(angle)) - (valueY * Math.Sin(angle));
                        row[x + 2] = (valueX * Math.Sin(angle)) + (valueY * Math.Cos(angle));
                    }
                }

                rows.Add(row);
            }

            // A file with no kept lines is reported as not converted instead of giving an empty
            // interface file.
            if (rows.Count == 0)
            {
                throw new InvalidDataException("the file holds no time steps");
            }

            return rows;
        }
    }
}
