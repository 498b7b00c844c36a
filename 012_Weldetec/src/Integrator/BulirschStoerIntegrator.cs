/*
 * Advances a system of ODEs by one adaptive step with the Bulirsch-Stoer method. Integrate runs
 * the modified midpoint method with 2, 4, 6 and more substeps and extrapolates each result towards
 * zero substep size. It stops once the scaled error falls below Accuracy; otherwise it shrinks h
 * and repeats. Between calls the object keeps _kopt, the predicted next x (_xnew) and the work
 * tables for the last accuracy, so a caller who passes back the returned x and hnext continues the
 * same order control.
 */
using System;
using Weldetec.Framework;
using Weldetec.Mathlib;

namespace Weldetec.Integrator
{
    /// <summary>
    /// Integrate a system of first-order ordinary differential equations (ODE) with 
    /// accuracy monitoring, using the Bulirsch-Stoer algorithm as decribed in Numerical Recipies
    /// section 16.4.
    /// </summary>
    public class BulirschStoerIntegrator : IODEIntegrator
    {
        #region Class Variables
        const int KMAXX = 8;
        const int IMAXX = (KMAXX + 1);
        const double SAFE1 = 0.25, SAFE2 = 0.7,
            REDMAX = 1.0e-5, REDMIN = 0.7;
        const double TINY = 1.0e-30, SCALMX = 0.1;

        int _n;
        double _accuracy;
        bool[] _integrated;
        bool[] _computed;
        int _kmax, _kopt;
        double _xnew;

        double[] _a;
        double[,] _alf;
        int[] _nseq;
        double[,] _d;
        double[] _err, _x;
        double[] _ysav, _yerr, _yseq, _dydx, _yscal;
        double[] _c, _ym, _yn;
        bool _first = true;
        double _epsold = -1.0;
        #endregion

        #region Construction and Initialization

        public BulirschStoerIntegrator(int dimension)
        {
            if (dimension <= 0)
                throw new WeldetecException("Dim. must be > 0");

            _n = dimension;
            _a = new double[IMAXX + 1];
            _alf = new double[KMAXX + 1, KMAXX + 1];

            // Substep counts per extrapolation row; index 0 is unused, so row k uses _nseq[k] = 2k
            // substeps.
            _nseq = new int[] { 0, 2, 4, 6, 8, 10, 12, 14, 16, 18 };
            _d = new double[_n, KMAXX + 1];
            _err = new double[KMAXX + 1];
            _x = new double[KMAXX + 1];
            _yerr = new double[_n];
            _ysav = new double[_n];
            _yseq = new double[_n];
            _dydx = new double[_n];
            _yscal = new double[_n];
            _c = new double[_n];
            _ym = new double[_n];
            _yn = new double[_n];
            _integrated = new bool[_n];
            _computed = new bool[_n];
        }
        #endregion

        public double Accuracy { get { return _accuracy; } set { _accuracy = value; } }
        public InterceptIntegration ScaleVectorAccessor { get; set; }

