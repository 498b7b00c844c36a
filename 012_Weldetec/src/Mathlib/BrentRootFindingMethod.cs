/*
 * Finds a root of f inside a bracket [x1, x2] by Brent's method. Each iteration tries inverse
 * quadratic interpolation or a secant step and falls back to bisection. b holds the best estimate,
 * a the previous one, and c a point where f has the opposite sign to f(b). It stops when half the
 * bracket width is within tol1 or f(b) is exactly zero, and records the iteration count. After
 * ITMAX iterations it returns 0.0.
 */
using System;

namespace Weldetec.Mathlib
{
    using Framework;

    // Adapted from Brent (1973)

    public class BrentRootFindingMethod : IRootFinder
    {
        const int ITMAX  = 100;
        /// <summary>
        /// Relative term in tol1 so the stopping width scales with the size of b.
        /// </summary>
        const double EPS = 3.0e-8;

        /// <summary>
        /// Iterations used by the most recent FindRoot call.
        /// </summary>
        public double NumIterations;
        public bool ShowErrorMessage = true;

        public double FindRoot(Func<double,double> f, double x1, double x2, double tol)
        {
            int iter;
            double a, b, c, d=x2;
            double e=0, min1, min2;
            
            double fc, p, q, r, s, tol1, xm;

            a = x1; b = x2;

            c = x2; 
 
            double fa = f(a); 

            double fb = f(b); 
            
            // Both ends having the same strict sign means no sign change is known inside the
            // bracket.
            if ((fa > 0.0 && fb > 0.0) || (fa < 0.0 && fb < 0.0))
            {
                ErrorHandler.Error("BrentRootFinderMethod.FindRoot: Root must be bracketed",ShowErrorMessage);
            }

            fc = fb;

            for (iter = 0; iter < ITMAX; iter++)
            {
                // When b and c share a sign, c is reset to a so that [b, c] again brackets the
                // root; d and e take the full width.
                if ((fb > 0.0 && fc > 0.0) || (fb < 0.0 && fc < 0.0))
                {
                    c = a;
                    fc = fa;
                    d = e = b - a;
                }

                // Swaps so that b is the point with the smaller |f|, making it the current
                // estimate.
                if (Math.Abs(fc) < Math.Abs(fb))
                {
                    a = b;
                    b = c;
                    c = a;
                    fa = fb;
                    fb = fc;
                    fc = fa;
                }

                // Example: b = 2, tol = 1e-6 gives 2*3e-8*2 + 5e-7 = 6.2e-7.
                tol1 = 2.0 * EPS * Math.Abs(b) + 0.5 * tol;
                xm = 0.5 * (c - b);

                if (Math.Abs(xm) <= tol1 || fb == 0.0)
                {
                    NumIterations = iter;
                    return b;
                }

                // Interpolation is tried only if the step before last was at least tol1 and |f|
                // has been decreasing; otherwise the code bisects.
                if (Math.Abs(e) >= tol1 && Math.Abs(fa) > Math.Abs(fb))
                {
                    s = fb/fa;
                    // With a == c only two distinct points exist, so a secant step is used;
                    // otherwise inverse quadratic interpolation through a, b and c.
                    if (a == c)
                        {
                         p = 2.0*xm*s;
                         q = 1.0-s;
                         }
                         else 
                         {
                        q = fa/fc;
                        r = fb/fc;
                        p = s*(2.0*xm*q*(q-r) - (b-a)*(r-1.0));
                        q = (q-1.0)*(r-1.0)*(s-1.0);
                        }

                    if (p > 0.0) q = -q;
                    p = Math.Abs(p);

                    min1 = 3.0*xm*q-Math.Abs(tol1*q);
                    min2 = Math.Abs(e*q);
                   
                    // The interpolated step is accepted only if it stays inside the bracket and is
                    // less than half the step before last; otherwise the code bisects.
                    if (2.0 * p < (min1 < min2 ? min1 : min2))
                    {
                        e = d;
                        d = p/q;
                    }
                    else
                    {
                      d= xm;
                        e = d;
                    }
                }
                else 
                {
                 d=xm;
                    e = d;
                }

                a = b;
                fa = fb;

                // A step smaller than tol1 is replaced by one of exactly tol1 toward c, so b
                // always moves.
                if (Math.Abs(d) > tol1)
                    b += d;
                else
                    b += Math.Abs(tol1)* Math.Sign(xm);

                fb = f(b);
            }

            NumIterations = iter;  

            if(ShowErrorMessage)
            {
                ErrorHandler.Error("BrentRootFinderMethod.FindRoot: Maximum number of iterations exceeded",true);
            }

            return 0.0;
        }
    }
}
