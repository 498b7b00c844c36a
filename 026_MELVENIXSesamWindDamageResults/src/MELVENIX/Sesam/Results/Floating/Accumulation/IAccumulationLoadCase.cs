namespace MELVENIX.Sesam.Results.Floating.Accumulation
{
    /// <summary>
    /// What the accumulation needs of a load case.
    /// </summary>
    public interface IAccumulationLoadCase
    {
        string Id { get; }

        string Name { get; }

        /// <summary>
        /// The Sesam Core result file of the chosen report type.
        /// </summary>
        string ResultFilePath { get; }

        /// <summary>
        /// The length of the fatigue window in seconds.
        /// </summary>
        double SimulationLength { get; }

        double NumberOfOccurrences { get; }
    }
}
