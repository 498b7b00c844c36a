using System;
using System.Collections.Generic;
using System.Linq;
using Weldetec;
using Weldetec.MathInterface;
using Weldetec.Mathlib;

namespace GALDALOR.Commons.Mathematics
{
    /// <summary>
    /// Root bracket class
    /// </summary>
    public class RootBracket
    {
        /// <summary>
        /// X-value on low side of this root bracket
        /// </summary>
        public double LowX;
        /// <summary>
        /// Y-value on low side of this root bracket
        /// </summary>
        public double FLow;
        /// <summary>
        /// X-value on high side of this root bracket
        /// </summary>
        public double HighX;
        /// <summary>
        /// Y-value on high side of this root bracket
        /// </summary>
        public double FHigh;
    }

    /// <summary>
    /// Object to seek roots of equations f(x) = 0
    /// </summary>
    public class EquationSolver
    {
        /// <summary>
        /// One solver instance is shared by every call, and each call writes h and ToleranceF into
        /// it, so an EquationSolver must not be used from several threads at once.
        /// </summary>
        private readonly NewtonRaphsonMethod _solver;

        /// <summary>
        /// Create an equation solver and provide callback to receive intermediate values
        /// as solver is iterating
        /// </summary>
        public EquationSolver(EquationSolverNotification callback)
        {
            // The adapter drops the solver reference and forwards only the iteration data to the
            // caller's callback.
            _solver = new NewtonRaphsonMethod()
            {
                Callback = (IEquationSetSolver s, int i, double[] xTrial, double[] fval, double fError, double xError) => callback(i, xTrial, fval, fError, xError)
            };
            NumberOfBracketingSteps = 10;
            // NaN marks "no residual tolerance set"; it is passed unchanged to the solver on every
            // single-variable call.
            ToleranceF = double.NaN;
        }

        /// <summary>
        /// Create an equation solver without ability to receive intermediate values during iteration
        /// </summary>
        public EquationSolver()
        {
            _solver = new NewtonRaphsonMethod();
            NumberOfBracketingSteps = 10;
            ToleranceF = double.NaN;
        }

        /// <summary>
        /// Number of equal parts to split the interval into when seeking roots and brackets
        /// </summary>
        public int NumberOfBracketingSteps { get; set; }

        /// <summary>
        /// Calculate a root of function f within given interval, with given box radius and tolerance.
        /// </summary>
        /// <param name="f">The function for which a root is to be found</param>
        /// <param name="a">The lower end of the interval within which to search</param>
        /// <param name="b">The upper end of the interval within which to search</param>
        /// <param name="h">The radius of the box for which to evaluate f (i.e. the derivative is evaluated in the box [x - h, x +h]</param>
        /// <param name="eps">Tolerance of x for declaration of a root</param>
        /// <returns>A root of function f</returns>
        public double FindRoot(Func<double, double> f, double a, double b, double h, double eps)
        {
            // Settings are copied onto the shared solver on each call so changes to ToleranceF
            // take effect on the next solve.
            _solver.ToleranceF = ToleranceF;
            _solver.h = h;
            return _solver.FindRoot(f, a, b, eps);
        }

        /// <summary>
        /// Calculate a root of function f within given interval, with given box radius, starting at a prescribed initial guess,
        /// and specifying a world tolerance
        /// </summary>
        /// <param name="f">The function for which a root is to be found</param>
        /// <param name="x0">The value of X to use as first guess for solver. Must be within the interval [a, b]</param>
        /// <param name="a">The lower end of the interval within which to search</param>
        /// <param name="b">The upper end of the interval within which to search</param>
        /// <param name="h">The radius of the box for which to evaluate f (i.e. the derivative is evaluated in the box [x - h, x +h]</param>
        /// <param name="eps">Tolerance of x for declaration of a root</param>
        /// <returns>A root of function f</returns>
        public double FindRoot(Func<double, double> f, double x0, double a, double b, double h, double eps)
        {
            _solver.ToleranceF = ToleranceF;
            _solver.h = h;
            return _solver.FindRoot(f, x0, a, b, eps);
        }


        /// <summary>
        /// Calculate a root of function f within given interval, with given box radius, starting at a prescribed initial guess,
        /// and specifying a world tolerance
        /// </summary>
        /// <param name="f">The function for which a root is to be found</param>
        /// <param name="x0">The value of X to use as first guess for solver. Must be within the interval [a, b]</param>
        /// <param name="a">The lower end of the interval within which to search</param>
        /// <param name="b">The upper end of the interval within which to search</param>
        /// <param name="h">The radius of the box for which to evaluate f (i.e. the derivative is evaluated in the box [x - h, x +h]</param>
        /// <param name="eps">Tolerance of x for declaration of a root</param>
        /// <param name="root">The root</param>
        /// <returns>true if root found, false if not</returns>
        public bool TryFindRoot(Func<double, double> f, double x0, double a, double b, double h, double eps, out double root)
        {
            _solver.ToleranceF = ToleranceF;
            _solver.h = h;
            return _solver.TryFindRoot(f, x0, a, b, eps, out root);
        }