        public void Integrate(ref double xx, ref double[] y, double htry, out double hdid, out double hnext, Derivative derivs, ComputeValues values)
        {
            int i = 0, iq = 0, k = 0, kk = 0, km = 0;
            double eps1, fact, h, red = 0.0, scale = 1.0, work, wrkmin, fractionError, fscale, xest;
            bool reduct = false;
            bool exitLoop = false;
            double accuracy = Accuracy;
            fractionError = 1.0;
            hnext = hdid = 0.0;

            // The start derivative is computed once per call and reused by every row and every
            // retry after a reduction; when derivs returns false and a values callback is given,
            // that callback is called as well.
            if (!derivs(xx, y, ref _dydx, ref _integrated) && values != null)
                values(xx, y, ref _yseq, _integrated, ref _computed);
            fscale = htry;
            for (i = 0; i < _n; i++)
            {
                // Error is measured relative to this scale; TINY keeps the divisor non-zero when a
                // component and its derivative are both zero.
                _yscal[i] = Math.Abs(y[i]) + Math.Abs(_dydx[i] * fscale) + TINY;
            }

            // _epsold starts at -1, so the first call and any call with a new Accuracy rebuild the
            // work tables; hnext and _xnew are set to -1e29 so the check below forces a fresh
            // start.
            if (accuracy != _epsold)
            {
                hnext = _xnew = -1.0e29;
                eps1 = SAFE1 * accuracy;
                // _a[k] is the cumulative work, in derivative evaluations, needed to reach row k:
                // _a[1]=3, _a[2]=3+4=7, _a[3]=7+6=13.
                _a[1] = _nseq[1] + 1;
                for (k = 1; k <= KMAXX; k++)
                    _a[k + 1] = _a[k] + _nseq[k + 1];
                //compute _alf[k,q] for q < r
                for (iq = 2; iq <= KMAXX; iq++)
                {
                    for (k = 1; k < iq; k++)
                        _alf[k, iq] = Math.Pow(eps1, ((_a[k + 1] - _a[iq + 1]) / ((_a[iq + 1] - _a[1] + 1.0) * (2 * k + 1))));
                }
                _epsold = accuracy;
                // Selects the largest column worth its work at this accuracy; _kmax ends at
                // the first column that fails the test, or at KMAXX if none fails.
                _kmax = KMAXX;
                for (int kopt = 2; kopt < KMAXX; kopt++)
                {
                    _kopt = kopt;
                    if (_a[kopt + 1] > _a[kopt] * _alf[kopt - 1, kopt])
                    {
                        _kmax = kopt;
                        break;
                    }
                }
            }

            h = fscale;
            // _ysav keeps the starting state because y is overwritten by each extrapolation; every
            // row and every retry restarts from it.
            for (i = 0; i < _n; i++)
                _ysav[i] = y[i];

            // If the caller did not continue from the x and step predicted last time, order
            // control restarts at _kmax with _first set, so convergence is checked at every row.
            if (xx != _xnew || h != hnext)
            {
                _first = true;
                _kopt = _kmax;

            }
            reduct = false;

            while (true)
            {
                for (k = 1; k <= _kmax; k++)
                {
                    km = k;
                    _xnew = xx + h;
                    if (_xnew == xx)
                        ErrorHandler.Error("Stepsize underflow in BulirschStoerIntegrator.Integrate", true);
                    _ModifiedMidPointMethod(_ysav, _dydx, _n, xx, h, _nseq[k], ref _yseq, derivs, values);
                    // Extrapolates in h/n with exponent 2; _PolynomialExtrapolation uses xest as
                    // its abscissa.
                    xest = (h / _nseq[k]) * (h / _nseq[k]);
                    // Example: h = 0.1 and k = 1 (2 substeps) give xest = 0.05^2 = 0.0025.
                    _PolynomialExtrapolation(k, xest, _yseq, ref y, ref _yerr);
                    if (k != 1)
                    {
                        fractionError = TINY;
                        for (i = 0; i < _n; i++)
                            fractionError = Math.Max(fractionError, Math.Abs(_yerr[i] / _yscal[i]));
                        fractionError /= accuracy;
                        kk = k - 1;
                        // _err[kk] estimates the step factor needed for column kk: fractionError 4
                        // with kk = 1 gives (4/0.25)^(1/3), about 2.52.
                        _err[kk] = Math.Pow((fractionError / SAFE1), 1.0 / (2 * kk + 1));
                    }
                    // Except on a fresh start, convergence is only tested from row _kopt-1 upward;
                    // the branches below pick a reduction factor when convergence at or beyond
                    // _kopt looks unlikely.
                    if (k != 1 && (k >= _kopt - 1 || _first))
                    {
                        if (fractionError < 1.0)
                        {
                            exitLoop = true;
                            break;
                        }
                        else if (k == _kmax || k == _kopt + 1)
                        {
                            red = SAFE2 / _err[kk];
                            break;
                        }
                        else if (k == _kopt && _alf[_kopt - 1, _kopt] < _err[kk])
                        {
                            red = 1.0 / _err[kk];
                            break;
                        }
                        else if (_kopt == _kmax && _alf[kk, _kmax - 1] < _err[kk])
                        {
                            red = _alf[kk, _kmax - 1] * SAFE2 / _err[kk];
                            break;
                        }
                        else if (_alf[kk, _kopt] < _err[kk])
                        {
                            red = _alf[kk, _kopt - 1] / _err[kk];
                            break;
                        }
                    }
                }
                if (exitLoop)
                    break;
                // Each retry multiplies h by a factor between REDMAX and SAFE2, that is between
                // 1e-5 and 0.7.
                red = Math.Min(red, SAFE2);
                red = Math.Max(red, REDMAX);
                h *= red;
                reduct = true;
            }
            xx = _xnew;
            hdid = h;
            _first = false;
            // Picks the column with the least work per unit step: _err[1]=0.5 gives 0.5*7=3.5 and
            // _err[2]=0.3 gives 0.3*13=3.9, so _kopt becomes 2 and hnext = h/0.5 = 2h; SCALMX caps
            // the growth at ten times h.
            wrkmin = 1.0e35;
            for (int iErr = 1; iErr <= kk; iErr++)
            {
                fact = Math.Max(_err[iErr], SCALMX);
                work = fact * _a[iErr + 1];
                if (work < wrkmin)
                {
                    scale = fact;
                    wrkmin = work;
                    _kopt = iErr + 1;
                }
            }
            hnext = h / scale;
            // When convergence came at or past the new optimal column below _kmax without any
            // reduction, one higher order is tried if its estimated work does not exceed wrkmin.
            if (_kopt >= km && _kopt != _kmax && !reduct)
            {
                fact = Math.Max(scale / _alf[_kopt - 1, _kopt], SCALMX);
                if (_a[_kopt + 1] * fact <= wrkmin)
                {
                    hnext = h / fact;
                    _kopt++;
                }
            }

        }//end Integrate

