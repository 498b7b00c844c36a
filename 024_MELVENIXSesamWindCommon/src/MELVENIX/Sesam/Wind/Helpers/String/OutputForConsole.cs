using System;
using System.Globalization;
using System.Linq;
using System.Text;
using SesamWindModel;

namespace MELVENIX.Sesam.Wind.Helpers.String
{
    /// <summary>
    /// Text for the console and the log in command-line runs.
    /// </summary>
    public static class OutputForConsole
    {
        /// <summary>
        /// One line per selected combination (name, progress in percent, analysis state, job
        /// status), at most <paramref name="noOfRuns"/> lines, then a line telling how many more
        /// combinations are selected.
        /// </summary>
        public static string GetStatusListOfSelectedCombinations(SesamWindExtensionSetUp model, int noOfRuns)
        {
            var selected = (model?.WaveWindCombination ?? Array.Empty<SesamWindExtensionSetUpWaveWindCombination>())
                .Where(c => c.Selected)
                .ToList();
            var text = new StringBuilder();
            foreach (var combination in selected.Take(noOfRuns))
            {
                text.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0,-30} {1,5:0}% {2,-10} {3}",
                    combination.Name, combination.Progress, combination.AnalysisState, combination.JobStatus));
            }

            if (selected.Count > noOfRuns)
            {
                text.AppendLine($"... and {selected.Count - noOfRuns} more selected load case{Formatting.PluralS(selected.Count - noOfRuns)}.");
            }

            return text.ToString();
        }
    }
}
