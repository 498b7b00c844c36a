namespace MELVENIX.Sesam.Wind.Helpers.Math
{
    /// <summary>
    /// Comparisons of floating point numbers with a tolerance. They can be called as
    /// Basics.NearlyEqual(a, b) or as a.NearlyEqual(b).
    /// </summary>
    public static class Basics
    {
        public const double DefaultTolerance = 1e-13;

        // The largest deviation from a whole number that a quotient may have and still count as
        // whole, relative to the quotient: 600 / 0.1 gives 5999.999999999999.
        private const double MultipleTolerance = 1e-9;

        /// <summary>
        /// True when the value lies within the tolerance of zero.
        /// </summary>
        public static bool IsZero(this double value, double tolerance = DefaultTolerance)
        {
            return System.Math.Abs(value) <= tolerance;
        }

        /// <summary>
        /// True when the two values differ by at most the tolerance; for values larger than one
        /// the tolerance is taken relative to the larger value.
        /// </summary>
        public static bool NearlyEqual(this double value, double other, double tolerance = DefaultTolerance)
        {
            if (value.Equals(other)) return true;
            double scale = System.Math.Max(1.0, System.Math.Max(System.Math.Abs(value), System.Math.Abs(other)));
            return System.Math.Abs(value - other) <= tolerance * scale;
        }

        /// <summary>
        /// The opposite of NearlyEqual.
        /// </summary>
        public static bool NotEqual(this double value, double other, double tolerance = DefaultTolerance)
        {
            return !NearlyEqual(value, other, tolerance);
        }

        /// <summary>
        /// True when value is a whole multiple of step (0 included), e.g. a simulation length of
        /// 600 s of a time step of 0.1 s. A step of zero has no multiples.
        /// </summary>
        public static bool IsMultipleOf(double value, double step)
        {
            if (IsZero(step)) return false;
            double quotient = value / step;
            double whole = System.Math.Round(quotient);
            return System.Math.Abs(quotient - whole) <= MultipleTolerance * System.Math.Max(1.0, System.Math.Abs(quotient));
        }
    }
}
