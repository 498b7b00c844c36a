using System;

namespace GALDALOR.Sesam.Commons.Geometry.Evaluation
{
    /// <summary>
    /// Comparisons of doubles with a tolerance.
    /// </summary>
    internal static class DoubleExtensions
    {
        /// <summary>
        /// True when the value is within the absolute tolerance of zero.
        /// </summary>
        public static bool IsZero(this double value, double tolerance = 1e-10)
        {
            return Math.Abs(value) <= tolerance;
        }
    }
}
