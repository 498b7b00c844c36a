using Weldetec.MathInterface;

namespace Weldetec.Mathlib
{
    /// <summary>
    /// Numerical differentiator that computes the gradient of a vector function f in n-dimensional space where
    /// <code>$$ f: \mathbb{R}_n \rightarrow \mathbb{R}$$</code>
    /// The differentiation is carried out using Ridders method.
    /// </summary>
    public class GradientUsingRiddersMethod : Gradient
    {
        /// <summary>
        /// Equivalent to the two-argument Gradient constructor; it exists to name the method in the
        /// type.
        /// </summary>
        public GradientUsingRiddersMethod(VectorFunction f, double[] stepSizes) : base(f, new RiddersDifferentiationMethod(), stepSizes)
        {
        }
    }
}
