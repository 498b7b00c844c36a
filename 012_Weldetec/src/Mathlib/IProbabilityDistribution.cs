namespace Weldetec.Mathlib
{
    /// <summary>
    /// Interface for probability functions.
    /// </summary>
    public interface IProbabilityDistribution
    {
        /// <summary>
        /// Returns the probability density of observing x.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        double Density( double x );

        /// <summary>
        /// Returns the probability of observing a value of x or less.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        double Probability( double x );

        /// <summary>
        /// Returns a value x corresponding to a given probability p such that p=P(z &lt;= x).
        /// </summary>
        /// <param name="p">probability 0 &lt;= p &lt;= 1</param>
        /// <returns>z value</returns>
        double Inverse( double p );

        /// <summary>
        /// Evaluates the non-standard transformation of the standardized value x.
        /// Inverse transform of ToStandardValue: z = T(x) -->  T(z) = x
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        double FromStandardValue( double x );

        /// <summary>
        /// Evaluates the standard transformation of the value x.
        /// Inverse transform of FromStandardValue: z = T(x) -->  T(z) = x
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        double ToStandardValue( double x );
    }
}
