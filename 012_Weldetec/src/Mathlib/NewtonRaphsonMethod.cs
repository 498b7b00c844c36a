 using System;
using System.Linq;
using Weldetec.Framework;
using Weldetec.MathInterface;

namespace Weldetec.Mathlib
{
    /// <summary>
    /// A class for finding roots of equations and equation sets
    /// using Newton- Raphson method.
    /// </summary>
    /// <remarks>
    ///<para>
    /// To find the root of an equation, use FindRoot function.
    /// To find roots of equation sets, use the function IEquationSetSolver.FindRoot().
    /// To set ending criteria for the method, use properties ToleranceF, ToleranceX, 
    /// FTolerances and XTolerances.
    /// </para>
    /// <para> The root of a single equation must be bracketed by the given limits. If it is not,
    /// an error is reported, so the user will be informed about the location of the variable. </para>
    /// 
    /// <para>
    /// Many other useful algorithms can be found in the Numerical Recipies by W.H. Press et.al.
    /// </para>
    /// </remarks>
    public class NewtonRaphsonMethod : IDiffRootFinder, IRootFinder, IEquationSetSolver
    {
        /// <summary>
        /// Upper bound on bisection and Newton steps used by the single-equation solver is NTrials,
        /// not this constant.
        /// </summary>
        private const int MAXIT = 100;

        // Fields providing information about function of interest and iteration when doing several FindRoot of same function
        /// <summary>
        /// Represents the number of iterations done to find the root.
        /// </summary>
        public int NumIterations;

        /// <summary>
        /// A small number used in numerical differentiation
        /// </summary>
        public double h;

        /// <summary>
        /// A callback function that is called after each iteration.
        /// </summary>
        public EquationSolverCallback Callback;

        // Private fields
        private double _toleranceF = double.NaN;
        /// <summary>
        /// NaN marks a tolerance as unset; TryFindRoot skips the f-value test while ToleranceF is
        /// NaN.
        /// </summary>
        private double _toleranceX = double.NaN;

       /// <summary>
        /// Specifies the maximum number of trials in root-finding.
       /// Default is 100 trials.
       /// </summary>
       public int NTrials = 100;

       /// <summary>
       /// An empty constructor. Tolerances are not specifically set for root-finding
       /// using this constructor. To set tolerance limits after constructing the NewtonRaphsonMethod object, use 
       /// the ToleranceX and ToleranceF properties. 
       /// </summary>
       public NewtonRaphsonMethod() { }
       /// <summary>
       /// Specify the tolerances for root-finding
       /// </summary>
       /// <param name="xTolerance">Tolerance for convergence in x values</param>
       /// <param name="fTolerance">Tolerance for convergence in y values</param>
       public NewtonRaphsonMethod(double xTolerance, double fTolerance) 
       {
           // xTolerance is stored but the single-equation solver uses its eps argument instead;
           // ToleranceX is read only by the equation-set solver.
           _toleranceX = xTolerance;
           _toleranceF = fTolerance; 
       }
         /// <summary>
        /// Finds a root of the function given, starting from a trial value and keeping
        /// the root bracketed between the left and right limits.
        /// </summary>
        /// <param name="func">A function returning both the value and the derivative.</param>
        /// <param name="xTrial">Initial guess for the root.</param>
        /// <param name="x1">Left limit of the function space.</param>
        /// <param name="x2">Right limit of the function space.</param>
        /// <param name="eps">Convergence criterion for x. (eg eps = 1.0E-17).</param>
        /// <remarks>
        ///  FDf struct presents a function object bound with the function derivative. The user can enter 
        ///  a function or a lambda expression.
        /// </remarks>
        /// <returns>A root of a function f such that f(x)=0. </returns>
        public double FindRoot(Func<double, FDf> func, double xTrial, double x1, double x2, double eps)
        {
            // TryFindRoot leaves NaN in root only for an unbracketed interval and 0.0 when it runs
            // out of trials, so NaN tells the two failures apart.
            double root;
            if (TryFindRoot(func, xTrial, x1, x2, eps, out root))
                return root;

            if (Double.IsNaN(root))
                ErrorHandler.Error("NewtonRaphsonMethod.FindRoot: Root must be bracketed", true);
            // Reached also after the bracketing error when ErrorHandler.Error returns instead of
            // throwing, so both messages may be reported.
            ErrorHandler.Error("NewtonRaphsonMethod.FindRoot: Maximum number of iterations exceeded", true);
            return root;
        }
        /// <summary>
        /// Tries to find a root of the function passed to it. Returns false if the convergence isn't within specifications
        /// </summary>
     
