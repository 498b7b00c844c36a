using System;
using Weldetec.Integrator;
using Weldetec.Framework;

namespace Weldetec.Mathlib
{
    /// <summary>
    /// Implements simple controlled step - size ODE solution using the Cash-Karp
    /// algorithm for the Runge-Kutta stpping method.
    /// </summary>
    /// <remarks>
    /// <para>
    /// In the interest of simplicity and compatibility, the design largely follows
    /// the approach already in place in Numerical Recipes, with some fine tuning
    /// to improve performance, readability and software conventions (naming, etc.).
    /// </para>
    /// </remarks>
    public class BasicODESolver : IODESolver
    {
        IntegrationSettings _options;       ///<summary> IntegrationSettings parameters for integration </summary>

        /// <summary> Default maximum number of integration steps</summary>
        public const int MAXSTP = 10000;
        /// <summary> Default integration accuracy</summary>
        public const double DefaultAccuracy = 1.0E-8;

        /// <summary>
        /// A separate copy of the step limit; replacing Settings, or changing its nMaxStep, does
        /// not affect the loop bound.
        /// </summary>
        int _nMaxStp;



        /// <summary>
        /// Ctor
        /// <para>Creates an empty algorithm object and sets up the integration parameters</para>
        /// </summary>
        /// <param name="nMaxStp">Maximum number of integration steps </param>
        /// <param name="accuracy">The numerical accuracy with which to integrate</param>
        public BasicODESolver(int nMaxStp, double accuracy)
        {
            _options = new IntegrationSettings(nMaxStp, accuracy);
            _nMaxStp = nMaxStp;
        }
        /// <summary>
        /// Uses DefaultAccuracy, 1.0E-8.
        /// </summary>
        public BasicODESolver(int nMaxStp)
            : this(nMaxStp, DefaultAccuracy)
        {
        }
        /// <summary>Default constructor sets up default values for the maximum
        /// number of steps and the integration accuracy.
        ///</summary>
        public BasicODESolver()
            : this(MAXSTP)
        {
        }

        /// <summary>
        /// To ensure dimensionless consistency during the ODE integration, it may be necessary
        /// to scale the returned Y array.
        /// <para>
        /// An example is the shallow water treatment where the velocity (\(m/s\)) values vary by orders of magnitude in x and y directions. This
        /// provides a means to scale the returned vector before the dimensional consistency check is carried out to compute
        /// a consistent step size.
        /// </para>
        /// </summary>
        public InterceptIntegration ScaleVectorAccessor
        {get;set; }

