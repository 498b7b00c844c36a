/*
 * Fits the parameters of a model to data points by minimizing chi-square. ChiSquare evaluates the
 * weighted squared residuals for one parameter vector. FindMinimum hands ChiSquare to a
 * conjugate-gradient minimizer with a numerical gradient.
 */
namespace Weldetec.Mathlib
{
    using Weldetec.MathInterface;
    using Framework;

    public class ChiSquareCurveFitting
    {
        double[] _x;
        double[] _y;
        double[] _sigma;
        IParametricFunction _parametricFunction;

        public double Tolerance;
        public double NumIterations;

        public ChiSquareCurveFitting(double[] x, double[] y, double[] sigma, IParametricFunction parametricFunction, double tolerance)
        {
            _x = x;
            _y = y;
            _sigma = sigma;
            _parametricFunction = parametricFunction;
            Tolerance = tolerance;
        }

        /// <summary>
        /// Wraps a bare delegate in ParametrizedFunction so both constructors share one code path.
        /// </summary>
        public ChiSquareCurveFitting(double[] x, double[] y, double[] sigma, Weldetec.MathInterface.ParametricFunction parametricFunction, double tolerance)
            : this(x, y, sigma, new ParametrizedFunction(parametricFunction), tolerance)
        { }

        /// <summary>
        /// Stores parameters on the shared model before evaluating. For example, y = 3, model 2.5
        /// and sigma 0.5 contribute ((3-2.5)/0.5)^2 = 1.
        /// </summary>
        public double ChiSquare(double[] parameters)
        {
            int n = _x.Length;
            double chisq = 0.0;

            _parametricFunction.Parameters = parameters;
            var f = new Function(_parametricFunction.Value);

            for (int i = 0; i < n; i++)
            {
                var ym = f(_x[i]);
                var uncert = (_y[i] - ym)/_sigma[i];
                chisq += uncert * uncert;
            }

            return chisq;
        }

        public double FindMinimum(double[] parameters)
        {
            var func = new VectorFunction(ChiSquare);
            var n = parameters.Length;

            // initial trial steps
            var steps = new double[n];
            for (int i = 0; i < n; i++)
            {
                // Example: a starting parameter of 4.0 gets a trial step of 0.4.
                steps[i] = parameters[i]/10.0;
            }

            var gradient = new Gradient(func, steps);
            var minimizer = new ConjugateGradientMethod(n, func, gradient, Tolerance);

            double result = minimizer.FindMinimum(parameters);
            // Copies the minimizer's count so callers can read it from this object.
            NumIterations = minimizer.NumIterations;
            return result;
        }
    }
}
