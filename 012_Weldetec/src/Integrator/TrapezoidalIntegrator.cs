using Weldetec.MathInterface;
using Weldetec.Framework;
using System;

namespace Weldetec.Integrator
{
    /// <summary>
    /// Numerical integration, using the Trapezoidal rule. This routine is adapted from
    /// Numerical Recipies in C page 134, or publically available STL source.
    /// </summary>
    public class TrapezoidalIntegrator : BaseIntegrator, IIterativeFunctionIntegrator
    {
        /// <summary>
        /// This fixed relative tolerance ignores the inherited Tolerance property.
        /// </summary>
        const double EPS = 1.0e-5;
        const int JMAX = 20;

        public TrapezoidalIntegrator() { }
        
        public double Integrate(Func<double, double> f, double a, double b)
        {
            double dS;
            double ds_temp = 0.0;

            for (int iStep = 1; iStep <= JMAX; ++iStep)
            {
                dS = Trapezoid(f, a, b, iStep);
                // Requiring six levels avoids accepting two coarse estimates that agree by chance.
                if (iStep > 5) //avoid spurious convergence
                {
                    if (Math.Abs(dS - ds_temp) < EPS * Math.Abs(ds_temp) || dS == 0.0 && ds_temp == 0.0)
                        return dS;
                }
                ds_temp = dS;
            }
            //we shouldn't get here
            throw new WeldetecException("Too many stpes in routine TrapezoidalIntegrator.Integrate");
        }
    }
}
