using System;
using MELVENIX.Sesam.Results.Floating.Core;

namespace MELVENIX.Sesam.Results.Floating.Helpers
{
    /// <summary>
    /// The factor that turns the damage per second of a load case into the damage it adds to the
    /// accumulated results.
    /// </summary>
    public static class OccurenceFactorCalculator
    {
        public const double SecondsPerYear = 365.25 * 24.0 * 3600.0;

        /// <summary>
        /// NoProbability: the length of the fatigue window (the damage of one simulation).
        /// VeryShortTerm: the number of occurrences times the window, e.g. 1000 * 600 s.
        /// ViaEnvironmentalContour and WeibulFit: the share of the occurrences,
        /// numberOfOccurrences / sumOfOccurrences, of the accumulation time in seconds
        /// (totalTimeOfAccumulation in years); a sum that is not positive throws.
        /// </summary>
        public static double CalculateOccurrenceFactor(double realSimulationLength, double numberOfOccurrences, double sumOfOccurrences,
            ProbabilityMode probabilityMode, double totalTimeOfAccumulation)
        {
            switch (probabilityMode)
            {
                case ProbabilityMode.NoProbability:
                    return realSimulationLength;
                case ProbabilityMode.VeryShortTerm:
                    return numberOfOccurrences * realSimulationLength;
                case ProbabilityMode.ViaEnvironmentalContour:
                case ProbabilityMode.WeibulFit:
                    if (sumOfOccurrences <= 0)
                    {
                        throw new ArgumentOutOfRangeException(nameof(sumOfOccurrences), sumOfOccurrences, "The sum of occurrences must be positive.");
                    }

                    return numberOfOccurrences / sumOfOccurrences * totalTimeOfAccumulation * SecondsPerYear;
                default:
                    throw new ArgumentOutOfRangeException(nameof(probabilityMode), probabilityMode, "Unknown probability mode.");
            }
        }
    }
}
