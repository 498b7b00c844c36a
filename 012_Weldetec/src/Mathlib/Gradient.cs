using System;
using Weldetec.MathInterface;

namespace Weldetec.Mathlib
{
    /// <summary>
    /// Class that computes the gradient <code>\(\nabla_{i}f(\vec{x})\equiv\frac{\delta f}{\delta x_{i}}\)</code> of a scalar function map
    /// <code>$$ f\mathbb{R}_{n}\rightarrow\mathbb{R} $$</code> of the form
    /// <code>$$\vec{f}_{n}\rightarrow \vec{\nabla f}$$</code>
    /// </summary>
    /// <remarks>
    /// <para>
    /// Modeled after numerical recipes routines, but extended to work with indeterminate
    /// vector dimension.
    /// </para>
    /// <para>
    /// Implementation : constructor takes function to be differentiated and step sizes to use to.
    /// </para>
    /// </remarks>
    public class  Gradient : INumericalVectorDifferentiation, IVectorDifferentiation
    {
        // --------------------------------------------------------
        private ProjectedVectorFunction[] _projections;

        /// <summary>
        /// Constructor taking a vector function and the initial step sizes to be used
        /// along each coordinate direction when differentiating.
        /// </summary>
        /// <param name="f">The vector function on which to perform the differentiation</param>
        /// <param name="diffMethod">The differentiation algorithm to use along each projection coordinate. Typically <c>RiddersDifferentiationMethod</c></param>
        /// <param name="stepSizes">Vector of initial differentiation step sizes. These length of this vector defines
        /// the dimension of the mapping. The elements are the step sizes along the principle coordinate axes.</param>
        public Gradient(VectorFunction f, IDifferentiation diffMethod, double[] stepSizes)
        {
            StepSizes = stepSizes;
            DifferentiationMethod = diffMethod;
            Func = f;
            // The step-size length fixes the dimension; Df assumes x has at least this length.
            int Dim = stepSizes.Length;
            Dimension = Dim;
            _projections = new ProjectedVectorFunction[Dim];

            for (int i = 0; i < Dim; i++)
            {
                // One projection per coordinate lets each partial derivative vary a single
                // component while the others stay fixed.
                _projections[i] = new ProjectedVectorFunction(f,i);
            }
        }
        /// <summary>
        /// Constructor using Ridders method for the differentiation
        /// </summary>
        /// <param name="f">The vector function on which to perform the differentiation</param>
        /// <param name="stepSizes">Vector of initial differentiation step sizes</param>
        public Gradient(VectorFunction f, double[] stepSizes) : this(f, new RiddersDifferentiationMethod(), stepSizes)
        {
        }

        //---------------------------
        /// <summary>Dimensionality of the mapping vector function</summary>
        public int Dimension { get; set; }

        /// <summary>Arguments along each of the mathematical space coordinate directions to use to compute 
        /// derivatives. These are the differentiation step sizes used along a particular projection axis.</summary>
        public double[] StepSizes { get; set; }

        /// <summary>
        /// Differentiation method applied along each of the projections
        /// </summary>
        public virtual IDifferentiation DifferentiationMethod { get; set; }

        /// <summary>
        /// Vector function to differentiate
        /// </summary>
        public VectorFunction Func { get; set; }
        //---------------------------------------------------
        /// <summary>
        /// Computes the derivatives along the various ortogonal vector directions
        /// </summary>
        /// <param name="x">Vector point where differentiation is to be performed</param>
        /// <param name="dfdx">Returned array of derivatives</param>
        public void Df(double[] x, double[] dfdx)
        {
            double savex;
            // Loops over x.Length, not Dimension; a longer x overruns _projections and StepSizes.
            int n = x.Length;
            for (int j = 0; j < n; j++)
            {
                savex = x[j];
                // The projection writes into this same array, so x is modified during
                // differentiation.
                _projections[j] = new ProjectedVectorFunction(Func, j);
                _projections[j].Vector = x;
                DifferentiationMethod.StepSize = StepSizes[j];
                // The shared method object is retargeted on each pass, so Df is not reentrant
                // across threads.
                DifferentiationMethod.Func = _projections[j].Value;
                dfdx[j] = DifferentiationMethod.Df(savex);
                // Restores the coordinate perturbed by the differentiation evaluations before the
                // next axis.
                x[j] = savex;
            }
        }
        //---------------------------------------------------
    }
}
