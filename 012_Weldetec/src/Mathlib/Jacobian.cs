using System;
using Weldetec.MathInterface;
using Weldetec.Framework;

namespace Weldetec.Mathlib
{
    /// <summary>
    /// Class intended to compute the Jacobian matrix of a vector function of the form
    /// <code>$$\vec{f}: \mathbb{R}_{n}\rightarrow\mathbb{R}^{n} $$</code>
    /// </summary>
    /// <remarks>
    /// <para>
    /// Modeled after numerical recipes routines, but extended to work with vector
    /// arguments and arbtrary vector dimension.
    /// </para>
    /// <para>
    /// Not implemented: the constructor throws a <see cref="NotImplementedException"/>.
    /// </para>
    /// </remarks>
    public class Jacobian
    {
        // --------------------------------------------------------
        private double[] _stepSizes;                ///< arguments along each of the mathematical space coordinate directions
        /// <summary>
        /// Only stored; the constructor throws before the object can be used.
        /// </summary>
        private IDifferentiation _diffMethod;       ///< method for numerical differentiation
        private VectorMap _f;
        /// <summary>
        /// Allocated with _n entries but never filled.
        /// </summary>
        private Gradient[] _gradientVector;         ///< one gradient for each vector dimension

        private int _n;


        /// <summary>
        /// Sets its fields, then always throws, so no instance can be created.
        /// </summary>
        public Jacobian(VectorMap f, IDifferentiation diffMethod, double[] stepSizes)
        {

            // _n comes from the step sizes, as in Gradient.
            _n = stepSizes.Length;
            _f = f;
            _diffMethod = diffMethod;
            _stepSizes = stepSizes;
            _gradientVector = new Gradient[_n];

            // Thrown after the assignments, so every constructor chain ends here.
            throw new NotImplementedException("Jacobian not implemented");

        }
        //---------------------------
        public Jacobian(VectorMap f, double[] stepSizes) : this(f, new RiddersDifferentiationMethod(), stepSizes)
        {
        }
        //---------------------------
        /// <summary>
        /// Computes the Jacobian at the vector input point  <c>x</c>
        /// </summary>
        /// <param name="x">Vector point where differentiation is to be performed</param>
        /// <param name="dfdx">Matrix of Jacobian values</param>
        public void Df(double[] x, double[,] dfdx)
        {

        }
        //---------------------------------------------------
    }
}
