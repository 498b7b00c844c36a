using System;
using Weldetec.Framework;
using Weldetec.Mathlib;

namespace Weldetec.Integrator
{
    /// <summary>
    /// Adaptive scheme for integrating a set of ordinary differential equations
    /// using an embedded Runge-Kutta method defined by a Butcher tableau. The
    /// error estimate is taken from the difference between the two sets of weights.
    /// </summary>
    public class GenericRungeKuttaIntegrator : IODEIntegrator
    {
        #region Fields
        double[] c, b, bh, db;
        double[,] a;
        ButcherTableau _tableau;

        /// <summary>
        /// TINY keeps a zero state from giving a zero error scale.
        /// </summary>
        public const double TINY = 1.0E-30;
        public const double DefaultAccuracy = 1.0E-8;

        int nStages;

        double[][] _ak;
        double[] _ytemp;
        double[] _yComputed;
        double[] _yerr;
        double[] _dydx;
        double[] _yscal;
        bool[] _integrated, _computed;

        //integration control
        int _n;
        double _accuracy = DefaultAccuracy;
        const double SAFETY = 0.9;
        const double PGROW = -0.20;
        const double PSHRNK = -0.25;
        /// <summary>
        /// ERRCON = (5/0.9)^(-5), the error below which the PGROW formula would exceed 5x growth.
        /// </summary>
        const double ERRCON = 1.89e-4;
        const double MaxStepReductionFactor = 0.1;
        const double MaxStepIncreaseFactor = 5.0;

        #endregion

        public GenericRungeKuttaIntegrator(int dimension, ButcherTableau tableau)
        {
            if (dimension <= 0)
                throw new WeldetecException("Dim. must be > 0");

            nStages = tableau.nStages;
            _tableau = tableau;
            _n = dimension;

            _ak = new double[nStages][];

            for (int i = 0; i < nStages; ++i)
                _ak[i] = new double[_n];

            int tableauStages = _tableau.nStages;
            c = _tableau.c;
            a = _tableau.a;
            b = _tableau.b;
            bh = _tableau.bh;
            db = _tableau.db;

            // The error weights are the difference of the two weight sets; this overwrites the
            // tableau's db.
            for (int j = 0; j < tableauStages; ++j)
                db[j] = b[j] - bh[j];

            _ytemp = new double[_n];
            _yComputed = new double[_n];
            _yerr = new double[_n];
            _dydx = new double[_n];
            _yscal = new double[_n];
            _integrated = new bool[_n];
            _computed = new bool[_n];
            _ResetCompletedFlags();
        }

        public double Accuracy { get { return _accuracy; } set { _accuracy = value; } }
        public InterceptIntegration ScaleVectorAccessor { get; set; }

        public void Integrate(ref double x, ref double[] y, double htry, out double hdid, out double hnext, Derivative derivs, ComputeValues values)
        {
            _ResetCompletedFlags();
            derivs(x, y, ref _dydx, ref _integrated);
            double h = htry, w, errmax;

            //allows user to set a scaling vector at each point; usually
            //derived from the initial conditions but could be different at each point.
            if (ScaleVectorAccessor != null)
                ScaleVectorAccessor(x, _yscal);
            else
            {
                for (int i = 0; i < _n; ++i)
                    _yscal[i] = Math.Abs(y[i]) + Math.Abs(_dydx[i] * h) + TINY;
            }



            while (true)
            {
                _MakeIntegrationStep(y, _dydx, x, h, ref _ytemp, ref _yerr, derivs, values);
                errmax = 0.0;
                for (int i = 0; i < _n; i++)
                    errmax = Math.Max(errmax, Math.Abs(_yerr[i]));
                // yerr is already scaled relative to _yscal, so this divides by a pure tolerance.
                errmax /= Accuracy;   //scale relative to required tolerance
                if (errmax <= 1.0) break;  //step succeded, else compute new stepsize and retry
                w = SAFETY * h * (Math.Pow(errmax, PSHRNK));
                // Shrink is limited to 10x per retry and keeps the sign of h for backward
                // stepping.
                h = (h > 0.0 ? Math.Max(w, MaxStepReductionFactor * h) : Math.Min(w, MaxStepReductionFactor * h));
                if (x + h == x)
                    ErrorHandler.Error(string.Format("Stepsize underflow in RungeKuttaIntegrator.Integrate occurred at x={0}", x));
            }

            // Growth follows h*errmax^-0.2 with 0.9 safety, capped at 5x.
            if (errmax > ERRCON)
                hnext = SAFETY * h * (Math.Pow(errmax, PGROW));
            else
                hnext = MaxStepIncreaseFactor * h;

            x = x + h;
            hdid = h;


            for (int i = 0; i < _n; ++i)
            {
                y[i] = _ytemp[i];
            }

        }//end RungeKuttaIntegrator::Integrate