        public bool TryFindRoot(Func<double, FDf> func, double xTrial, double x1, double x2, double eps, out double root)
        {
            // The f-value test is applied only when ToleranceF has been given a number.
            bool useToleranceF = !Double.IsNaN(_toleranceF);
            double tolerancex = eps;
            double fl, fh, xl, xh, dxold, dx, temp, f, df;
            int j;
            // Both limits are evaluated first so that a sign change can be verified before any
            // step is taken.
            fl = func(x1).F; fh = func(x2).F;
            // Same sign at both ends means no root is bracketed; root is set to NaN so FindRoot
            // can report the reason.
            if ((fl > 0.0 && fh > 0.0) || (fl < 0.0 && fh < 0.0))
            {
                root = Double.NaN;
                return false;
            }
            // An exact zero at a limit is returned at once, since the orientation below needs
            // nonzero values.
            if (fl.Equals( 0.0)) { root = x1; return true; }
            if (fh.Equals(0.0)) { root = x2; return true; }
            // Orient the bracket so that f(xl) < 0 < f(xh); later updates keep that sign rule.
            if (fl < 0.0)
            {
                xl = x1; xh = x2;
            }
            else
            {
                xh = x1; xl = x2;
            }
            var rts = xTrial;
            // Starting dxold at the full bracket width lets the first Newton step be accepted
            // unless it overshoots half of it.
            dxold = Math.Abs(x2 - x1);	
            dx = dxold;	
            var t = func(rts); f = t.F; df = t.Df;
            for (j = 0; j < NTrials; j++)
            {
                if (useToleranceF && Math.Abs(f) < _toleranceF)
                {
                    NumIterations = j;
                    root = rts;
                    return true;
                }
                // Bisect when the Newton step would leave the bracket (both products positive) or
                // when it would not halve the step taken two iterations ago.
                if ( ((rts - xh) * df - f) * ((rts - xl) * df - f) > 0.0 
                    || Math.Abs(2.0 * f) > Math.Abs(dxold * df) )
                {
                    dxold = dx;
                    dx = 0.5 * (xh - xl);
                    rts = xl + dx;
                    // Midpoint equal to xl means the bracket has shrunk to one representable
                    // double; no further progress is possible.
                    if (xl.Equals( rts) )
                    {
                        NumIterations = j;
                        root = rts;
                        return true;
                    }
                }
                else
                {
                    dxold = dx;
                    dx = f / df;
                    temp = rts;
                    rts -= dx;
                    // A Newton step too small to change rts in double precision counts as
                    // converged.
                    if (temp.Equals(rts) )
                    {
                        NumIterations = j;
                        root = rts;
                        return true;
                    }
                }

                // The step is compared with eps in absolute terms, so eps must suit the scale of
                // x.
                if (Math.Abs(dx) < tolerancex )
                {
                    NumIterations = j;
                    root = rts;
                    return true;
                }
                // Each iteration costs one evaluation of func; the bracket is then narrowed on the
                // side whose sign f matches.
                var t1 = func(rts); f = t1.F; df = t1.Df;

                if (f < 0.0)
                {
                    xl = rts;
                }
                else
                {
                    xh = rts;
                }

            }
            // Exhausted NTrials; 0.0 rather than NaN tells FindRoot to report the iteration limit.
            root = 0.0;
            return false;
        }
        /// <summary>
        /// Finds a root using numeric differentiation
        /// </summary>
        public double FindRoot(Func<double, double> f, double x0, double x1, double x2, double eps)
        {
            // Central difference with step h, clipped to [x1, x2] so f is never sampled outside
            // the bracket; h must be set nonzero or the slope is 0/0.
            var f1 = new Func<double, FDf>(x => {
                double xLeft = Math.Min(x2, x + h);
                double xRight = Math.Max(x1, x - h);
                var f0 = f(x);
                var df = (f(xLeft) - f(xRight) )/(xLeft - xRight);
                return new FDf {F=f0, Df=df};
            });
            return FindRoot(f1, x0, x1, x2, eps);
        }
        /// <summary>
        /// Finds a root using numeric differentiation.
        /// </summary>
        public bool TryFindRoot(Func<double, double> f, double x0, double x1, double x2, double eps, out double root)
        {
            // Same clipped central difference as the other numeric overload; h must be positive.
            var f1 = new Func<double, FDf>(x => {
                double xLeft = Math.Min(x2, x + h);
                double xRight = Math.Max(x1, x - h);
                var f0 = f(x);
                var df = (f(xLeft) - f(xRight)) / (xLeft - xRight);
                return new FDf { F = f0, Df = df };
            });
            return TryFindRoot(f1, x0, x1, x2, eps, out root);
        }

