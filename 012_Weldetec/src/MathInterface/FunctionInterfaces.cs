using System;

namespace Weldetec.MathInterface
{
    /// <summary>
    /// Interface for classes that integrate a function of one variable
    /// over an interval.
    /// </summary>
    public interface IFunctionIntegrator
    {
        /// <summary>
        /// Integrates the function f from a to b.
        /// </summary>
        /// <param name="f">Function to integrate</param>
        /// <param name="a">Lower bound of the interval</param>
        /// <param name="b">Upper bound of the interval</param>
        /// <returns>The value of the integral</returns>
        double Integrate(Func<double, double> f, double a, double b);
    }

    /// <summary>
    /// Interface for function integrators that iterate to a given tolerance.
    /// </summary>
    public interface IIterativeFunctionIntegrator : IFunctionIntegrator
    {
        /// <summary>
        /// Gets or sets the desired accuracy of the integration.
        /// </summary>
        double Tolerance { get; set; }
    }

    /// <summary>
    /// Interface for a function of one variable with a set of parameters.
    /// </summary>
    public interface IParametricFunction
    {
        /// <summary>
        /// Gets or sets the parameters of the function.
        /// </summary>
        double[] Parameters { get; set; }

        /// <summary>
        /// Evaluates the function at x.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        double Value(double x);
    }

    /// <summary>
    /// Interface for a function of a vector with a set of parameters.
    /// </summary>
    public interface IParametricVectorFunction
    {
        /// <summary>
        /// Gets or sets the parameters of the function.
        /// </summary>
        double[] Parameters { get; set; }

        /// <summary>
        /// Evaluates the function at x.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        double Value(double[] x);
    }
}
