using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace MELVENIX.Sesam.Wind.Converters.BHawCToWind
{
    /// <summary>
    /// Finds the interface file of a load case among upper-cased file names (as given by
    /// InterfaceFile), by three naming schemes. Each returns the matching upper-cased name, or
    /// null; when several names match, the shortest (then the first in ordinal order) is taken.
    /// </summary>
    public class ConverterHelper
    {
        private static readonly char[] TokenSeparators = { '_', '-', ' ', '.' };

        /// <summary>
        /// BHawC naming: the file name without extension is the load case name, as written by the
        /// BHawC converter ("DLC12_A.dat" gives "DLC12_A.interface").
        /// </summary>
        public string GetBHawCWindThatMatchesLoadCase(BHawCSimplifiedLoadCase loadCase, HashSet<string> fileNamesUpperCased)
        {
            string name = (loadCase.Name ?? string.Empty).Trim().ToUpperInvariant();
            return First(fileNamesUpperCased.Where(f => name.Length > 0 && Path.GetFileNameWithoutExtension(f) == name));
        }

        /// <summary>
        /// Names taken from a dat file: the load case name is one part of the file name between
        /// '_', '-', ' ' or '.' ("RUN3_DLC12_A_SEED1.interface" for "DLC12_A" needs the name as
        /// whole parts).
        /// </summary>
        public string GetWindFromDatFileThatMatchesLoadCase(BHawCSimplifiedLoadCase loadCase, HashSet<string> fileNamesUpperCased)
        {
            string[] nameTokens = (loadCase.Name ?? string.Empty).ToUpperInvariant().Split(TokenSeparators, StringSplitOptions.RemoveEmptyEntries);
            if (nameTokens.Length == 0)
            {
                return null;
            }

            return First(fileNamesUpperCased.Where(f => ContainsSequence(Tokens(f), nameTokens)));
        }

        /// <summary>
        /// Non-BHawC naming: the file name holds the parts WS&lt;wind speed&gt;, WD&lt;wind
        /// direction&gt;, YAW&lt;yaw error&gt;, MWD&lt;main wave direction&gt; and
        /// SEED&lt;wave seed&gt; in any order, numbers as "10" or "10.5".
        /// </summary>
        public string GetNonBHawCWindThatMatchesLoadCase(BHawCSimplifiedLoadCase loadCase, HashSet<string> fileNamesUpperCased)
        {
            string Number(double value) => value.ToString(CultureInfo.InvariantCulture);
            var required = new[]
            {
                "WS" + Number(loadCase.WindSpeed),
                "WD" + Number(loadCase.WindDirection),
                "YAW" + Number(loadCase.YawError),
                "MWD" + Number(loadCase.MainWaveDirection),
                "SEED" + Number(loadCase.WaveSeed)
            };

            // The name is split at '_' only, so that the decimal point of a number stays.
            return First(fileNamesUpperCased.Where(f =>
            {
                string[] parts = Path.GetFileNameWithoutExtension(f).Split('_');
                return required.All(parts.Contains);
            }));
        }

        private static string[] Tokens(string file)
        {
            return Path.GetFileNameWithoutExtension(file).Split(TokenSeparators, StringSplitOptions.RemoveEmptyEntries);
        }

        private static bool ContainsSequence(string[] tokens, string[] sequence)
        {
            for (int start = 0; start + sequence.Length <= tokens.Length; start++)
            {
                if (!sequence.Where((t, i) => tokens[start + i] != t).Any())
                {
                    return true;
                }
            }

            return false;
        }

        private static string First(IEnumerable<string> matches)
        {
            return matches.OrderBy(m => m.Length).ThenBy(m => m, StringComparer.Ordinal).FirstOrDefault();
        }
    }
}