        public double FindRoot(Func<double, FDf> func, double x1, double x2, double eps)
        {
            // Starts from the midpoint, e.g. limits 2 and 6 give a first trial of 4.
            return FindRoot(func, 0.5 * ( x1 + x2), x1, x2, eps);
        }
        public double FindRoot(Func<double, double> f, Func<double, double> df, double x1, double x2, double eps)
        {
            Func<double, FDf> func = x => {
                var f0 = f(x);
                var df0 = df(x);
                return new FDf { F = f0, Df = df0 };
            };

           // Combines the separate value and derivative functions into one FDf so the bracketed
           // solver evaluates both at the same x.
           return FindRoot(func, x1, x2, eps); 
        }
        public double FindRoot(Func<double, double> f, double x1, double x2, double eps)
        {
            // Numeric slope as in the other overloads, then starts from the bracket midpoint.
            var f1 = new Func<double, FDf>(x => {
                double xLeft = Math.Min(x2, x + h);
                double xRight = Math.Max(x1, x - h);
                var f0 = f(x);
                var df = (f(xLeft) - f(xRight)) / (xLeft - xRight);
                return new FDf { F = f0, Df = df };
            });
            return FindRoot(f1, x1, x2, eps);
        }

        public double ToleranceF
        {
            get { return _toleranceF; }
            set { _toleranceF = value; }
        }

        public double ToleranceX
        {
            get { return _toleranceX; }
            set { _toleranceX = value; }
        }

        /// <summary>
        /// When set, holds one absolute bound per equation and overrides the relative ToleranceF
        /// test.
        /// </summary>
        public double[] FTolerances { get; set; }

        /// <summary>
        /// When set, holds one absolute bound per unknown and overrides the relative ToleranceX
        /// test.
        /// </summary>
        public double[] XTolerances { get; set; }

        public SolutionConvergenceCriterion ConvergenceCriterion { get; set; }

        
//----------------------- Solving a set of nonlinear equations ----------------------------

        /// <summary>
        /// Solves a set of nonlinear equations with Newton-Raphson method with finite difference
        /// used to find the jacobian.
        /// </summary>
        /// <param name="f">A vector valued function containing n functions.</param>
        /// <param name="xInitial">The initial guess for each component, n dimensional vector.</param>
        /// <param name="steps">A steps array to be used in numerically solving jacobian of the function.</param>
        /// <param name="root">The solution to the set of equations.</param>
        /// <returns>True if the method converged, false otherwise.</returns>
        public bool FindRoot(VectorMap f, double[] xInitial, double[] steps, ref double[] root)
        {           
            // Each Jacobian entry costs two calls of f; the loops call f 2·n² times in all, e.g.
            // 18 calls for n = 3.
            int dimension = xInitial.Length;
            double[] fvalue = new double[dimension];
            var jacobian = new VectorMatrixMap((x, jac) =>
            {
                for (int i = 0; i < dimension; i++)
                    for (int ix = 0; ix < dimension; ix++)
                    {
                        // x is perturbed in place and restored after each column, so f must not
                        // keep a reference to x between calls.
                        double xx = x[ix];
                        double step = steps[ix];
                        x[ix] = xx + step;
                        f(x, fvalue);
                        double f1 = fvalue[i];

                        x[ix] = xx - step;
                        f(x, fvalue);
                        double f2 = fvalue[i];

                        // Central difference, error of order step²; steps must be nonzero and have
                        // at least n entries.
                        jac[i, ix] = (f1 - f2) / (2*step);
                        x[ix] = xx;
                    }
            }
            );
            return FindRoot(f, jacobian, xInitial, ref root);
        }