        /// <summary>
        /// Calculate a root of function f within given interval, with given box radius and tolerance.
        /// A function evaluation will return both the value and the derivative of the target function
        /// </summary>
        /// <param name="fDf">The function f and its derivative df, at a prescribed X-value</param>
        /// <param name="a">The lower end of the interval within which to search</param>
        /// <param name="b">The upper end of the interval within which to search</param>
        /// <param name="h">The radius of the box for which to evaluate f (i.e. the derivative is evaluated in the box x +/- h]</param>
        /// <param name="eps">Tolerance of x for declaration of a root</param>
        /// <returns>A root of function f</returns>
        public double FindRoot(Func<double, FunctionAndDerivativeValues> fDf, double a, double b, double h, double eps)
        {
            _solver.ToleranceF = ToleranceF;
            _solver.h = h;
            // Adapts the caller's value-and-derivative type to the solver's own FDf type without
            // changing any values.
            Func<double, FDf> ffdf = (x) =>
                                         {
                                             var v = fDf(x);
                                             return new FDf { F = v.F, Df = v.Df };
                                         };

            return _solver.FindRoot(ffdf, a, b, eps);
        }

        /// <summary>
        /// Calculate a root of function f within given interval, with given box radius, starting at a prescribed initial guess,
        /// and specifying a world tolerance
        /// A function evaluation will return both the value and the derivative of the target function
        /// </summary>
        /// <param name="fDf">The function f and its derivative df, at a prescribed X-value</param>
        /// <param name="x0">The value of X to use as first guess for solver. Must be within the interval [a, b]</param>
        /// <param name="a">The lower end of the interval within which to search</param>
        /// <param name="b">The upper end of the interval within which to search</param>
        /// <param name="h">The radius of the box for which to evaluate f (i.e. the derivative is evaluated in the box x +/- h]</param>
        /// <param name="eps">Tolerance of x for declaration of a root</param>
        /// <returns>A root of function f</returns>
        public double FindRoot(Func<double, FunctionAndDerivativeValues> fDf, double x0, double a, double b, double h, double eps)
        {
            // Only this overload checks that the initial guess lies in [a, b]; the other x0
            // overloads pass it on unchecked.
            if (x0 < a || x0 > b)
            {
                throw new ArgumentException("Trial value must be within the given bracket");
            }
            _solver.ToleranceF = ToleranceF;
            _solver.h = h;
            Func<double, FDf> ffdf = (x) =>
            {
                var v = fDf(x);
                return new FDf { F = v.F, Df = v.Df };
            };

            return _solver.FindRoot(ffdf, x0, a, b, eps);
        }

        /// <summary>
        /// Calculate one or more roots of a function within a given interval
        /// </summary>
        /// <param name="f">The function for which roots are to be found</param>
        /// <param name="a">The lower end of the interval within which to search</param>
        /// <param name="b">The upper end of the interval within which to search</param>
        /// <param name="h">The radius of the box for which to evaluate f (i.e. the derivative is evaluated in the box [x - h, x +h]</param>
        /// <param name="eps">Tolerance of x for declaration of a root</param>
        /// <returns>The roots of function f</returns>
        public double[] FindRoots(Func<double, double> f, double a, double b, double h, double eps)
        {
            // With NumberOfBracketingSteps = 10 and [0, 5], each sub-interval is 0.5 wide.
            var dx = (b - a) / NumberOfBracketingSteps;
            var x1 = a;
            var x2 = a;
            var roots = new HashSet<double>();

            for (var i = 0; i < NumberOfBracketingSteps; i++)
            {
                var f1 = f(x1);
                x2 += dx;
                // A NaN at x1 skips the step and moves x1 up to x2, so the scan continues from
                // the next point towards b.
                if (double.IsNaN(f1))
                {
                    x1 = x2;
                    continue;
                }
                var f2 = f(x2);
                if (double.IsNaN(f2)) continue;
                // Math.Sign returns 0 for an exact zero, so a zero endpoint counts as a sign
                // change against either sign.
                if (Math.Sign(f2) != Math.Sign(f1))
                {
                    // Each bracket is solved over [x1, x2] only, so at most one root is found per
                    // sub-interval.
                    var root = FindRoot(f, x1, x2, h, eps);
                    // The set removes only roots that are bit-for-bit equal; numerically close
                    // duplicates remain.
                    if (!roots.Contains(root)) roots.Add(root);
                    // x1 moves up only after a sign change; otherwise later brackets span from the
                    // last crossing or from a, and may contain several crossings.
                    x1 = x2;
                }
            }
            return roots.ToArray();
        }

