namespace MELVENIX.Sesam.Wind.Common
{
    /// <summary>
    /// Which cloud workspace a post-processing-only run of a direct-results workflow reads its
    /// results from.
    /// </summary>
    public enum CloudDirectResultsPostProcessingType
    {
        /// <summary>
        /// The first completed cloud workspace that matches the workspace id.
        /// </summary>
        FirstCompletedWorkspace,

        /// <summary>
        /// The latest results already in the workspace; no cloud workspace is selected.
        /// </summary>
        ReuseLatestInWorkspace
    }
}
