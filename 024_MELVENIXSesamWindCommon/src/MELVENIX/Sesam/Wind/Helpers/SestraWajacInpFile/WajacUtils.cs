using System;
using System.IO;
using System.Linq;
using MELVENIX.Sesam.Wind.Common;

namespace MELVENIX.Sesam.Wind.Helpers.SestraWajacInpFile
{
    /// <summary>
    /// What a Wajac input file asks for, read from the commands that start its lines: SEA for a
    /// regular wave, WCGEN for a constrained wave, SLAM and SLAP for impact (slamming) loads.
    /// Lines starting with % or C are comments.
    /// </summary>
    public static class WajacUtils
    {
        public static (WajacWaveType waveType, bool isImpactLoadsRequested) GetWajacInputSpecification(string wajacInputFile)
        {
            return (GetWaveType(wajacInputFile), IsImpactLoadsRequested(wajacInputFile));
        }

        /// <summary>
        /// Constrained when a WCGEN command is given, else regular with a SEA command, else
        /// regular or irregular (a spectrum).
        /// </summary>
        public static WajacWaveType GetWaveType(string wajacInputFile)
        {
            var commands = Commands(wajacInputFile);
            if (commands.Contains("WCGEN"))
            {
                return WajacWaveType.Constrained;
            }

            return commands.Contains("SEA") ? WajacWaveType.Regular : WajacWaveType.RegularOrIrregular;
        }

        public static bool IsImpactLoadsRequested(string wajacInputFile)
        {
            var commands = Commands(wajacInputFile);
            return commands.Contains("SLAM") || commands.Contains("SLAP");
        }

        private static string[] Commands(string wajacInputFile)
        {
            return System.IO.File.ReadAllLines(wajacInputFile)
                .Select(l => l.TrimStart())
                .Where(l => l.Length > 0 && !l.StartsWith("%") && !l.StartsWith("C ", StringComparison.Ordinal))
                .Select(l => l.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)[0].ToUpperInvariant())
                .ToArray();
        }
    }
}