        /// <summary>
        /// Find locations X where the function f crosses zero within an interval specified by [a, b]
        /// A bracket is an interval [x1, x2] such that f(x1)*f(x2) &lt; 0
        /// </summary>
        /// <param name="f">The function for which a bracket is to be found</param>
        /// <param name="a">The lower end of the interval within which to search</param>
        /// <param name="b">The upper end of the interval within which to search</param>
        /// <returns>A collection of root brackets</returns>
        public IEnumerable<RootBracket> BracketRoots(Func<double, double> f, double a, double b)
        {
            // A zero-length interval would give dx = 0 and evaluate the same point on every step.
            if (a.Equals(b))
            {
                throw new ArgumentException("Cannot bracket an interval of length zero", "a");
            }

            // Swapping lets callers give the limits in either order; LowX is always the smaller x.
            if (a > b)
            {
                var t = b;
                b = a;
                a = t;
            }

            // Sample points are a + k*dx, so accumulated rounding may leave the last point
            // slightly off b.
            var dx = (b - a) / NumberOfBracketingSteps;

            var x1 = a;
            var f1 = f(x1);
            for (var i = 0; i < NumberOfBracketingSteps; i++)
            {
                var xlast = x1;
                var flast = f1;

                x1 += dx;
                f1 = f(x1);

                // Unlike FindRoots, a NaN anywhere aborts the enumeration; brackets already
                // yielded stay returned because this is a lazy iterator.
                if (double.IsNaN(flast) || double.IsNaN(f1))
                {
                    throw new Exception("Encountered NaN value, could not determine root brackets.");
                }
                // Adjacent brackets share an endpoint; an exact zero at a sample point can produce
                // a bracket on both sides of it.
                if (Math.Sign(f1) != Math.Sign(flast))
                {
                    yield return new RootBracket
                    {
                        FHigh = f1,
                        HighX = x1,
                        FLow = flast,
                        LowX = xlast
                    };
                }
            }
        }

        /// <summary>
        /// Find the root bracket nearest to some prescribed location
        /// </summary>
        public RootBracket FindNearestBracket(Func<double, double> f, double a, double b, double x)
        {
            // Returns null when no sign change is found in the interval.
            RootBracket nearestBracket = null;
            var nearest = double.MaxValue;

            foreach (var bracket in BracketRoots(f, a, b))
            {
                // Distance is measured to the bracket midpoint; on ties the bracket found first
                // wins.
                var distance = Math.Abs(x - (bracket.LowX + bracket.HighX) * 0.5);
                if (distance < nearest)
                {
                    nearest = distance;
                    nearestBracket = bracket;
                }
            }

            return nearestBracket;
        }

        /// <summary>
        /// Return all brackets within a given interval sorted by distance to prescribed location
        /// </summary>
        public IEnumerable<RootBracket> GetBrackets(Func<double, double> f, double a, double b, double x)
        {
            // Lazily enumerated, so f is evaluated again each time the result is enumerated.
            var result = BracketRoots(f, a, b);

            // OrderBy is stable, so equally distant brackets keep their ascending x order.
            return result.OrderBy(bracket => Math.Abs(x - (bracket.LowX + bracket.HighX) * 0.5));
        }

        /// <summary>
        /// Solve a function f(x), returning as appropriate the root
        /// </summary>
        /// <param name="f">The function to solve for</param>
        /// <param name="x0">Initial guess for root</param>
        /// <param name="steps">Step size to be used to numerically estimate the derivative of the function. Used only when Solve is called without explicit derivative</param>
        /// <param name="root">Root of equation set</param>
        /// <returns>True if root found with given tolerances, false if solved not converged</returns>
        public bool Solve(VectorFunc f, double[] x0, double[] steps, double[] xTolerances, double[] fTolerances,
            out double[] root)
        {
            // A fresh array receives the solution; x0 is passed to the solver as the starting
            // point.
            var result = new double[x0.Length];
            // Tolerances are stored on the shared solver and persist into later Solve calls.
            _solver.XTolerances = xTolerances;
            _solver.FTolerances = fTolerances;
            VectorMap map = (double[] x, double[] r) => f(x, r);
            var ret = _solver.FindRoot(map,x0, steps, ref result);
            root = result;
            return ret;
        }

        /// <summary>
        /// Get number of iterations spent in the last solution
        /// </summary>
        public int NumberOfIterations
        {
            // Reports the count from whichever call last ran on the shared solver.
            get { return _solver.NumIterations; }
        }

        /// <summary>
        /// Gets or sets the tolerances to be used for the residual function
        /// </summary>
        public double ToleranceF { get; set; }

        public double[] TolerancesF { get; set; }

    }
}
