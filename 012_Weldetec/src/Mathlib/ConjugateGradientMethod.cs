/*
 * Minimizes a function of several variables by nonlinear conjugate gradients. FindMinimum starts
 * along the steepest descent direction and, on each pass, calls LineMinimization, which loads the
 * point and direction into shared buffers, brackets and refines a one-dimensional minimum of f1dim
 * with the Brent line minimizer, then moves p in place. The new gradient then gives a
 * Polak–Ribière update of the search direction. Scratch arrays are allocated once for the
 * dimension and reused by every call.
 */
using System;
using Weldetec.MathInterface;
using Weldetec.Framework;

namespace Weldetec.Mathlib
{
    public class ConjugateGradientMethod : IMinimizer
    {
        private const double EPS = 1E-10;
        /// <summary>
        /// Fixed tolerance for the Brent line searches, independent of Tolerance.
        /// </summary>
        private const double TOL = 0.0002;

        BrentFunctionMinimizationMethod _lineMinimizer;
        /// <summary>
        /// _pcom and _xicom hold the start point and direction of the current line search for
        /// f1dim; _g keeps the negated previous gradient and _h the previous search direction.
        /// </summary>
        double[] _pcom;
        double[] _xicom;
        double[] _xt, _g, _h, _xi;
        int _dimension;
        INumericalVectorDifferentiation _gradient;

        public double NumIterations = 0;

        public ConjugateGradientMethod(int dimension, VectorFunction function, VectorMap gradient, double tolerance)
        {
            MaxNumberOfIterations = 500;
            Tolerance = tolerance;
            _dimension = dimension;
            _lineMinimizer = new BrentFunctionMinimizationMethod(TOL);
            _pcom = new double[_dimension];
            _xicom = new double[_dimension];
            _xt = new double[_dimension];
            _g = new double[_dimension];
            _h = new double[_dimension];
            _xi = new double[_dimension];
            Func = function;
            Df = gradient;
        }

        public ConjugateGradientMethod(int dimension, VectorFunction function, INumericalVectorDifferentiation gradient, double tolerance)
            : this(dimension, function, new VectorMap(gradient.Df), tolerance)
        {
            _gradient = gradient;
        }

        /// <summary>
        /// The gradient is built from the function with one differentiation step per variable.
        /// </summary>
        public ConjugateGradientMethod(int dimension, VectorFunction function, double tolerance, double[] steps)
            : this(dimension, function, new Gradient(function, steps), tolerance)
        {
        }

        /// <summary>
        /// Gets the function to minimize.
        /// </summary>
        /// <value>The The function.</value>
        public VectorFunction Func
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the gradient of the function to minimize
        /// </summary>
        /// <value>The derivatives of the function.</value>
        public VectorMap Df
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the Tolerance of the minimization. This is the relative amount that the function value
        /// may change by during an iteration.
        /// </summary>
        /// <value>The tolerance.</value>
        public double Tolerance { get; set; }

        /// <summary>
        /// Gets or sets the maximum number of iterations.
        /// </summary>
        /// <value>The max number iterations.</value>
        public int MaxNumberOfIterations { get; set; }

