using System;
using Weldetec.Framework;

namespace Weldetec.Mathlib
{
	/// <summary>
	/// Static methods providing basic tools for statistical calculations.
	/// </summary>
    public static class Statistics
    {
		/// <summary>
		/// Error function approximation from Numerical Recipes page 214.
		/// </summary>
		public static double Errf( double x )
		{
			// Shares the accuracy of Errfc; for large negative x the result is computed as 1 − (2
			// − small), losing relative precision near −1.
			return 1.0 - Errfc( x );
		}
		/// <summary>
		/// Complementary error function approximation from Numerical Recipes page 214.
		/// Relative accuracy is within 1.2E-7 for any argument.
		/// </summary>
		public static double Errfc( double x )
		{
			// Coefficients of the Chebyshev-type fit to erfc; changing any of them breaks the
			// quoted 1.2E-7 accuracy.
			const double a1 = -1.26551223; 
			const double a2 = 1.00002368;
			const double a3 = 0.37409196;
			const double a4 = 0.09678418;
			const double a5 = -0.18628806;
			const double a6 = 0.27886807;
			const double a7 = -1.13520398;
			const double a8 = 1.48851587;
			const double a9 = -0.82215223;
			const double a10 = 0.17087277;

			double t;
            double absx = Math.Abs(x);
			// The fit is made for non-negative arguments only; negative x is handled by symmetry
			// below.
			t = 1.0/( 1.0 + 0.5*absx );
            double erfc = t*Math.Exp( -absx*absx + a1 + 
				t*(a2 + t*(a3 + t*(a4 + t*(a5 + 
				t*(a6 + t*(a7 + t*(a8 + t*(a9 + t*a10)))))))) );

			// Uses erfc(−x) = 2 − erfc(x).
			return ( x >= 0.0 ) ? erfc : 2.0 - erfc;
			
		}

		/// <summary>
		/// Gauss error function.
		/// </summary>
		public static double Erf(double x)
		{
            // erf(x) = P(1/2, x²) with the sign of x restored, since erf is odd.
            return (x < 0 ? -1 : 1) * Gamma.NormalizedLowerIncompleteGamma(0.5, (x * x)); 
		}

		/// <summary>
        /// Complementary Gauss error function
        /// </summary>
		public static double Erfc(double x)
		{
            // For x < 0, erfc(x) = 1 + erf(|x|) = 1 + P(1/2, x²).
            return x < 0 ? 1 + Gamma.NormalizedLowerIncompleteGamma(0.5, (x * x)) : Gamma.NormalizedUpperIncompleteGamma(0.5, (x * x));
        }

		/// <summary>
		/// Inverse of the Gauss error function.
		/// </summary>
        public static double InvErf(double x)
        {
			// Closed-form approximation; x must lie in (−1, 1), since |x| ≥ 1 makes the log
			// infinite or NaN.
			double  a = Math.Log(1.0 - x*x);
			double t = 4.330746750799873 + 0.5*a;
			double erfinv = -t + Math.Sqrt( t*t - a/(0.147));

            // The formula gives the square of the result, so the root is taken and the sign of x
            // reapplied.
            if (x > 0)
                erfinv = Math.Sqrt(erfinv);
            else if (x < 0)
                erfinv = -Math.Sqrt(erfinv);
            else
                erfinv = 0;

            return erfinv;
        }

        /// <summary>
        /// Randomizes the order of the given array.
        /// </summary>
        public static void Shuffle<T>(T[] array)
        {
            Random sorter = new Random();
            int size = array.Length;
            // Fisher–Yates: each pass swaps a random element from the unshuffled prefix [0, size)
            // into position size − 1.
            while (size > 1)
            {
                int k = sorter.Next(size);
                size--;
                T tmp = array[size];
                array[size] = array[k];
                array[k] = tmp;
            }
        }

        /// <summary>
        /// Computes the statistical mean of the given values
        /// </summary>
        /// <param name="x">A list of values.</param>
        public static double Mean(double[] x)
        {
            int n = x.Length;
            double mean = 0;
            for (int i = 0; i < n; i++)
            {
                mean += x[i];
            }
            // An empty array gives 0/0, i.e. NaN.
            mean /= n;
            return mean;
        }

        /// <summary>
        /// Compute the covariance of two quantities x and y.
        /// </summary>
        public static double Covariance(double[] x, double[] y)
        {
            double product = 0;
            double mean_x = 0;
            double mean_y = 0;
            if (x.Length != y.Length)
            {
                ErrorHandler.Error("Statistics.Covariance: Arguments must have same dimension", true);
            }
            // n is a double so that the divisions below are floating point; empty input yields
            // NaN.
            double n = x.Length;
            for (int i = 0; i < n; i++)
            {
                mean_x += x[i];
                mean_y += y[i];
                product += x[i] * y[i];
            }
            product /= n;
            mean_x /= n;
            mean_y /= n;

            // Population covariance E[xy] − E[x]E[y], dividing by n, not n − 1.
            return product - mean_x*mean_y;
        }

        /// <summary>
        /// Computes the covariance of two quantities x and y where the means of
        /// the quantities are known and not re-calculated.
        /// </summary>
        public static double Covariance(double[] x, double[] y, double ex, double ey)
        {
            double product = 0;
            if (x.Length != y.Length)
            {
                ErrorHandler.Error("Statistics.Covariance: Arguments must have same dimension", true);
            }
            double n = x.Length;
            for (int i = 0; i < n; i++)
            {
                product += x[i] * y[i];
            }
            product /= n;

            return product - ex * ey;
        }

        /// <summary>
        /// Standard deviation of the given observation x.
        /// </summary>
        public static double StandardDeviation(double[] x)
        {
            return Math.Sqrt( Variance(x) );
        }

        /// <summary>
        /// The variance of the observation x.
        /// </summary>
        public static double Variance(double[] x)
        {
            // Population variance of x, computed as its covariance with itself.
            return Covariance(x, x);
        }

        /// <summary>
        /// The variance of the observation x, expectation value of x being known.
        /// </summary>
        public static double Variance(double[] x, double ex)
        {
            return Covariance(x, x, ex, ex);
        }

        /// <summary>
        /// Computes the correlation coefficient of the quantities x and y.
        /// </summary>
        public static double Correlation(double[] x, double[] y)
        {
            double cov = Covariance(x, y);
            double varX = Variance(x);
            double varY = Variance(y);

            // NaN when either variance is zero.
            return cov / Math.Sqrt(varX * varY);
        }

        /// <summary>
        /// Computes the chi-square quantity: a sum of squared distances between the expectation values and sample values with
        /// uncertainties.
        /// </summary>
        public static double ChiSquare(double[] x, double[] y, double[] sigma)
        {
            int n = x.Length;
            double chi = 0;
            for (int i = 0; i < n; i++)
            {
                // sigma must be nonzero in every entry; x, y and sigma are all read up to the
                // length of x.
                double dist = (y[i] - x[i]) / sigma[i];
                chi += dist * dist;
            }
            return chi;
        }
    }  // End of Statistics class
}
