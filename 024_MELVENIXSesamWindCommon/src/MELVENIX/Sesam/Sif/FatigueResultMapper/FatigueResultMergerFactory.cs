namespace MELVENIX.Sesam.Sif.FatigueResultMapper
{
    /// <summary>
    /// Makes the merger of the results (SIN) files of a combination's working directory.
    /// </summary>
    public static class FatigueResultMergerFactory
    {
        public static FatigueResultMerger Create(string workingDirectory)
        {
            return new FatigueResultMerger(workingDirectory);
        }
    }
}
