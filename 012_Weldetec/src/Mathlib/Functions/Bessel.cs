using System;
using Weldetec.Framework;
using Weldetec.Mathlib;

namespace Weldetec.Mathlib.Functions
{
    /// <summary>
    /// Summary description for Bessel.
    /// </summary>
    public class Bessel
    {
        /// <summary>
        /// Sizes of the c1 and c2 tables; these must match the array lengths in the constructor.
        /// </summary>
        private const int NUSE1 = 7, NUSE2 = 8;
        // NUSE1,NUSE2 = number of Chebyshev coefficients

        private const int MAXIT = 50000;
        // Maximum iterations allowed.

        private const double XMIN = 2.0;
        // Smallest x versus large \nu expansion

        public double FPMIN;//small number min. value 

        /// <summary>
        /// Convergence threshold for the continued fractions and the series, and the guard for
        /// near-zero ratios.
        /// </summary>
        public double EPS = (1.0e-16);//small number eps. value

        private double[] c1;
        private double[] c2;

        /// <summary>
        /// These fields cache the last result. jo, yo, jpo and ypo hold for (nuo, xo); the sph*
        /// values hold for (sphno, xo). This makes an instance not thread-safe.
        /// </summary>
        private double xo;
        private double nuo;
        private double jo;
        private double yo;
        private double jpo;
        private double ypo;
        private double sphjo;
        private double sphyo;
        private double sphjpo;
        private double sphypo;
        private int sphno;

