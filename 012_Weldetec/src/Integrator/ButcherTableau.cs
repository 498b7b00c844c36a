/*
 * Holds the arrays of an explicit Runge-Kutta scheme with nStages stages: nodes c, matrix a and
 * weight sets b and bh, plus db, which GenericRungeKuttaIntegrator fills with b minus bh; every
 * entry starts at zero.
 */
using System;

namespace Weldetec.Integrator
{
    /// <summary>
    /// Class to hold Butcher tableai for integration methods.
    /// </summary>
    public class ButcherTableau
    {
        public int nStages;
        public double[] c;
        public double[,] a;
        public double[] b;
        public double[] bh;
        public double[] db;

        public ButcherTableau(int n)
        {
            nStages = n;
            c = new Double[n];
            a = new Double[n, n];
            b = new Double[n];
            bh = new Double[n];
            db = new Double[n];
        }
    }
}
