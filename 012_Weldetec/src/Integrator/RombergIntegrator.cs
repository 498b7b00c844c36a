/*
 * Integrates a function over [a, b] by Romberg extrapolation of trapezoid estimates, in one of two
 * forms fixed at construction. Simple calls the inherited Trapezoid stage by stage, extrapolates
 * in the array s with precomputed powers of 4, and stops on a relative change below Tolerance.
 * Mofa builds its own trapezoid refinements in two swapped rows and stops on an absolute change.
 * powers is filled only by the Simple setup, and the rows are allocated only by the Mofa setup;
 * both forms throw a WeldetecException at the JMAX limit.
 */
using System;
using Weldetec.MathInterface;
using Weldetec.Framework;

namespace Weldetec.Integrator
{
    /// <summary>
    /// Integration routine adapted from Numerical Recipies: Chapter 4.
    /// </summary>
    public class RombergIntegrator : BaseIntegrator, IIterativeFunctionIntegrator
    {
        private const int JMAX = 20;
        private RombergIntegrationImplementation _implementationUsed;
        private double[] s = new double[JMAX];
        private double[] powers = new double[JMAX];

        //Mofa implementation storage
        double[] _row1;
        double[] _row2;

        public RombergIntegrator()
        {
            _InitSimpleImplementation();
        }

        public RombergIntegrator(RombergIntegrationImplementation implementationUsed)
        {
            _implementationUsed = implementationUsed;
            switch (implementationUsed)
            {
                case RombergIntegrationImplementation.Simple:
                    _InitSimpleImplementation();
                    break;
                case RombergIntegrationImplementation.Mofa:
                    _InitMofaImplementation();
                    break;
            }
        }

        public double Integrate(Func<double,double> f, double a, double b)
        {
            // Stays NaN when the stored implementation matches neither case.
            double value = double.NaN;
            switch (_implementationUsed)
            {
                case RombergIntegrationImplementation.Simple:
                    value = _SimpleImplementation(f, a, b);
                    break;
                case RombergIntegrationImplementation.Mofa:
                    value = _MofaImplementation(f, a, b);
                    break;
            }
            return value;
        }

        private void _InitSimpleImplementation()
        {
            powers[0] = 1;
            // powers[j] = 4^j is the extrapolation factor for column j+1: 4, 16, 64 and so on.
            for (int j = 1; j < JMAX; j++)
                powers[j] = Math.Pow(4.0, j);
        }

        private void _InitMofaImplementation()
        {
            _row1 = new double[JMAX + 1];
            _row2 = new double[JMAX + 1];
        }

        private double _SimpleImplementation(Func<double, double> f, double a, double b)
        {
            int i, j;
            double tol = ak;
            double s_prev = double.NaN;
            double factor;

            // s is reset to NaN so that no value from an earlier integral carries into this one.
            for (j = 1; j < JMAX; j++)
            {
                s[j] = double.NaN;
            }

            for (i = 1; i < JMAX; i++)
            {
                // In row i, s[1] takes trapezoid stage i, called in the order i = 1, 2, ... that
                // Trapezoid needs. Each higher column combines it with the previous row's entry
                // saved in s_prev; column 2, for example, is (4*s[1] - s_prev)/3. s[i] serves as
                // the scratch slot and ends as the row's last column.
                for (j = 1; j <= i; j++)
                {
                    if (j == 1)
                    {
                        s_prev = s[j];
                        s[j] = Trapezoid(f, a, b, i);
                    }
                    else
                    {
                        factor = powers[j - 1];
                        s[i] = (factor * s[j-1] - s_prev) / (factor - 1.0);
                        s_prev = s[j];
                        s[j] = s[i];
                    }
                }
                // Converges when the last two columns of the row agree relative to the earlier
                // one; at i = 1, s[0] is 0, so the test cannot pass.
                if (Math.Abs(s[i] - s[i - 1]) < tol * Math.Abs(s[i-1]) 
                    || (i == JMAX - 1 && s[i] == 0.0 && s[i-1] == 0.0))
                    return s[i];
            }
            throw new WeldetecException("Too many steps in routine RombergIntegrator.Integrate (default implementation)");
        }

        private double _MofaImplementation(Func<double, double> func, double a, double b)
        {
            // An empty interval returns 0 without evaluating func.
            if (a == b) return 0.0;
            double span = b - a;
            double TOLERANCE = ak;

            double[] previousRow = _row1;
            double[] currentRow = _row2;

            previousRow[0] = (span / 2.0) * (func(a) + func(b));

            double fractionError = double.MaxValue;
            int iStep = 0;
            int nPts = 1;
            while ((fractionError > TOLERANCE) && (iStep < JMAX))
            {
                iStep++;
                nPts *= 2;
                double[] swap = previousRow;
                previousRow = currentRow;
                currentRow = swap;
                span /= 2.0;
                double middleSum = 0;
                // Only the odd-indexed points are new at this level: with nPts = 2 and span =
                // (b-a)/2, the single new point is the midpoint.
                for (int i = 1, Ninc = 2; i < nPts; i += Ninc)
                {
                    middleSum += func(a + i*span);
                }

                //now refine the trapezoid approximation for this step
                //use the simple formula (current js row entry 0) = 
                //(previous row entry 0)/2 + (del t/2) * 
                //(sum of psuedo-trap evaluations in between old points)

                currentRow[0] = (previousRow[0] / 2.0) + middleSum * span;

                //now move over to higher order iterations
                for (int j = 1; j <= iStep; j++)
                {
                    // Extrapolation step with divisor 4^j - 1, using the same column of the
                    // previous row; rows have JMAX+1 slots because iStep can reach JMAX.
                    currentRow[j] = currentRow[j - 1] + ((currentRow[j - 1] - previousRow[j - 1]) / (Math.Pow(4.0, j) - 1.0));
                }

                // Uses the absolute, not relative, difference of the last two columns, compared
                // with Tolerance.
                fractionError = Math.Abs(currentRow[iStep] - currentRow[iStep - 1]);
            }
            //finished

            if (iStep >= JMAX)
                throw new WeldetecException("Too many steps in routine RombergIntegrator.Integrate (Mofa implementation)");
            return currentRow[iStep];
        }
    }
}
