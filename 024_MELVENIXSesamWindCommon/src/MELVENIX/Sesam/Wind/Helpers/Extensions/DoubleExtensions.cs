using System;

namespace MELVENIX.Sesam.Wind.Helpers.Extensions
{
    /// <summary>
    /// Extension methods on numbers.
    /// </summary>
    public static class DoubleExtensions
    {
        /// <summary>
        /// Rounds to the nearest integer, so a count computed as 600 / 0.1 = 5999.9999999 gives 6000
        /// and not 5999 as a cast would.
        /// </summary>
        public static int ToInt(this double value)
        {
            return (int)System.Math.Round(value, MidpointRounding.AwayFromZero);
        }
    }
}