        static double chebev(double[] c, int m, double x)
        {
            // Chebyshev evaluation: All arguments are input. c[0..m-1] are Chebyshev
            // coefficients. Evaluates the Chebyshev series at x
            double d = 0.0, dd = 0.0;  				//Initialize recurrence

            // Clenshaw's recurrence, summed from the top coefficient down. c[0] enters at half
            // weight.
            for (int j = m - 1; j > 0; j--)
            { 						//Clenshaw's recurrence
                double temp = d;
                d = 2.0 * x * d - dd + c[j];
                dd = temp;
            }
            return x * d - dd + 0.5 * c[0]; 		//Last step is different
        }
        static double SIGN(double a, double b)
        {
            // Returns |a| with the sign of b, treating b = 0 as positive.
            return b >= 0.0 ? (a >= 0.0 ? a : -a) : (a >= 0.0 ? -a : a);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Bessel()
        {
            FPMIN = 1.0e-30;
            // Initialize xo and nuo to a large numbers
            // so that later computations in jnu, ynu,
            // and besseljy will not decide that we are
            // trying to repeat a stored calculation.
            xo = 9.99e99;
            // nuo is never equal to n + 0.5 here, so the first call always computes.
            nuo = 9.99e99;
            // Initialize sphno to an impossible value
            // so that later spherical Bessel evaluations
            // will be forced to recompute.
            sphno = -9999;
            // Coefficients needed in internal routine chebev.
            this.c1 = new double[] { -1.142022680371168e0, 6.5165112670737E-3, 3.087090173086E-4,
				-3.4706269649E-6, 6.9437664E-9, 3.67795E-11, -1.356E-13 };

            this.c2 = new double[] { 1.843740587300905, -0.07685284084478667, 0.0012719271366546,
                                     -4.9717367042E-6, -3.31261198E-8, 2.423096E-10, -1.702E-13, -1.49E-15 };

        }

        /// <summary>
        /// Spherical Bessel function.
        /// </summary>
        /// <param name="n">Order of Bessel function</param>
        /// <param name="x">Argument</param>
        /// <returns>Spherical Bessel function value.</returns>
        public double jl(int n, double x)
        {
            // The cache check compares x with xo. besseljy can set xo while sphno stays the same,
            // so an exact repeat returns sphjo.
            if (n != sphno || x != xo) // prior call was not repeat
            {
                if (x > 0.0)
                {
                    sphbes(n, x);
                }
                else if (x == 0.0)
                {
                    // sphjo no longer holds for (sphno, xo), so the cache is marked invalid.
                    sphno = -9999;
                    // The limits at the origin: j0(0) = 1 and jn(0) = 0 for n > 0.
                    if (n == 0)
                    {
                        sphjo = 1.0;
                    }
                    else
                    {
                        sphjo = 0.0;
                    }
                }
                else
                {
                    throw new System.ArgumentException("Invalid argument to Bessel.jl: x must be >= 0");
                }
            }
            // For x well below the order the values underflow to NaN. jn is then tiny, so 0 is
            // returned.
            if (Double.IsNaN(sphjo) && x < (double) n)
            {
                sphjo = 0.0;
            }
            return sphjo;
        }


        // spherical bessel functions of the first/second kind
        private double sphbesy(int n, double x)
        {
            if (n != sphno || x != xo) // prior call was not repeat
            {
                sphbes(n, x);
            }
            return sphyo;
        }

        // Regular Bessel functions of the first/second kind
        private void besseljy(double nu, double x)
        {
            int i, isign, l, nl;
            double a, b, br, bi, c, cr, ci, d, del, del1, den, di, dlr, dli, dr, e, f, fact, fact2, fact3, ff;
            double gam, gam1, gam2, gammi, gampl, h, p, pimu, pimu2, q, r, rjl, rjl1, rjmu, rjp1, rjpl, rjtemp;
            double ry1, rymu, rymup, rytemp, sum, sum1, temp, w, x2, xi, xi2, xmu, xmu2, xx;

            if (x <= 0.0 || nu < 0.0) { throw new Weldetec.Framework.WeldetecException("bad arguments in besseljy"); }

            // For small x all of the order is removed by recurrence, leaving |xmu| <= 1/2 for the
            // series. Otherwise it goes down only to about x.
            if (x < XMIN) // x less than XMIN 
                nl = ((int)(nu + 0.5));
            else
                nl = (int)Math.Max(0.0, nu - x + 1.5);
            xmu = nu - nl;
            xmu2 = xmu * xmu;

            xi = 1.0 / x;
            xi2 = 2.0 * xi;
            w = xi2 / Math.PI; // Wronskian
            isign = 1;
            h = nu * xi;
            // FPMIN keeps the Lentz start away from zero when nu is 0.
            if (h < FPMIN)
                h = FPMIN;

            b = xi2 * nu;
            // Evaluate the continued fraction CF1 by the modified Lentz method
            d = 0.0;
            c = h;
            for (i = 0; i < MAXIT; i++)
            {
                b += xi2;
                d = b - d;
                if (Math.Abs(d) < FPMIN) d = FPMIN;
                c = b - 1.0 / c;
                if (Math.Abs(c) < FPMIN) c = FPMIN;
                d = 1.0 / d;
                del = c * d;
                h = del * h;
                if (d < 0.0) isign = -isign;
                if (Math.Abs(del - 1.0) <= EPS) break;
            }
            if (i >= MAXIT)
            {
                throw new Weldetec.Framework.WeldetecException("x too large in besseljy; try asymptotic expansion");
            }

            // J is started at a tiny value with the CF1 ratio and carried down nl steps. The true
            // scale is fixed later through the Wronskian.
            rjl = isign * FPMIN;       // initialize J_nu and J'_nu for downward recurrence
            rjpl = h * rjl;
            rjl1 = rjl;                // store values for later rescaling
            rjp1 = rjpl;
            fact = nu * xi;

            for (l = nl - 1; l >= 0; l--) // downward recurrence to \nu_0
            {
                rjtemp = fact * rjl + rjpl;
                fact -= xi;
                rjpl = fact * rjtemp - rjl;
                rjl = rjtemp;
            }
            // Keeps f = rjpl / rjl finite if the recurrence lands exactly on zero.
            if (rjl == 0.0)
                rjl = EPS;

            f = rjpl / rjl;
            // The series converges for x < 2, the same as XMIN. Larger x uses the CF2 continued
            // fraction.
            if (x < 2.0)	           // Use series for Y_mu and Y_mu+1
            {
                x2 = 0.5 * x;
                pimu = Math.PI * xmu;
                // The limits as xmu tends to 0 (pi*mu/sin(pi*mu) -> 1, sinh(e)/e -> 1) avoid 0/0.
                fact = Math.Abs(pimu) < EPS ? 1.0 : pimu / Math.Sin(pimu);
                d = -Math.Log(x2);
                e = xmu * d;
                fact2 = Math.Abs(e) < EPS ? 1.0 : Math.Sinh(e) / e;
                // Maps xmu in [-1/2, 1/2] to [-1, 1], the Chebyshev domain of gam1 and gam2.
                xx = 8.0 * xmu2 - 1.0;

                gam1 = chebev(c1, NUSE1, xx); // evaluate Chebyshev expansions
                gam2 = chebev(c2, NUSE2, xx);
                gampl = gam2 - xmu * gam1;
                gammi = gam2 + xmu * gam1;

                ff = 2.0 / Math.PI * fact * (gam1 * Math.Cosh(e) + gam2 * fact2 * d);
                e = Math.Exp(e);
                p = e / (gampl * Math.PI);
                q = 1.0 / (e * Math.PI * gammi);
                pimu2 = 0.5 * pimu;
                fact3 = Math.Abs(pimu2) < EPS ? 1.0 : Math.Sin(pimu2) / pimu2;
                r = Math.PI * pimu2 * fact3 * fact3;
                c = 1.0;
                d = -x2 * x2;
                sum = ff + r * q;
                sum1 = p;
                for (i = 1; i <= MAXIT; i++)
                {
                    ff = (i * ff + p + q) / (i * i - xmu2);
                    c *= (d / i);
                    p /= (i - xmu);
                    q /= (i + xmu);
                    del = c * (ff + r * q);
                    sum += del;
                    del1 = c * p - i * del;
                    sum1 += del1;
                    if (Math.Abs(del) < (1.0 + Math.Abs(sum)) * EPS)
                        break;
                }
                if (i > MAXIT)
                {
                    throw new Weldetec.Framework.WeldetecException("bessy series failed to converge");
                }
                rymu = -sum;
                ry1 = -sum1 * xi2;
                rymup = xmu * xi * rymu - ry1;
                // The Wronskian J*Y' - Y*J' = 2/(pi*x) fixes the true J_mu.
                rjmu = w / (rymup - f * rymu);
            }
            else // evaluate CF2 by the modified Lentz method
            {
                a = 0.25 - xmu2;
                p = -0.5 * xi;
                q = 1.0;
                br = 2.0 * x;
                bi = 2.0;
                fact = a * xi / (p * p + q * q);
                cr = br + q * fact;
                ci = bi + p * fact;
                den = br * br + bi * bi;
                dr = br / den;
                di = -bi / den;
                dlr = cr * dr - ci * di;
                dli = cr * di + ci * dr;
                temp = p * dlr - q * dli;
                q = p * dli + q * dlr;
                p = temp;
                for (i = 1; i < MAXIT; i++)
                {
                    a += 2 * i;
                    bi += 2.0;
                    dr = a * dr + br;
                    di = a * di + bi;
                    if (Math.Abs(dr) + Math.Abs(di) < FPMIN) dr = FPMIN;
                    fact = a / (cr * cr + ci * ci);
                    cr = br + cr * fact;
                    ci = bi - ci * fact;
                    if (Math.Abs(cr) + Math.Abs(ci) < FPMIN) cr = FPMIN;
                    den = dr * dr + di * di;
                    dr /= den;
                    di /= -den;
                    dlr = cr * dr - ci * di;
                    dli = cr * di + ci * dr;
                    temp = p * dlr - q * dli;
                    q = p * dli + q * dlr;
                    p = temp;
                    if (Math.Abs(dlr - 1.0) + Math.Abs(dli) <= EPS)
                        break; // repeat until convergence
                }
                if (i >= MAXIT)
                    throw new Weldetec.Framework.WeldetecException("cf2 failed in besseljy");
                gam = (p - f) / q;
                rjmu = Math.Sqrt(w / ((p - f) * gam + q));
                // The square root loses the sign, so rjmu takes the sign of the unnormalised J.
                rjmu = SIGN(rjmu, rjl); // Sign of rjmu set by rjl.
                rymu = rjmu * gam;
                rymup = rymu * (p + q / gam);
                ry1 = xmu * xi * rymu - rymup;
            }

            // The same factor rescales the value stored before the downward recurrence, giving J
            // and J' at the requested order.
            fact = rjmu / rjl;
            jo = rjl1 * fact; // Scale original J and its derivative.
            jpo = rjp1 * fact;

            // Upward recurrence is stable for Y, so Y_mu is carried up to Y_nu.
            for (i = 1; i <= nl; i++) // upward recurrence of Y_nu
            {
                rytemp = (xmu + i) * xi2 * ry1 - rymu;
                rymu = ry1;
                ry1 = rytemp;
            }

            yo = rymu;
            ypo = nu * xi * rymu - ry1;
            xo = x;
            nuo = nu; // Stow values for Bessel function computation
        }

        private double jnu(double nu, double x)
        {
            if (nu != nuo || x != xo) // prior call was not a repeat 
            {
                besseljy(nu, x);
            }
            return jo;
        }

        private double ynu(double nu, double x)
        {
            if (nu != nuo || x != xo) // prior call was not a repeat 
            {
                besseljy(nu, x);
            }
            return yo;
        }

        private void sphbes(int n, double x)
        {
            double factor;
            double order;

            if (n < 0 || x <= 0.0)
            {
                throw new System.ArgumentException("bad arguments in sphbes");
            }

            // j_n(x) = sqrt(pi / (2x)) * J_{n+1/2}(x); the same holds for y_n with Y.
            order = n + 0.5;
            besseljy(order, x);
            factor = Math.Sqrt(Math.PI / 2.0) / Math.Sqrt(x);
            sphjo = factor * jo; // compute spherical values
            sphyo = factor * yo;
            // Product rule on sqrt(pi/2) * x^(-1/2) * J: the derivative adds -j/(2x).
            sphjpo = factor * jpo - sphjo / (2.0 * x);
            sphypo = factor * ypo - sphyo / (2.0 * x);
            sphno = n; // remember current n
        }
    }
}
