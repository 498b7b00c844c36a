/*
 * Advances a set of ODE variables by one adaptive step of the embedded Cash-Karp Runge-Kutta
 * scheme. Integrate takes derivatives at the start point and fixes a per-component scale. It then
 * calls _MakeIntegrationStep repeatedly, shrinking h until the largest scaled error is within
 * Accuracy, and proposes the next step size. The derivs callback marks which components it
 * integrates through _integrated. The optional values callback supplies the other components
 * directly and marks them in _computed. Every scratch array is an instance field reused by every
 * call.
 */
using System;

namespace Weldetec.Integrator
{
    using Framework;
    using Mathlib;

    // Reference
    // Press W. H.; Teukolsky, S. A., Vetterling, W. T., and Flannery, B. P.
    //                    Numerical Recipes in C (second edition), Cambridge University Press, 1992

    public class RungeKuttaIntegrator : IODEIntegrator
    {
        /// <summary>
        /// Added to each scale entry so the division by _yscal stays finite when a component and
        /// its derivative are both zero.
        /// </summary>
        public const double TINY = 1.0e-30;
        public const double DefaultAccuracy = 1.0e-8;

        private const double SAFETY = 0.9;
        /// <summary>
        /// Exponent for growing h after an accepted step; PSHRNK below is the exponent for
        /// shrinking it after a rejected one.
        /// </summary>
        private const double PGROW = -0.2;
        private const double PSHRNK = -0.25;
        /// <summary>
        /// At errmax = ERRCON the growth formula 0.9*h*errmax^-0.2 gives exactly 5h, since
        /// (5/0.9)^-5 is about 1.89e-4. Below it hnext is capped at 5h; for example errmax = 0.01
        /// gives 0.9*2.51*h, about 2.26h.
        /// </summary>
        private const double ERRCON = 1.89e-4;
        /// <summary>
        /// A rejected step never shrinks h below a tenth of its previous value.
        /// </summary>
        private const double MaxStepReductionFactor = 0.1;
        private const double MaxStepIncreaseFactor = 5.0;

        private int _n;

        /// <summary>
        /// Stage derivatives of the scheme; the first-stage derivative is kept separately in _dydx.
        /// </summary>
        private double[] _ak2;
        private double[] _ak3;
        private double[] _ak4;
        private double[] _ak5;
        private double[] _ak6;
        /// <summary>
        /// Holds intermediate stage states and, from Integrate, also serves as the yout array of
        /// the final result.
        /// </summary>
        private double[] _ytemp;
        private double[] _yComputed;
        private double[] _yerr;
        private double[] _dydx;
        
        /// <summary>
        /// Fixed for the whole Integrate call and used as the divisor for every component's error
        /// estimate.
        /// </summary>
        private double[] _yscal;
        private double _accuracy = DefaultAccuracy;

        // objects that determine which variables are
        // integrated and which are obtained from ComputeValue callback
        private bool[] _integrated;
        /// <summary>
        /// Set by the values callback for components it filled. Both flag arrays are cleared before
        /// each derivs call.
        /// </summary>
        private bool[] _computed;

        /// <summary>
        /// Allocates every scratch array with length dimension and throws for a dimension of zero
        /// or less.
        /// </summary>
        public RungeKuttaIntegrator(int dimension)
        {
            if(dimension <= 0)
            {
                throw new WeldetecException("Dim. must be > 0");
            }

            _n = dimension;

            _ak2 = new double[_n]; _ak3 = new double[_n]; _ak4 = new double[_n]; _ak5 = new double[_n]; _ak6 = new double[_n];
            _ytemp = new double[_n]; _yComputed = new double[_n]; _yerr = new double[_n]; _dydx = new double[_n];
            _yscal = new double[_n]; _integrated = new bool[_n];_computed = new bool[_n];
            _ResetCompletedFlags();
        }

        /// <summary>
        /// Bound on the largest scaled error; with 1e-8, each component's error must stay within
        /// 1e-8 of its _yscal entry.
        /// </summary>
        public double Accuracy
        {
            get { return _accuracy; }
            set { _accuracy = value; }
        }

        public InterceptIntegration ScaleVectorAccessor { get; set; }

