using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace MELVENIX.Sesam.Wind.Helpers.WaveHeights
{
    public static class SerWaveHeightReader
    {
        /// <summary>
        /// The wave heights (surface elevation) of the post-processing series file of Wajac: a
        /// line per time step with the time and the elevation, separated by blanks, tabs or commas.
        /// Lines that do not start with two numbers (headers, comments) are skipped.
        /// </summary>
        public static List<double> GetListOfWaveHeights(string serFile)
        {
            var heights = new List<double>();
            foreach (string line in System.IO.File.ReadLines(serFile))
            {
                string[] fields = line.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length >= 2
                    && double.TryParse(fields[0], NumberStyles.Float, CultureInfo.InvariantCulture, out _)
                    && double.TryParse(fields[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double elevation))
                {
                    heights.Add(elevation);
                }
            }

            if (heights.Count == 0)
            {
                throw new InvalidDataException($"No wave heights found in {serFile}");
            }

            return heights;
        }
    }
}
