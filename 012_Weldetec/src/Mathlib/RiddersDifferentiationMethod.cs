using System;
using Weldetec.Framework;
using Weldetec.MathInterface;

namespace Weldetec.Mathlib
{
    /// <summary>
    /// Implementation of Ridders polynomial extrapolation method for numerical
    /// differentiation of a one-dimensional function.
    /// </summary>
    /// <remarks>
    /// <para>Modeled closely after numerical recipes routines to help checkout sample
    /// Jacobian and Gradient methods.
    ///
    /// </para>
    /// </remarks>
    public class RiddersDifferentiationMethod : IDifferentiation
    {
        /// <summary>
        /// CON shrinks the step by 1.4 each round, and CON2 = 1.96 is the ratio used in the
        /// extrapolation, since the central-difference error is in h^2.
        /// </summary>
        private const double CON = 1.4;
        private const double CON2 = 1.4 * 1.4;
        private const double BIG = 1.0E30;
        /// <summary>
        /// The tableau is 10 by 10, so at most ten step sizes are tried, down to h/1.4^9.
        /// </summary>
        private const int NTAB = 10;
        /// <summary>
        /// SAFE stops the loop once the diagonal of the tableau changes by at least twice the best
        /// error so far.
        /// </summary>
        private const double SAFE = 2.0;

        /// <summary>
        /// Trial size of step in differentiation. Should be chosen to be
        /// small enough that asymptotic properties of the function are manifest,
        /// but not so small as to wash out the result by numerical inaccuraccies for
        /// small expansion (enclosing box) sizes. The extrapolating enclosing box has
        /// successive extents of <code>vecStepSize/CON, vecStepSize/CON^2/, vecStepSize/CON^3....</code>
        /// </summary>
        public double StepSize { get; set; }

        /// <summary>
        /// The function along the particular coordinate direction, as a function of the
        /// parameter along the coordinate direction.
        /// </summary>
        public Func<double, double> Func { get; set; }
        //---------------------------------------------------
        public double Error;    ///<summary> The error encountered in the computation</summary>
        /// <summary>
        /// Allocated once per instance and reused by each Df call, so one instance must not run two
        /// Df calls at once.
        /// </summary>
        private double[,] _a;   ///<summary> Temporary used in aggregational interpolation using Ridders methodology.</summary>
        //---------------------------------------------------
        /// <summary>
        /// Default constructor - initializes to an unset (NaN) step size and to no
        /// function (null)
        /// </summary>
        public RiddersDifferentiationMethod()
        {
            // NaN marks the step size as unset; Df checks for it before using it.
            StepSize = Double.NaN;
            Func = null;

            _a = new double[NTAB, NTAB];
        }
        /// <summary>
        /// Construct the derivative calculator for the given function
        /// with the given initial step size.
        /// </summary>
        /// <param name="f">
        /// The function along the direction of the solution vector to be used in the
        /// derivative calculation
        /// </param>
        /// <param name="initialStepSize">
        /// Initial step size in the coordinate direction.
        /// </param>
        public RiddersDifferentiationMethod(Func<double, double> f, double initialStepSize)
        {
            StepSize = initialStepSize;
            Func = f;

            _a = new double[NTAB, NTAB];
        }

        /// <summary>
        /// Calculates an estimate of the derivative of <c>Func</c> at the point <paramref name="x"/>.
        /// </summary>
        /// <param name="x">The coordinate at which the derivative of the function is to be estimated.</param>
        /// <returns>
        /// The calculated derivative, and the error estimate: <c>Error</c>
        /// </returns>
        public double Df(double x)
        {
            // double.NaN.Equals(double.NaN) is true, so this check does detect the unset state,
            // where == would not.
            if (StepSize.Equals(double.NaN)) ErrorHandler.Error("RiddersDifferentiationMethod.Df: StepSize has not been set",true);
            if (Func == null) ErrorHandler.Error("RiddersDifferentiationMethod.Df: Function has not been set", true);

            double h = StepSize;
            int i, j;
            double errt, fac, hh;
            double dfdx = double.NaN;

            if (h == 0.0)
                ErrorHandler.Error("RiddersDifferentiationMethod.Df: step must be nonzero",true);

            // hh is the current step; h keeps the initial one.
            hh = h;
            // initial evaluation
            _a[0,0] = (Func(x + hh) - Func(x - hh)) / (2.0 * hh);
            // Error starts huge so the first extrapolated entry always becomes the estimate.
            Error = BIG;
            for (i = 1; i < NTAB; i++)
            {
                hh /= CON;
                _a[0,i] = (Func(x + hh) - Func(x - hh)) / (2.0 * hh);
                fac = CON2;
                for (j = 1; j <= i; j++)
                {
                    // Richardson step that cancels the next even power of h; with fac = 1.96 it
                    // computes (1.96*A - B)/0.96.
                    _a[j,i] = (_a[j - 1, i] * fac - _a[j - 1, i - 1]) / (fac - 1.0);
                    fac *= CON2;
                    errt = Math.Max(Math.Abs(_a[j, i] - _a[j - 1, i]), Math.Abs(_a[j,i] - _a[j - 1, i - 1]));
                    // The estimate with the smallest error so far is kept, not the last one
                    // computed.
                    if (errt <= Error)
                    {
                        Error = errt;
                        dfdx = _a[j, i];
                    }
                }
                // A growing difference on the diagonal means round-off is taking over, so further
                // refinement would degrade the result.
                if (Math.Abs(_a[i,i] - _a[i - 1, i - 1]) >= SAFE * Error)
                    break;
            }
            // If Error were never improved, for instance with NaN entries, this returns NaN.
            return dfdx;
        }
    }
}