        /// <summary>
        /// Integrates with a controlled step size and supports hooks before and after each step
        /// and for processing the results.
        /// </summary>
        /// <param name="integrator">Integrator to use for integrating differential equations</param>
        /// <param name="preStepIntercept">Callback "hook" for computations of specific fluid or aero variables</param>
        /// <param name="postStepIntercept">Callback "hook" for computations of specific fluid or aero variables</param>
        /// <param name="resultHandler">Callback "hook" for processing determined aero variables and shock state</param>
        /// <param name="derivs">Callback that determines the state derivatives using the given input variables </param>
        /// <param name="values">Callback that computes the aero variables stored in  </param>
        /// <param name="ystart">The initial conditions at x=x1</param>
        /// <param name="x1">The starting value of x</param>
        /// <param name="x2">The final x value</param>
        /// <param name="eps">Desired ODE Accurracy</param>
        /// <param name="h1">Initial trial step size</param>
        /// <param name="hmin">Minimum step size allowed on step size reduction</param>
        /// <param name="nok">Sets to the number of good steps taken</param>
        /// <param name="nbad">Sets to the number of steps that fails accuracy requirements </param>
        public void Solve(IODEIntegrator integrator, InterceptIntegration preStepIntercept, InterceptIntegration postStepIntercept,
            ProcessResult resultHandler, Integrator.Derivative derivs, ComputeValues values, double[] ystart, double x1, double x2, double eps, double h1, double hmin, out int nok, out int nbad)
        {
            // hDid and hNext come from the integrator; the controller only decides direction,
            // clipping and termination.
            double x, h, hNext, hDid;
            double[] y;
            int nvar = ystart.GetLength(0);
            // Dereferences integrator before the null check below, so a null integrator throws
            // here.
            integrator.ScaleVectorAccessor = ScaleVectorAccessor;
            // Whether execution continues after ErrorHandler.Error with true cannot be determined
            // from this code.
            if (nvar <= 0)
                Framework.ErrorHandler.Error("BasicODESolver.Solve: Illegal nvar value, must be > 0", true);

            if (integrator == null)
                Framework.ErrorHandler.Error("BasicODESolver.Solve: No integrator", true);

            // convergence/accuracy parameter
            integrator.Accuracy = eps;

            nok = 0;
            nbad = 0;

            // Works on a copy so ystart keeps the initial conditions.
            y = new double[nvar];
            x = x1;
            // The sign of h follows the integration direction; the sign of h1 is ignored.
            h = (x2 - x1 > 0.0 ? Math.Abs(h1) : -Math.Abs(h1));
            for (int i = 0; i < nvar; i++)
                y[i] = ystart[i];

            // Each pass records the state before stepping, so the result set gets the initial
            // point and every accepted start point.
            for (int nstp = 0; nstp < _nMaxStp; nstp++)
            {
                // after computing accurate integration value on current step, check boundary conditions
                // from last (accurate) integration step to see whether to continue
                if (preStepIntercept != null && !preStepIntercept(x,y))
                    break;

                // Records the point this step starts from; the final point is added only at
                // termination.
                if(resultHandler != null) resultHandler(x, y);
                // Integration starting point is x, y.
                // Ensure that step size h does not exceed end of bracket interval for x
                if ((x + h - x2) * (x + h - x1) > 0.0)
                    h = x2 - x;

                // integrate from x with trial step h,
                // store the step actually taken in hDid,
                // and the next guess for the step size in hNext
                integrator.Integrate(ref x, ref y, h, out hDid, out hNext, derivs, values);
                // keep track of number of good and bad steps taken
                if (hDid == h)
                    nok = nok + 1;
                else
                    nbad = nbad + 1;

                // A post-step veto records the current state and stops.
                if (postStepIntercept != null && !postStepIntercept(x, y))
                {
                    if (resultHandler != null) resultHandler(x, y);
                    break;
                }

                // check convergence on x -
                if ((x - x2) * (x2 - x1) >= 0.0)
                {
                    if (resultHandler != null) resultHandler(x, y);
                    break;
                }

                // If we have reached the step size threshold beyond which the integration convergence slows abruptly,
                // halt integration
                if (Math.Abs(hNext) <= hmin)
                    Framework.ErrorHandler.Error(String.Format("Step size {0} too small at x={1}",hNext,x), true);

                // Use hNext as the trial step for the next pass
                h = hNext;

                // Reached only when the loop would otherwise finish without reaching x2.
                if(nstp == _nMaxStp-1) Framework.ErrorHandler.Error(string.Format("Too many integration steps taken. End at x = {0}", x), true);
            }

        }

        /// <summary>
        /// Overload for Solve using a stepComputationProvider and a resultset.
        /// </summary>
        /// <param name="stepComputationProvider">Delegate computation to IODEStepComputation class</param>
        /// <param name="resultset">Repository for line intregal computations</param>
        /// <param name="x1">Starting point for integration run</param>
        /// <param name="x2">Endpoint for integration run</param>
        /// <param name="ystart">Starting state </param>
        public void Solve(IStepComputation stepComputationProvider, IResultset resultset, double x1, double x2, double[] ystart)
        {
            int nvar = ystart.GetLength(0);

            IODEIntegrator integrator;
            // Any method other than BulirschStoer falls back to the Runge-Kutta tableau.
            if (Settings.Method == IntegrationMethod.BulirschStoer)
            {
                integrator = new BulirschStoerIntegrator(nvar);
            }
            else
            {
                ButcherTableau bt = new Integrator.RungeKutta.RKTableau_56_Verner02();
                integrator = new GenericRungeKuttaIntegrator(nvar, bt);
            }

            // Set before reading hTrial below, since the default trial step is derived from x1 and
            // x2.
            Settings.x1 = x1;
            Settings.x2 = x2;

            // Counters go straight into the settings object, so they reflect only the latest run.
            Solve(integrator, 
                new InterceptIntegration(stepComputationProvider.PrestepComputation),
                new InterceptIntegration(stepComputationProvider.PoststepComputation),  
                new ProcessResult((resultset.AddData)),  
                new Derivative((stepComputationProvider.DyDx)),  
                new ComputeValues((stepComputationProvider.ComputeValues)), 
                ystart, x1, x2, this._options.eps, this._options.hTrial, this._options.hMin,
                out this._options.nok, out this._options.nbad);

        }


        /// <summary>
        /// Method Settings
        /// </summary>
        public IntegrationSettings Settings
        {
            get { return _options; }
            set { _options = value; }
        }
    }
}