        void _ResetCompletedFlags()
        {
            for (int i = 0; i < _n; i++)
                _computed[i] = _integrated[i] = false;
        }

        void _MakeIntegrationStep(double[] y, double[] dydx, double x, double h, ref double[] yout, ref double[] yerr,
            Derivative dydx_function, ComputeValues computedValues)
        {
            double x_a;
            bool derivativesComputed = false;
            double sum;
            int m;

            //first work out the a1 value
            for (int i = 0; i < _n; ++i)
            {
                // Only integrated components advance through stages; others come from
                // computedValues.
                if (_integrated[i] == true)
                    _ytemp[i] = y[i] + h * a[1, 0] * dydx[i];
            }

            if (!derivativesComputed && computedValues != null)
                derivativesComputed = computedValues(x, y, ref _yComputed, _integrated, ref _computed);
            for (int i = 0; i < _n; ++i)
                if (_integrated[i] == false && _computed[i] == true)
                    _ytemp[i] = _yComputed[i];

            // Stages 1..nStages-2 each build the input for the next stage; the last stage is done
            // after the loop.
            for (int ialpha = 1; ialpha < nStages - 1; ialpha++)
            {
                // The flags are cleared before every derivs call, which sets them again.
                _ResetCompletedFlags();
                x_a = x + c[ialpha] * h;

                derivativesComputed = dydx_function(x_a, _ytemp, ref _ak[ialpha], ref _integrated);
                //copmute next y by summing a-coeffients * function values
                for (int i = 0; i < _n; ++i)
                {
                    sum = a[ialpha + 1, 0] * dydx[i];
                    for (int j = 1; j <= ialpha; j++)
                        sum += a[ialpha + 1, j] * _ak[j][i];
                    if (_integrated[i] == true)
                        _ytemp[i] = y[i] + h * sum;
                }

                if (!derivativesComputed && computedValues != null)
                    derivativesComputed = computedValues(x_a, _ytemp, ref _yComputed, _integrated, ref _computed);
                for (int i = 0; i < _n; ++i)
                {
                    if (_integrated[i] == false && _computed[i] == true)
                        _ytemp[i] = _yComputed[i];
                }
            }
            m = nStages - 1;
            _ResetCompletedFlags();
            x_a = x + c[m] * h;
            derivativesComputed = dydx_function(x_a, _ytemp, ref _ak[m], ref _integrated);

            //the last K computation - for b - has now been done, so we can sum up all the final contributions here
            //to compute the final update using b as the weights, and the difference between the b and bh vectors
            //as the error extimate weights
            for (int i = 0; i < _n; ++i)
            {
                if (_integrated[i] == true)
                {
                    sum = b[0] * dydx[i];
                    for (int j = 1; j < nStages; j++)
                        sum += b[j] * _ak[j][i];
                    yout[i] = y[i] + h * sum;
                }
            }
            // Outputs that are not integrated are written straight into yout from the end of step
            // state.
            if (!derivativesComputed && computedValues != null)
                derivativesComputed = computedValues(x + h, yout, ref yout, _integrated, ref _computed);

            for (int i = 0; i < _n; ++i)
            {
                if (_integrated[i] == true)
                {
                    sum = db[0] * dydx[i];
                    for (int j = 1; j < nStages; j++)
                        sum += db[j] * _ak[j][i];
                    // Returns a scaled error, so errmax in Integrate is already relative.
                    yerr[i] = h * sum / _yscal[i];
                }
                else
                    yerr[i] = 0.0;
            }

        }//end _MakeIntegrationStep

    }
}
