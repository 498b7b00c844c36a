using System;
using Weldetec.Framework;
using Weldetec.Mathlib;

namespace Weldetec.Mathlib.NumericalDifferentiation
{
    /// <summary>
    /// Numerical differentiation using finite differences
    /// </summary>
    public class FiniteDifference : IDifferentiation
    {
        public double StepSize { get; set; }

        public Func<double, double> Func { get; set; }


        /// <summary>
        /// Gets the derivative of the function at point x
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public double Df(double x)
        {
            var h = this.StepSize;

            // Central difference with error O(h^2). StepSize must be set and nonzero, or the
            // result is infinite or NaN.
            var df = (this.Func(x + h) - this.Func(x - h)) / (2.0 * h);
            return df;
        }

    }
}
