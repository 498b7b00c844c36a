/*
 * Computes the complete gamma function and the plain and normalized lower and upper incomplete
 * gamma functions. Each incomplete variant checks a and x and then chooses between two evaluators.
 * It uses gser's power series, which gives the normalized lower value P, when x < a+1, and
 * otherwise gcf's continued fraction, which gives the normalized upper value Q. Both evaluators
 * also return ln Γ(a) from gammln, and the unnormalized variants exponentiate it to scale the
 * result; a variant takes 1-P or 1-Q when the evaluator gives the other half.
 */
using System;

namespace Weldetec.Mathlib {

    /// <summary>
    /// Holds functions that use the complete and incomplete gamma functions.
    /// </summary>
    public static class Gamma {

        /// <summary>
        /// Complete gamma function.
        /// </summary>
        public static double CompleteGamma(double x) {
            // Exponentiates the log-gamma, so for x=5 this gives approximately 24.
            return Math.Exp(gammln(x));
        }

        /// <summary>
        /// Incomplete gamma function.
        /// </summary>
        public static double UpperIncompleteGamma(double a, double x) {
            if (x < 0.0 || a <= 0.0)
                throw new ArgumentException("Invalid arguments in function Gamma.UpperIncompleteGamma");
            double gln;
            // For a=0.5, x=1 takes the series and x=2 takes the continued fraction.
            if (x<a+1.0) {
                /* Use the series representation */
                double gamser;
                gser(a, x, out gamser, out gln);
                // At x=0 gser gives P=0, so the result is Γ(a).
                return (1-gamser)*Math.Exp(gln);
            } else {
                /* Use the continued fractions */
                double gammcf;
                gcf(a, x, out gammcf, out gln);
                return (gammcf)*Math.Exp(gln);
            }
        }

        /// <summary>
        /// Incomplete gamma function.
        /// </summary>
        public static double LowerIncompleteGamma(double a, double x) {
            if (x < 0.0 || a <= 0.0)
                throw new ArgumentException("Invalid arguments in function Gamma.LowerIncompleteGamma");
            double gln;
            if (x<a+1.0) {
                /* Use the series representation */
                double gamser;
                gser(a, x, out gamser, out gln);
                return gamser*Math.Exp(gln);
            } else {
                /* Use the continued fractions */
                double gammcf;
                gcf(a, x, out gammcf, out gln);
                return (1-gammcf)*Math.Exp(gln);
            }
        }

        /// <summary>
        /// Normalized incomplete gamma function.
        /// </summary>
        public static double NormalizedLowerIncompleteGamma(double a, double x) {
            if (x < 0.0 || a <= 0.0)
                throw new ArgumentException("Invalid arguments in function Gamma.NormalizedLowerIncompleteGamma");
            double gln;
            if (x<a+1.0) {
                /* Use the series representation */
                double gamser;
                gser(a, x, out gamser, out gln);
                return gamser;
            } else {
                /* Use the continued fractions */
                double gammcf;
                gcf(a, x, out gammcf, out gln);
                return 1-gammcf;
            }
        }

        /// <summary>
        /// Normalized incomplete gamma function.
        /// </summary>
        public static double NormalizedUpperIncompleteGamma(double a, double x) {
            if (x < 0.0 || a <= 0.0)
                throw new ArgumentException("Invalid arguments in function Gamma.NormalizedUpperIncompleteGamma");
            double gln;
            if (x < a + 1.0) {
                /* Use the series representation */
                double gamser;
                gser(a, x, out gamser, out gln);
                return 1 - gamser;
            } else {
                /* Use the continued fractions */
                double gammcf;
                gcf(a, x, out gammcf, out gln);
                return gammcf;
            }
        }

        /* Constants */
        const int ITMAX=100;
        const double EPS=3.0E-7;
        const double FPMIN=-double.MaxValue;

        /// <summary>
        /// Starts the sum at 1/a and multiplies each term by x/(a+n), stopping once a term falls
        /// below EPS times the running sum.
        /// </summary>
        static void gser( double a, double x, out double gamser, out double gln) {
            double sum,del,ap;
			gln = gammln(a);
			// Returning 0 at x=0 keeps Math.Log(0) out of the prefactor.
			if (x <= 0.0) {
				if (x < 0.0)
                    throw new Framework.WeldetecException("x less than 0 in routine gser");
				gamser=0.0;
				return;
			}
			else {
				ap=a;
				del=sum=1.0/a;
				for (int n=1; n<=ITMAX; n++) {
					++ap;
					del *= x/ap;
					sum += del;
					if (Math.Abs(del) < Math.Abs(sum)*EPS) {
						// The prefactor e^-x·x^a/Γ(a) is built in log space so that x^a and Γ(a)
						// do not overflow before they cancel.
						gamser=(sum*exp(-x+a*Math.Log(x)-(gln)));
						return;
					}
				}
                throw new Framework.WeldetecException("a too large, ITMAX too small in routine gser");
			}
		}
                
		/// <summary>
		/// Evaluates the fraction with Lentz's method, multiplying h by each ratio del until del is
		/// within EPS of 1.
		/// </summary>
		static void gcf( double a, double x, out double gammcf, out double gln) {
		    int i;
			double an,b,c,d,del,h;

			gln=gammln(a);
			b=x+1.0-a;
			c=Double.MaxValue;
			d=1.0/b;
			h=d;
			for (i=1;i<=ITMAX;i++) {
				// For a=0.5, x=2 the first denominator is 2.5; the next is 4.5, with numerator
				// -0.5.
				an = -i*(i-a);
				b += 2.0;
				d=an*d+b;
				if (Math.Abs(d) < FPMIN) d=FPMIN;
				c=b+an/c;
				if (Math.Abs(c) < FPMIN) c=FPMIN;
				d=1.0/d;
				del=d*c;
				h *= del;
				if (Math.Abs(del-1.0) < EPS) break;
			}
			// If ITMAX passes without the break, the current h is used without any error.
			gammcf=exp(-x+a*Math.Log(x)-(gln))*h;
		}
                
		/// <summary>
		/// Builds ln Γ from a fixed six-coefficient series, with y stepping through xx+1 to xx+6,
		/// one step per coefficient.
		/// </summary>
		static double gammln( double xx) {
			int j;
			double x,y,tmp,ser;
			double[] cof=new double[6] { 76.18009172947146, -86.50532032941678,
				24.01409824083091, -1.231739572450155, 0.001208650973866179,
				-0.000005395239384953};

			y=x=xx;
			tmp=x+5.5;
			tmp -= (x+0.5)*Math.Log(tmp);
			ser=1.000000000190015;
			for (j=0;j<=5;j++) ser += cof[j]/++y;
			return -tmp+Math.Log(2.5066282746310005*ser/x);
		}

		static double exp( double x ) {
            return Math.Exp ( x );
		}
	}
}
