/*
 * Shared base for function integrators that holds the convergence tolerance and two numerical
 * kernels. Trapezoid refines a running extended-trapezoid estimate kept in _s between calls, so
 * derived classes must call it with stages 1, 2, 3 and so on, in order, for one integral.
 * PolynomialInterpolation runs Neville's tableau in the _c and _d buffers, which are created on
 * first use and kept for later calls.
 */
using System;
using Weldetec.MathInterface;
using Weldetec.Framework;

namespace Weldetec.Integrator
{
    abstract public class BaseIntegrator
    {
        protected double ak = 1.0e-6; //convergence
        double _s;

        // Storage for polynomial interpolation
        double[] _c;
        double[] _d;

        public double Tolerance
        {
            get { return ak; }
            set { ak = value; }
        }

        /// <summary>
        /// Stage n of 2 or more adds 2^(n-2) midpoints: n=2 uses one point at (a+b)/2, and n=3 uses
        /// a+(b-a)/4 and a+3(b-a)/4, so each stage halves the spacing.
        /// </summary>
        protected double Trapezoid(Func<double, double> f, double a, double b, int n)
        {
            if (n == 1)
            {
                _s = 0.5 * (b - a) * (f(a) + f(b)); //first iteration avoids the  1/2.0
            }
            else
            {
                double x, dSum, del;
                int it = 1;
                int j = 1;

                for (; j < (n - 1); j++) //this code computes the power shift of 2
                    it <<= 1;

                double d = it;
                del = (b - a) / d;

                x = a + 0.5 * del;
                //add up the function values at the midpoints of the current intervals
                dSum = 0.0;
                for (j = 1; j <= it; )
                {
                    dSum += f(x);
                    j++;
                    x += del;
                }
                // Halving the previous estimate and adding the new midpoints' share gives the
                // trapezoid sum on twice as many intervals, so no earlier point is evaluated
                // again.
                _s = 0.5 * (_s + (b - a) * dSum / d);
            }
            return _s;
        }

        // polynomial interpolation via Neville's algorithm
        protected void PolynomialInterpolation(double[] xa, double[] ya, int kStart, int n, double x, ref double y, ref double dy)
        {
            int i, m, ns = 1;
            double den, ho, hp, w;

            if (_c == null) _c = new double[n];
            if (_d == null) _d = new double[n];

            double dMinDif = Math.Abs(x - xa[kStart]);
            double dTempDif;
            for (i = 0; i < n; i++)
            {
                int j = kStart + i;
                dTempDif = Math.Abs(x - xa[j]);
                if (dTempDif < dMinDif)
                {
                    ns = j;
                    dMinDif = dTempDif;
                }
                _c[j] = ya[j];
                _d[j] = ya[j];
            }
            y = ya[ns];
            ns = ns - 1;
            for (m = 1; m < n; m++)
            {
                for (i = 0; i < (n - m); i++)
                {
                    int j = kStart + i;
                    ho = xa[j] - x;
                    hp = xa[j + m] - x;
                    w = _c[j + 1] - _d[j];
                    den = ho - hp;
                    // Two equal abscissas make den zero, so duplicate xa entries end the
                    // interpolation with an exception.
                    if (den == 0.0)
                        throw new WeldetecException("Error in TrapezoidalIntegrator.PolynomialIntegration");
                    den = w / den;
                    _d[j] = hp * den;
                    _c[j] = ho * den;
                }
                // Chooses which tableau correction to add next; y accumulates the corrections and
                // dy is left holding the last one, which serves as the error estimate.
                if (2 * ns < n - m)
                    dy = _c[ns + 1];
                else
                {
                    dy = _d[ns];
                    ns = ns - 1;
                }
                y = y + dy;
            }
        }
    }
}
