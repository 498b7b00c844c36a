/*
 * Holds the settings for a core run: the elements to post-process, debug and extra command-line
 * options, and the file pairs for the optional hot-spot and screening fatigue checks. Each check
 * is flagged to run only when both its command file path and its model file path are set. The
 * members marked obsolete are kept for compatibility.
 */
namespace GALDALOR.Sesam.Wind.ExecutionModel.Contexts
{
    public class SesamCoreContext
    {
        public int[] PostProcessedElements { get; set; }
        public bool Debug { get; init; }
        public string ExtraCmdLineArgs { get; init; }
        public FatigueCheckInput HotSpotCheckInput { get; init; }

        /// <summary>
        /// False when HotSpotCheckInput is null or either path is null, empty or whitespace;
        /// RunScreeningCheck applies the same rule to ScreeningCheckInput.
        /// </summary>
        public bool RunHotSpotsCheck => !string.IsNullOrWhiteSpace(HotSpotCheckInput?.CommandFilePath) && !string.IsNullOrWhiteSpace(HotSpotCheckInput?.ModelFilePath);
        public FatigueCheckInput ScreeningCheckInput { get; init; }
        public bool RunScreeningCheck => !string.IsNullOrWhiteSpace(ScreeningCheckInput?.CommandFilePath) && !string.IsNullOrWhiteSpace(ScreeningCheckInput?.ModelFilePath);

        #region Obsolete. Keep for compatibility.

        [System.Obsolete("Needs to be kept for compatibility.")]
        public string ScorePath { get; init; }
        [System.Obsolete("Needs to be kept for compatibility.")]
        public bool UseAvm => true;
        [System.Obsolete("Needs to be kept for compatibility.")]
        public bool UseApi => false;
        [System.Obsolete("Needs to be kept for compatibility.")]
        public string SnCurveDirectory { get; set; }
        [System.Obsolete("Needs to be kept for compatibility.")]
        public string SestraInputFilePath { get; set; }
        [System.Obsolete("Needs to be kept for compatibility.")]
        public string LoadFilePath { get;  set; }

        #endregion

        public class FatigueCheckInput
        {
            public string CommandFilePath { get; init; }
            public string ModelFilePath { get; init; }
        }
    }
}
