namespace MELVENIX.Sesam.Wind.Helpers.Feature
{
    /// <summary>
    /// Switches for features that are being introduced. The settable ones are turned on and off
    /// from the program's developer settings for the running session.
    /// </summary>
    public static class Features
    {
        /// <summary>
        /// Show the predicted run time, cores and memory of the analyses.
        /// </summary>
        public static bool ShowRuntimePredictionEstimates { get; set; } = true;

        /// <summary>
        /// Convert the line loads of Bladed load files as well.
        /// </summary>
        public static bool IncludeBladedLineLoads { get; set; } = true;

        /// <summary>
        /// Upload all results to Sesam Insight, not only FLS results with a positive damage.
        /// </summary>
        public static bool UploadAllResultsToSesamInsight { get; set; }

        /// <summary>
        /// Upload floating FLS results to Sesam Insight.
        /// </summary>
        public static bool UploadFloatingFlsToSesamInsight { get; set; }

        /// <summary>
        /// Let Sesam Core apply wave slam and slap.
        /// </summary>
        public static bool WaveSlamAndSlap { get; set; }

        /// <summary>
        /// Pick several load files for an FLS analysis.
        /// </summary>
        public static bool MultipleLoadFilesSupport { get; set; }

        /// <summary>
        /// Code check of beams in ULS with score (Sesam Core).
        /// </summary>
        public static bool AllowScoreForBeamUls { get; set; }
    }
}