        /// <summary>
        /// Extrapolates the row estimates to xest = 0: row 1 resets column 1 of _d, and later rows
        /// combine with the stored _d columns and the earlier abscissas in _x, so rows must arrive
        /// as 1, 2, 3 within one step; yz gets the result and dy the last correction.
        /// </summary>
        void _PolynomialExtrapolation(int iest, double xest, double[] yest, ref double[] yz, ref double[] dy)
        {
            int j, k1;
            double delta, f1, f2, q;
            _x[iest] = xest;
            for (j = 0; j < _n; j++)
            {
                dy[j] = yz[j] = yest[j];
            }
            if (iest == 1)
            {
                for (j = 0; j < _n; j++)
                {
                    _d[j, 1] = yest[j];
                }
            }
            else
            {
                for (j = 0; j < _n; j++)
                {
                    _c[j] = yest[j];
                }
                for (k1 = 1; k1 < iest; k1++)
                {
                    delta = 1.0 / (_x[iest - k1] - xest);
                    f1 = xest * delta;
                    f2 = _x[iest - k1] * delta;
                    for (j = 0; j < _n; j++)
                    {
                        q = _d[j, k1];
                        _d[j, k1] = dy[j];
                        delta = _c[j] - q;
                        dy[j] = f1 * delta;
                        _c[j] = f2 * delta;
                        yz[j] += dy[j];
                    }
                }
                for (j = 0; j < _n; j++)
                    _d[j, iest] = dy[j];
            }
        }
        /// <summary>
        /// Takes nstep substeps of size htot/nstep: one Euler step, then leapfrog steps. With htot
        /// = 0.1 and nstep = 4, derivs is evaluated at xs+0.025 through xs+0.1, and the caller
        /// supplies the derivative at xs.
        /// </summary>
        void _ModifiedMidPointMethod(double[] y, double[] dydx, int nvar, double xs, double htot, int nstep,
            ref double[] yout, Derivative derivs, ComputeValues valuesAtStep)
        {
            int i, n;
            double swap, x, dSum, h;

            h = htot / nstep;
            for (i = 0; i < _n; ++i)
            {
                _ym[i] = y[i];
                _yn[i] = y[i] + h * dydx[i];
            }
            x = xs + h;
            if (!derivs(x, _yn, ref yout, ref _integrated) && valuesAtStep != null)
                valuesAtStep(x, _yn, ref yout, _integrated, ref _computed);

            dSum = 2.0 * h;
            for (n = 2; n <= nstep; n++)
            {
                for (i = 0; i < nvar; i++)
                {
                    swap = _ym[i] + dSum * yout[i];
                    _ym[i] = _yn[i];
                    _yn[i] = swap;
                }
                x += h;
                if (!derivs(x, _yn, ref yout, ref _integrated) && valuesAtStep != null)
                    valuesAtStep(x, _yn, ref yout, _integrated, ref _computed);
            }

            // The final smoothing average applies only to integrated components; the others keep
            // the values the callbacks wrote into yout.
            for (i = 0; i < _n; ++i)
            {
                if (_integrated[i] == true)
                    yout[i] = 0.5 * (_ym[i] + _yn[i] + h * yout[i]);
            }

        }//End _ModifiedMidPointMethod        
    }
}
