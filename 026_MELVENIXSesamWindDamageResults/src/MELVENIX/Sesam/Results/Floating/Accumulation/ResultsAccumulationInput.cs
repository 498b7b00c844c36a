using System.Collections.Generic;
using MELVENIX.Sesam.Results.Floating.Core;

namespace MELVENIX.Sesam.Results.Floating.Accumulation
{
    /// <summary>
    /// Everything the floating fatigue accumulation reads: the load cases and how their damage is
    /// scaled.
    /// </summary>
    public class ResultsAccumulationInput<TLoadCase> where TLoadCase : IAccumulationLoadCase
    {
        /// <summary>
        /// The capacity (screening model) file; needed by the element screening report.
        /// </summary>
        public string CapacityFilePath { get; set; }

        public FloatingFlsReportType FloatingFlsReportType { get; set; }

        /// <summary>
        /// When set, probabilities are shares of the occurrences of the load cases given here (the
        /// selected ones); otherwise shares of SumOfAllOccurrences.
        /// </summary>
        public bool SumProbabilitiesForSelectedOnly { get; set; }

        /// <summary>
        /// The occurrences of all combinations, selected or not.
        /// </summary>
        public double SumOfAllOccurrences { get; set; }

        /// <summary>
        /// Accumulation time in years.
        /// </summary>
        public double AccumulationTime { get; set; }

        public ProbabilityMode ProbabilityMode { get; set; }

        public List<TLoadCase> LoadCases { get; set; } = new List<TLoadCase>();
    }
}