        /// <summary>
        /// Solves a set of nonlinear equations using Newton-Raphson method.
        /// </summary>
        /// <param name="f">A vector valued function containing n functions.</param>
        /// <param name="jacobian">Jacobian of the functions of interest</param>
        /// <param name="x">Initial guess</param>
        /// <param name="root">Output array containing the solution</param>
        /// <returns>True if the method converged, false otherwise</returns>
        public bool FindRoot(VectorMap f, VectorMatrixMap jacobian, double[] x, ref double[] root)
        {
            // Comparing with NaN by == is always false, so this check never reports anything.
            if (_toleranceX == Double.NaN || _toleranceF == Double.NaN)
                ErrorHandler.Error("Convergence criteria have not been set", true);
            bool converged = false;
            double sum, errMax;
            int dim = x.Length;

            // root must be allocated by the caller with the same length as x; it is filled, not
            // replaced.
            if( root.Length != dim)
                ErrorHandler.Error("NewtonRaphsonMethod.FindRoot: Root vector must have same dimension as the initial guess", true);
            double[] dx = new double[dim];
            double[] deltaRadii = new double[dim];

            
            double[] fvalue = new double[dim];
            
            // Used to scale tolerances. Scaling is done by these quantities:
            double[] xInitial = null; double[] fInitial = null; 

            double[,] jac = new double[dim, dim];
            LinearEquationSet linearSolver = null;
            int i = 0;

            for (i = 0; i < NTrials; i++)
            {
                // x is updated in place, so the caller's initial-guess array ends up holding the
                // last iterate.
                f(x, fvalue); // Find the values of the functions at current x

                //---------- On first iteration equate xInitial and fInitial with x and fvalue respectively---------
                if (i == 0)
                {
                    // Values at the starting point scale the relative tolerances: a component is
                    // converged once |f| ≤ ToleranceF·|f at start|.
                    fInitial = (double[])fvalue.Clone();
                    xInitial = (double[])x.Clone();
                }
                // Check if error is small enough
                errMax = 0.0;
                // --------------------------------Convergence Test ------------------------------
                //-------------------------------Criterion: f(x)->0----------------------------------
                // Test for convergence on function values
                if (_HasConvergedF(fvalue, fInitial))
                {
                    converged = true; break;
                }

 
                 //--------------------Find the jacobian of this set of equations---------------
                jacobian(x, jac);

            //-------------------------------Solve Linear Equation Set--------------------------------------
                for (int ix = 0; ix < dim; ix++) dx[ix] = -fvalue[ix];
                // The solver is created once and its matrix replaced on later iterations to avoid
                // reallocating it.
                if (linearSolver == null)
                    linearSolver = new LinearEquationSet(jac);
                else
                    linearSolver.A = jac;
                // Solves J·Δx = −f for the Newton correction Δx.
                linearSolver.Solve(dx, ref deltaRadii); // Finds the change dx.
                sum = 0.0;
 
                for (int ix = 0; ix < dim; ix++)
                {
                    // The full Newton step is taken with no line search or damping.
                    x[ix] += deltaRadii[ix];
                }
            
                // --------------------------------Convergence Test ------------------------------
                //-------------------------------Criterion: x -> x0----------------------------------
                // Test for convergence on change in x
                if (_HasConvergedX(deltaRadii, xInitial))
                {
                    converged = true; 
                    break;
                }

                //---------- After computation, call a callback instance if specified------------------
                if (Callback != null)
                    Callback(this, i, x, fvalue, errMax, sum);
            }
            // i equals NTrials only when the loop ran out without a break.
            NumIterations = i;
            if (i == NTrials)
                ErrorHandler.Error("Too many iterations", true);
            // return the root
            for (int ix = 0; ix < dim; ix++)
                root[ix] = x[ix];
            return converged;
        }

        /// <summary>
        /// Every component must pass; with no FTolerances and ToleranceF unset (NaN) the test
        /// always fails.
        /// </summary>
        private bool _HasConvergedF(double[] fvalue, double[] fInitial)
        {
            bool converged = true;
            if (FTolerances != null)
            {               
                for (int ix = 0; ix < fvalue.Length; ix++)
                {
                    converged = Math.Abs(fvalue[ix]) <= FTolerances[ix];
                    if (!converged)
                        break;
                }
            }
            else
            {
                for (int ix = 0; ix < fvalue.Length; ix++)
                {
                    // A component whose starting value was exactly zero can pass only when it is
                    // exactly zero again.
                    converged = Math.Abs(fvalue[ix]) <= _toleranceF * Math.Abs(fInitial[ix]);
                    if (!converged)
                        break;
                }
            }
            return converged;
        }
        /// <summary>
        /// Same per-component rule as the f test, applied to the last correction; a zero starting
        /// coordinate needs an exactly zero step.
        /// </summary>
        private bool _HasConvergedX(double[] dx, double[] xInitial)
        {
            bool converged = true;

            // Test for convergence on change in x
            if (XTolerances != null)
            {                
                for (int ix = 0; ix < dx.Length; ix++)
                {
                    converged = Math.Abs(dx[ix]) <= XTolerances[ix];
                    if (!converged)
                        break;
                }
            }
            else
            {
                for (int ix = 0; ix < dx.Length; ix++)
                {
                    converged = Math.Abs(dx[ix]) <= _toleranceX * Math.Abs(xInitial[ix]);
                    if (!converged)
                        break;
                }
            }
            if (converged)
                return true;
            return false;
        }

    }  // End of NewtonRaphsonMethod class
}
