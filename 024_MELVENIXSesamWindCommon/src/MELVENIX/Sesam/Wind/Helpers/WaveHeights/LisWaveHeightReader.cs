using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace MELVENIX.Sesam.Wind.Helpers.WaveHeights
{
    public static class LisWaveHeightReader
    {
        private static readonly Regex SurfaceElevation = new Regex(@"surface elevation\s+(?<value>[-+]?[0-9]*\.?[0-9]+(?:[eE][-+]?[0-9]+)?)", RegexOptions.IgnoreCase);

        /// <summary>
        /// The wave heights (surface elevation above the still water level) of the time steps that
        /// WAJAC.LIS lists, one line per time step ("Load case 1: time 0 s, surface elevation
        /// 1.25 m"), in the order of the listing. A trough cannot go below the sea floor, so an
        /// elevation below -<paramref name="depth"/> is taken as -<paramref name="depth"/>.
        /// </summary>
        public static List<double> GetListOfWaveHeights(string lisFile, double depth)
        {
            var heights = new List<double>();
            foreach (string line in System.IO.File.ReadLines(lisFile))
            {
                Match match = SurfaceElevation.Match(line);
                if (match.Success)
                {
                    double elevation = double.Parse(match.Groups["value"].Value, NumberStyles.Float, CultureInfo.InvariantCulture);
                    heights.Add(System.Math.Max(elevation, -depth));
                }
            }

            if (heights.Count == 0)
            {
                throw new InvalidDataException($"No surface elevations found in {lisFile}");
            }

            return heights;
        }
    }
}