        public double FindMinimum(double[] p)
        {
            double returnValue = double.NaN;
            int i, j;
            double beta, gd, gg, fp;
            double tolerance = Tolerance;

            if (tolerance <= 0)
            {
                ErrorHandler.Error("Tolerance must be strictly positive", true);
            }

            NumIterations = 0;
            fp = Func(p);
            // Df writes the gradient at p into _xi; the loop then makes its negative the first
            // direction.
            Df(p, _xi);

            for (i = 0; i < _dimension; i++)
            {
                _g[i] = -_xi[i];
                _xi[i] = _h[i] = _g[i];
            }

            for (j = 0; j < MaxNumberOfIterations; j++)
            {
                NumIterations = j;
                returnValue = LineMinimization(p, _xi);

                // Relative test: with Tolerance 1e-4 and values 10.0 then 9.9995, 2*0.0005 = 0.001
                // is below 1e-4*(19.9995+EPS), about 0.002, so the search stops; EPS keeps the
                // test meaningful when both values are zero.
                if (2.0 * Math.Abs(returnValue - fp) <= tolerance * (Math.Abs(returnValue) + Math.Abs(fp) + EPS))
                {
                    return returnValue;
                }

                fp = returnValue;
                Df(p, _xi);
                gg = gd = 0.0;

                for (i = 0; i < _dimension; i++)
                {
                    gg += _g[i] * _g[i];
                    // gg is the squared norm of the previous gradient, and gd is the dot product
                    // of (new gradient minus old) with the new gradient, the Polak–Ribière
                    // numerator.
                    gd += (_xi[i] + _g[i]) * _xi[i];
                }

                // A zero previous gradient leaves nothing to update from and would divide by zero.
                if (gg == 0.0)
                {
                    return returnValue;
                }

                beta = gd / gg;

                for (i = 0; i < _dimension; i++)
                {
                    _g[i] = -_xi[i];
                    // The new direction is steepest descent plus beta times the previous
                    // direction.
                    _xi[i] = _h[i] = _g[i] + beta * _h[i];
                }
            }

            ErrorHandler.Error("ConjugateGradientMethod.FindMinimum: Too many iterations", true);
            return returnValue;
        }

        private double LineMinimization(double[] p, double[] xi)
        {
            if (p.Length != _dimension)
            {
                ErrorHandler.Error("ConjugateGradientMethod.LineMinimization: p argument has wrong dimension", true);
            }

            if (xi.Length != _dimension)
            {
                ErrorHandler.Error("ConjugateGradientMethod.LineMinimization: xi argument has wrong dimension", true);
            }

            if (Func == null)
            {
                ErrorHandler.Error("ConjugateGradientMethod.LineMinimization: no vector function assigned", true);
            }

            int i;

            // f1dim reads these copies, so they must be set before bracketing starts.
            for (i = 0; i < _dimension; i++)
            {
                _pcom[i] = p[i];
                _xicom[i] = xi[i];
            }

            double xmin;
            double fret;
            double ax = 0.0;
            double xx = 1.0;
            double bx;
            // Bracketing starts from steps 0 and 1 along the direction; xx returns as the interior
            // point and ax, bx as the outer bounds handed to Brent.
            _lineMinimizer.BracketMinimum(new Function(f1dim), ref ax, ref xx, out bx, out double fa, out double fx, out double fb);
            fret = _lineMinimizer.FindMinimum(new Function(f1dim), ax, bx, xx, out xmin);

            for (i = 0; i < _dimension; i++)
            {
                // Scaling xi by the step length makes it the actual displacement applied to p.
                xi[i] *= xmin;
                p[i] += xi[i];
            }

            return fret;
        }

        /// <summary>
        /// Evaluates the function at distance x along the stored direction, using _xt as the point
        /// buffer.
        /// </summary>
        private double f1dim(double x)
        {
            int j;
            double f;

            for (j = 0; j < _dimension; j++)
            {
                _xt[j] = _pcom[j] + x * _xicom[j];
            }

            f = Func(_xt);

            return f;
        }

        public Func<double[], double> ObjectiveFunction
        {
            get
            {
                return (p) => 
                {
                    return Func(p);
                };
            }
        }

        /// <summary>
        /// Generalized entry point for incremental regression algorithm
        /// The values array initially provides the intial guess for the minimum - the rettult will be overwritten into the values array
        /// It also retns a result that is just an alias to the values array
        /// </summary>
        public double[] Minimize(double[] initialValues)
        {
            // The search runs on a copy, so initialValues stays unchanged and the returned array
            // holds the minimizer.
            double[] vals = new double[initialValues.Length];
            initialValues.CopyTo(vals, 0);
            var result = FindMinimum(vals);
            return vals;
        }
    }
}