        /// <summary>
        /// On return x is advanced by hdid and the elements of y are overwritten with the new
        /// state; hnext is the suggested size for the next call.
        /// </summary>
        public void Integrate(ref double x, ref double[] y, double htry, out double hdid, out double hnext,
            Derivative derivs,
            ComputeValues values)
        {
            double errmax, h, xnew;
            double eps = Accuracy;

            // Gives the first derivs call clean flags to mark the integrated components.
            _ResetCompletedFlags();

            //..split into dy of the variables full integrated
            // and dys of the remainder
            derivs( x, y, ref _dydx, ref _integrated);

            h = htry;

            // Example: y = 2, dy/dx = -3, h = 0.1 gives a scale of 2 + 0.3 + TINY, about 2.3.
            for (int i = 0; i < _n; i++)
                _yscal[i] = Math.Abs(y[i]) + Math.Abs(_dydx[i] * h) + TINY;

            //..Don't change the scaling vector within a single step!

            for (; ; )
            {
                // Every attempt starts again from the same y and _dydx; only h differs between
                // attempts.
                _MakeIntegrationStep(y, _dydx, x, h, ref _ytemp, ref _yerr, 
                                    derivs, values);

                errmax = 0.0;
                for (int i = 0; i < _n; i++)
                    errmax = Math.Max(errmax, Math.Abs(_yerr[i]));
                // The step is accepted only when every scaled component error is at most eps.
                errmax = errmax / eps;

                if (errmax <= 1.0)
                    break; //step succeded

                // Example: errmax = 16 and h = 0.1 give 0.9*0.1*16^-0.25 = 0.045.
                xnew = SAFETY * h * Math.Pow(errmax, PSHRNK);

                // The Max/Min pair keeps the sign of h for backward integration and limits the
                // shrink to a factor of ten. For example, a proposed 0.001 against h = 0.1 becomes
                // 0.01.
                h = h > 0.0 ? Math.Max(xnew, MaxStepReductionFactor * h)
                          : Math.Min(xnew, MaxStepReductionFactor * h);
                //if x+h is =x, we have a stepsize error

                if(x + h == x)
                {
                    // Reached when h is too small to change x in floating point.
                    ErrorHandler.Error("Stepsize underflow in RungeKuttaIntegrator.Integrate occurred " +
                     $"at x={x}"
,true);
                }
            }
            //step succeeded

            if (errmax > ERRCON)
                hnext = SAFETY * h * Math.Pow(errmax, PGROW);
            else
                hnext = MaxStepIncreaseFactor * h; //maximum increase

            // Sets hdid to the accepted h and advances x by it.
            x += hdid = h;
            // Copies element by element, so the caller's array keeps its identity and _ytemp stays
            // with the integrator.
            for (int i = 0; i < _n; i++)
                y[i] = _ytemp[i];
        }

        /// <summary>
        /// Nodes a2..a6 give the stage positions x + a*h; the b coefficients couple the earlier
        /// stage derivatives.
        /// </summary>
        private static readonly double a2 = 0.2;
        private static readonly double a3 = 0.3;
        private static readonly double a4 = 0.6;
        private static readonly double a5 = 1.0;
        private static readonly double a6 = 0.875;
        private static readonly double b21 = 0.2;
        private static readonly double b31 = 3.0 / 40.0;
        private static readonly double b32 = 9.0 / 40.0;
        private static readonly double b41 = 0.3;
        private static readonly double b42 = -0.9;
        private static readonly double b43 = 1.2;
        private static readonly double b51 = -11.0 / 54.0;
        private static readonly double b52 = 2.5;
        private static readonly double b53 = -70.0 / 27.0;
        private static readonly double b54 = 35.0 / 27.0;
        private static readonly double b61 = 1631.0 / 55296.0;
        private static readonly double b62 = 175.0 / 512.0;
        private static readonly double b63 = 575.0 / 13824.0;
        private static readonly double b64 = 44275.0 / 110592.0;
        private static readonly double b65 = 253.0 / 4096.0;
        /// <summary>
        /// These are the fifth-order weights. The weights for the second and fifth derivatives are
        /// zero, so _ak2 and _ak5 do not enter yout.
        /// </summary>
        private static readonly double c1 = 37.0 / 378.0;
        private static readonly double c3 = 250.0 / 621.0;
        private static readonly double c4 = 125.0 / 594.0;
        private static readonly double c6 = 512.0 / 1771.0;
        /// <summary>
        /// Each dc is the fifth-order weight minus the embedded fourth-order weight. dc5 stands
        /// alone because the fifth-order weight is zero, and dc2 is absent because both weights are
        /// zero.
        /// </summary>
        private static readonly double dc5 = -277.00 / 14336.0;
        private static readonly double dc1 = c1 - 2825.0 / 27648.0;
        private static readonly double dc3 = c3 - 18575.0 / 48384.0;
        private static readonly double dc4 = c4 - 13525.0 / 55296.0;
        private static readonly double dc6 = c6 - 0.25;
        
        /// <summary>
        /// Clears both flag arrays so the next callback marks components afresh.
        /// </summary>
        private void _ResetCompletedFlags()
        {
            for (int i = 0; i < _n; i++)
            {
                _computed[i] = _integrated[i] = false;
            }
        }

