namespace MELVENIX.Sesam.Results.Floating.Core
{
    /// <summary>
    /// How the damage of a load case is scaled to the damage it gives in the accumulated results
    /// (OccurenceFactorCalculator). Stored by name in the project settings.
    /// </summary>
    public enum ProbabilityMode
    {
        /// <summary>
        /// The number of occurrences is how many times the simulation occurs.
        /// </summary>
        VeryShortTerm,

        /// <summary>
        /// The damage of each simulation as it is.
        /// </summary>
        NoProbability,

        /// <summary>
        /// The number of occurrences is a probability weight from environmental contour data,
        /// spread over the accumulation time.
        /// </summary>
        ViaEnvironmentalContour,

        /// <summary>
        /// The number of occurrences is a probability weight from a Weibull fit of site data,
        /// spread over the accumulation time.
        /// </summary>
        WeibulFit
    }
}
