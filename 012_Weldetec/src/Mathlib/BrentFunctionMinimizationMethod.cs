using System;
using Weldetec.Framework;
using Weldetec.MathInterface;

namespace Weldetec.Mathlib
{
    /// <summary>
    /// Brent's one-dimensional minimiser, with and without a derivative. Both overloads need a
    /// bracket from BracketMinimum where f(x0) is below f at both ends.
    /// </summary>
    public class BrentFunctionMinimizationMethod : FunctionOptimization, IFunctionMinimization, IFunctionMinimizationWithDifferentiation
    {
        private const int ITMAX = 100;
        /// <summary>
        /// CGOLD is 1 - 1/phi, the golden-section fraction used when a parabolic step is rejected.
        /// </summary>
        private const double CGOLD = 0.381966;
        /// <summary>
        /// ZEPS adds an absolute floor to the tolerance so a minimum at x = 0 can still converge.
        /// </summary>
        private const double ZEPS = 1.0e-10;

        /// <summary>
        /// Initializes a new instance of the <see cref="Weldetec.Mathlib.BrentFunctionMinimizationMethod"/> class.
        /// Tolerance is set to the default value (1e-6).
        /// </summary>
        public BrentFunctionMinimizationMethod()
        {
            Tolerance = 1.0E-6;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Weldetec.Mathlib.BrentFunctionMinimizationMethod"/> class.
        /// </summary>
        /// <param name="tolerance">Floating point comparison tolerance.</param>
        public BrentFunctionMinimizationMethod(double tolerance)
        {
            Tolerance = tolerance;
        }

        /// <summary>
        /// Gets or sets the Floating point comparison tolerance
        /// </summary>
        /// <value>The tolerance.</value>
        public double Tolerance { get; set; }

        #region IFunctionMinimization implementation

        /// <summary>
        /// Find a minimumn of a function
        /// </summary>
        /// <param name="f"> The function of one variable to minimize</param>
        /// <param name="ax">Lower bound of the minimizer</param>
        /// <param name="cx">Upper bound of the minimizer</param>
        /// <param name="x0">An initial start point (ideally within the interval bounded by ax and cx)</param>
        /// <param name="xmin">The minimum of the function</param>
        /// <returns>The minimum value of the function</returns>
        /// <remarks>Parameters ax, x0, and cx must bracket a minimum so that f(x0) is less than f(ax) and f(cx).
        /// Use BracketMinimum() to obtain these values.
        /// </remarks>
        public double FindMinimum(Function f, double ax, double cx, double x0, out double xmin)
        {
            // On entry ax and cx bracket the minimizer, x0 is an initial guess.
            int iter;
            double tol = Tolerance;
            double bv = x0;
            double a, b, etemp, fu, fv, fw, fx, p, q, r, tol1, tol2, u, v, w, x, xm;
            double d = 0.0;
            double e = 0.0;
            // The ends are sorted so a is always the lower bound, whatever order the caller
            // passes.
            a = (ax < cx ? ax : cx);
            b = (ax > cx ? ax : cx);
            // x is the best point so far, w the second best and v the previous w; all start at x0.
            x = w = v = bv;
            fw = fv = fx = f(x);
             
            for (iter = 1; iter <= ITMAX; iter++)
            {
                xm = 0.5 * (a + b);
                tol2 = 2.0 * (tol1 = tol * Math.Abs(x) + ZEPS);
                // Stop once x is within tol2 of the midpoint and the bracket has shrunk to about
                // 4*tol1 wide.
                if (Math.Abs(x - xm) <= (tol2 - 0.5 * (b - a)))
                {
                    //Have found minimum
                    xmin = x;
                    return fx;
                }
                if (Math.Abs(e) > tol1)
                {
                    //Construct trial parabolic fit.
                    r = (x - w) * (fx - fv);
                    q = (x - v) * (fx - fw);
                    p = (x - v) * q - (x - w) * r;
                    q = 2.0 * (q - r);
                    if (q > 0.0)
                    {
                        p = -p;
                    }
                    q = Math.Abs(q);
                    etemp = e;
                    e = d;
                    //Check for acceptable parabola.
                    if (Math.Abs(p) >= Math.Abs(0.5 * q * etemp) || (p <= q * (a - x)) || (p >= q * (b - x)))
                    {
                        e = (x >= xm) ? a - x : b - x;
                        d = CGOLD * e;
                    }
                    else
                    {
                        //Take parabolic step
                        d = p / q;
                        u = x + d;
                        if (u - a < tol2 || b - u < tol2)
                        {
                            // Never evaluate closer than tol2 to either end; take a minimal step
                            // toward the midpoint instead.
                            d = Math.Sign(xm - x) * Math.Abs(tol1);
                        }
                    }
                }
                else
                {
                    e = (x >= xm) ? a - x : b - x;
                    d = CGOLD * e;
                }
                // Steps smaller than tol1 are rounded up to tol1 so two evaluations are never too
                // close to tell apart.
                u = (Math.Abs(d) >= tol1) ? x + d : x + Math.Sign(d) * Math.Abs(tol1);
                fu = f(u);
                // If u is no worse than x, u becomes the new best point and the bracket shrinks to
                // the side of x that holds u.
                if (fu <= fx)
                {
                    if (u >= x)
                    {
                        a = x;
                    }
                    else
                    {
                        b = x;
                    }
                    _Shift(ref v, ref w, ref x, ref u);
                    _Shift(ref fv, ref fw, ref fx, ref fu);
                }
                else
                {
                    if (u < x)
                    {
                        a = u;
                    }
                    else
                    {
                        b = u;
                    }
                    // If u is worse, it only narrows the bracket, and it replaces w or v when it
                    // beats them or when they are duplicates.
                    if (fu <= fw || w == x)
                    {
                        v = w;
                        w = u;
                        fv = fw;
                        fw = fu;
                    }
                    else if (fu <= fv || v == x || v == w)
                    {
                        v = u;
                        fv = fu;
                    }
                }
            }

            // Reports the iteration overrun and then returns the best point found, instead of
            // stopping without a result.
            ErrorHandler.Error("BrentFunctionMinimizationMethod.FindMinimum: Too many iterations", true);
            xmin = x;
            return fx;
        }

        /// <summary>
        /// Find a minimumn of a function
        /// </summary>
        /// <param name="f"> The function of one variable to minimize</param>
        /// <param name="df"> The first derivative of the function of one variable to minimize</param>
        /// <param name="ax">Lower bound of the minimizer</param>
        /// <param name="cx">Upper bound of the minimizer</param>
        /// <param name="x0">An initial start point (ideally within the interval bounded by ax and cx)</param>
        /// <param name="xmin">The minimum of the function</param>
        /// <returns>The minimum value of the function</returns>
        /// <remarks>Parameters ax, x0, and cx must bracket a minimum so that f(x0) is less than f(ax) and f(cx).
        /// Use BracketMinimum() to obtain these values.
        /// </remarks>
        public double FindMinimum(Function f, Function df, double ax, double cx, double x0, out double xmin)
        {
            // On entry ax and cx bracket the minimizer, x0 is an initial guess.
            int iter;
            double tol = Tolerance;
            double bv = x0;
            bool ok1, ok2;
            double a, b, d1, d2, du, fu, olde, tol1, tol2, u, u1, u2, xm;
            double d = 0.0;
            double e = 0.0;
            double dv = 0.0;
            double dw = 0.0;
            double dx = 0.0;
            a = (ax < cx ? ax : cx);
            b = (ax > cx ? ax : cx);

            double v = bv;
            double w = bv;
            double x = bv;

            double fx = f(x);
            double fv = fx;
            double fw = fx;
            dx = df(x);
            dv = dx;
            dw = dx;
            for (iter = 1; iter <= ITMAX; iter++)
            {
                xm = 0.5 * (a + b);
                tol1 = tol * Math.Abs(x) + ZEPS;
                tol2 = 2.0 * tol1;
                if (Math.Abs(x - xm) <= (tol2 - 0.5 * (b - a)))
                {
                    //Have found minimum
                    xmin = x;
                    return fx;
                }
                if (Math.Abs(e) > tol1)
                {
                    // Secant estimates from derivatives at w and v; d1 and d2 start out of range
                    // so a missing estimate is never accepted.
                    d1 = 2.0 * (b - a);
                    d2 = d1;
                    if (dw != dx)
                    {
                        d1 = (w - x) * dx / (dx - dw);
                    }
                    if (dv != dx)
                    {
                        d2 = (v - x) * dx / (dx - dv);
                    }
                    u1 = x + d1;
                    u2 = x + d2;
                    // A secant step is acceptable only if it stays strictly inside (a, b) and
                    // heads downhill, opposite to the sign of dx.
                    ok1 = (a - u1) * (u1 - b) > 0.0 && dx * d1 <= 0.0;
                    ok2 = (a - u2) * (u2 - b) > 0.0 && dx * d2 <= 0.0;
                    olde = e;
                    e = d;
                    if (ok1 || ok2)
                    {
                        if (ok1 && ok2)
                        {
                            d = (Math.Abs(d1) < Math.Abs(d2)) ? d1 : d2;
                        }
                        else if (ok1)
                        {
                            d = d1;
                        }
                        else
                        {
                            d = d2;
                        }
                        if (Math.Abs(d) <= Math.Abs(0.5 * olde))
                        {
                            u = x + d;
                            if ((u - a) < tol2 || (b - u) < tol2)
                            {
                                d = Math.Sign(xm - x) * Math.Abs(tol1);
                            }
                        }
                        else
                        {
                            //Decelerate by bisection 
                            e = (dx >= 0.0 ? a - x : b - x);
                            d = 0.5 * e;
                        }
                    }
                    else
                    {
                        // With no usable secant step, bisect toward the side the derivative points
                        // downhill.
                        e = (dx >= 0.0 ? a - x : b - x);
                        d = 0.5 * e;
                    }
                }
                else
                {
                    e = (dx >= 0.0 ? a - x : b - x);
                    d = 0.5 * e;
                }
                if (Math.Abs(d) >= tol1)
                {
                    u = x + d;
                    fu = f(u);
                }
                else
                {
                    u = x + Math.Sign(d) * Math.Abs(tol1);
                    fu = f(u);
                    // A minimal step that does not improve means the minimum is resolved to
                    // tolerance, so return at once.
                    if (fu > fx || d == 0.0)
                    {
                        xmin = x;
                        return fx;
                    }
                }
                du = df(u);
                if (fu <= fx)
                {
                    if (u >= x)
                    {
                        a = x;
                    }
                    else
                    {
                        b = x;
                    }
                    // Order matters: v takes w, then w takes x, then x takes u, so each old value
                    // is copied before it is overwritten.
                    _Move(ref v, ref fv, ref dv, ref w, ref fw, ref dw);
                    _Move(ref w, ref fw, ref dw, ref x, ref fx, ref dx);
                    _Move(ref x, ref fx, ref dx, ref u, ref fu, ref du);
                }
                else
                {
                    if (u < x)
                    {
                        a = u;
                    }
                    else
                    {
                        b = u;
                    }
                    if (fu <= fw || w == x)
                    {
                        _Move(ref v, ref fv, ref dv, ref w, ref fw, ref dw);
                        _Move(ref w, ref fw, ref dw, ref u, ref fu, ref du);
                    }
                    else if (fu < fv || v == x || v == w)
                    {
                        _Move(ref v, ref fv, ref dv, ref u, ref fu, ref du);
                    }
                }
            }

            ErrorHandler.Error("BrentFunctionMinimizationMethod.FindMinimum: Too many iterations", true);
            xmin = x;
            return fx;
        }

        #endregion


    }
}