        /// <summary>
        /// Each stage applies the tableau to the components marked in _integrated. If derivs
        /// returned false and values is set, values fills the remaining components, which are
        /// copied in where _computed is set. The first stage reuses whatever _integrated holds from
        /// the last derivs call. On a retried step that is the seventh-stage call of the previous
        /// attempt. yerr receives the scaled error estimate.
        /// </summary>
        private void _MakeIntegrationStep(
                                double[] y, double[] dydx, double x, double h,
                                ref double[] yout, ref double[] yerr,
                                Derivative derivs, ComputeValues values)
        {
            //Based on Cash-Karp
            double xa;
            // Starts false so the first stage always offers the values callback a turn.
            bool done = false;

            // Stage 2
            for (int i = 0; i < _n; i++)
                if (_integrated[i])
                    _ytemp[i] = y[i] + h * b21 * dydx[i];

            // Receives the start state y and the flags from the preceding derivs call.
            if(!done && values != null)
                done = values(x,y,ref _yComputed, _integrated, ref _computed);
            for(int i = 0; i < _n; i++)
            {
                // Components neither integrated nor computed keep whatever _ytemp already held.
                if(!_integrated[i] && _computed[i])
                    _ytemp[i] = _yComputed[i];
            }

            //deactivate remaining flags
            _ResetCompletedFlags();

            // Stage 3
            xa = x + a2 * h;
            // The return value decides whether values runs for this stage.
            done = derivs(xa, _ytemp, ref _ak2,
                ref _integrated
                );

            for (int i = 0; i < _n; i++)
                if(_integrated[i])
                    _ytemp[i] = y[i] + h * (b31 * dydx[i] + b32 * _ak2[i]);

            if(!done && values != null)
            done = values(xa, _ytemp, ref _yComputed, _integrated, ref _computed);
            for (int i = 0; i < _n; i++)
            {
                if(!_integrated[i] && _computed[i])
                    _ytemp[i] = _yComputed[i];
            }
            _ResetCompletedFlags();

            // Stage 4
            xa = x + a3 * h;
            done =  derivs(xa, _ytemp, ref _ak3,
                ref _integrated
                );
            for (int i = 0; i < _n; i++)
                if(_integrated[i])
                    _ytemp[i] = y[i] + h * (b41 * dydx[i] + b42 * _ak2[i] + b43 * _ak3[i]);
            if(!done && values != null)
            done = values(xa, _ytemp, ref _yComputed, _integrated, ref _computed);
            for (int i = 0; i < _n; i++)
            {
                if(!_integrated[i] && _computed[i])
                    _ytemp[i] = _yComputed[i];
            }
            _ResetCompletedFlags();

            // Stage 5
            xa = x + a4 * h;
            done = derivs(xa, _ytemp, ref _ak4,
                  ref _integrated
                );
            for (int i = 0; i < _n; i++)
                if(_integrated[i])
                    _ytemp[i] = y[i] + h * (b51 * dydx[i]
                        + b52 * _ak2[i] + b53 * _ak3[i] + b54 * _ak4[i]);

            if(!done && values != null)
            done = values(xa, _ytemp, ref _yComputed, _integrated, ref _computed);
            for (int i = 0; i < _n; i++)
            {
                if(!_integrated[i] && _computed[i])
                    _ytemp[i] = _yComputed[i];
            }
            _ResetCompletedFlags();

            // Stage 6
            xa = x + a5 * h;
            done = derivs(xa, _ytemp, ref _ak5,
                ref _integrated
                );

            for (int i = 0; i < _n; i++)
            {
                if (_integrated[i])
                    _ytemp[i] = y[i] + h * (b61 * dydx[i]
                        + b62 * _ak2[i] + b63 * _ak3[i] + b64 * _ak4[i] + b65 * _ak5[i]);
            }
            if(!done && values != null)
            done = values(xa, _ytemp, ref _yComputed, _integrated, ref _computed); 
            for (int i = 0; i < _n; i++)
            {
                if(!_integrated[i] && _computed[i])
                    _ytemp[i] = _yComputed[i];
            }
            _ResetCompletedFlags();

            // Stage 7
            xa = x + a6 * h;
            done = derivs(xa, _ytemp, ref _ak6,
                ref _integrated
                );

            // Fifth-order result for the integrated components only; the other entries keep their
            // stage-six contents.
            for (int i = 0; i < _n; i++)
            {
                if (_integrated[i])
                    yout[i] = y[i] + h * (c1 * dydx[i] + c3 * _ak3[i] + c4 * _ak4[i] + c6 * _ak6[i]);
            }
            // yout is both input and output here, so the callback writes its components straight
            // into the result at x + h.
            if(!done && values != null)
            done = values(x + h, yout, ref yout, _integrated, ref _computed);

            // Components not integrated get zero error and can never cause a step to be rejected.
            for (int i = 0; i < _n; i++)
            {
                if (_integrated[i] != true)
                {
                    yerr[i] = 0.0;
                }
                else
                    yerr[i] = h * (dc1 * dydx[i] + dc3 * _ak3[i] + dc4 * _ak4[i] + dc5 * _ak5[i] + dc6 * _ak6[i]) / _yscal[i];
            }
        }
    }
}
