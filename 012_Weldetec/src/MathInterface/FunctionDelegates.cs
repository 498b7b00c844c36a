using System;

namespace Weldetec.MathInterface
{
    /// <summary>
    /// Delegate wrapper for function that maps with one dependent and one independent variable.
    /// </summary>
    /// <param name="x">Indepedent variable</param>
    /// <returns>The value of the LHS.</returns>
    public delegate double Function(double x);

    /// <summary>
    /// Delegate wrapper for a function that maps vector to double.
    /// </summary>
    /// <param name="x">Vector of operands</param>
    /// <returns>The value of the left hand side</returns>
    public delegate double VectorFunction(double[] x);

    /// <summary>
    /// Delegate wrapper for a function that maps a double to a double, with
    /// a set of parameters.
    /// </summary>
    /// <param name="x"></param>
    /// <param name="parameters"></param>
    /// <returns></returns>
    public delegate double ParametricFunction(double x, double[] parameters);

    /// <summary>
    /// Delegate wrapper for a function that maps a vector to a double, with
    /// a set of parameters.
    /// </summary>
    /// <param name="x"></param>
    /// <param name="parameters"></param>
    /// <returns></returns>
    public delegate double ParametricVectorFunction(double[] x, double[] parameters);

    /// <summary>
    /// Delegate wrapper for a function that maps a vector to a vector.
    /// </summary>
    /// <param name="x">Vector of operands</param>
    /// <param name="result">Vector that accepts the result.</param>
    public delegate void VectorMap(double[] x, double[] result);

    /// <summary>
    /// Delegate wrapper for a function that maps a vector to a vector, with parameters.
    /// </summary>
    /// <param name="x">Vector of operands</param>
    /// <param name="result">Vector that accepts the result.</param>
    /// <param name="parameters">parameters of the function.</param>
    public delegate void ParametricVectormap(double[] x, double[] result, double[] parameters);

    /// <summary>
    /// Delegate wrapper for functions that calculate the Jacobian
    /// of a vector to vector map.
    /// </summary>
    /// <param name="x">Vector of operands for which jacobian
    /// is needed.</param>
    /// <param name="j">Jacobian equivalent to the I X J 
    /// matrix of partial first order derivatives of the
    /// equations with resepct to the x variables.</param>
    public delegate void VectorMatrixMap(double[] x, double[,] j);

}
