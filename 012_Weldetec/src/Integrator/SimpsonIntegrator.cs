using Weldetec.MathInterface;
using Weldetec.Framework;
using System;

namespace Weldetec.Integrator
{
    /// <summary>
    /// Numerical integration, using Simpson's rule. This routine is adapted from
    /// Numerical Recipies in C page 139.
    /// </summary>
    public class SimpsonIntegrator : BaseIntegrator, IIterativeFunctionIntegrator
    {
        private const int JMAX = 20;

		public double Integrate( Func<double, double>f, double a, double b)
        {
            double dS, dST;
            double dOS = 0.0, dOST = 0.0;

            for (int iStep = 1; iStep <= JMAX; ++iStep)
            {
                //now use the results of the extended trap integrator to obtain a simpson's rule 
                //estimate (which will be better than the extended trapazodial or another simpsons)
                dST = Trapezoid(f, a, b, iStep);
                // Simpson from two trapezoid levels: S = (4*T_n - T_{n-1})/3.
                dS = (4.0 * dST - dOS) / 3.0;
                // Early levels are too coarse to trust, so convergence is tested only from step 6
                // onward.
                if (iStep > 5) //avoid spurious convergence
                {
                    if (Math.Abs(dS - dOST) < ak * Math.Abs(dOST) || dS == 0.0 && dOST == 0.0)
                        return dS;
                }
                dOST = dS;
                dOS = dST;
            }
            //we shouldn't get here
            throw new WeldetecException("Too many stpes in routine SimpsonIntegrator.Integrate");
        }
    }
}
