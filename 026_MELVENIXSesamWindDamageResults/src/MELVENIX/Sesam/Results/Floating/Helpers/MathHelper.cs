using System;

namespace MELVENIX.Sesam.Results.Floating.Helpers
{
    public static class MathHelper
    {
        /// <summary>
        /// True when the value is closer to zero than the tolerance.
        /// </summary>
        public static bool IsZero(double value, double tolerance)
        {
            return Math.Abs(value) < tolerance;
        }
    }
}
