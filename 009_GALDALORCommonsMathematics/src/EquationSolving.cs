using Weldetec.MathInterface;
using Weldetec.Mathlib;

namespace GALDALOR.Commons.Mathematics
{
  /// <summary>
  /// A delegate to get notifications about the progression of the solver
  /// </summary>
  /// <param name="iterationNumber">Number of iterations so far</param>
  /// <param name="xTrial">Trial value</param>
  /// <param name="fval">Value at current trial. This could be an array if the function is a vector function (non-linear equations)</param>
  /// <param name="fError">Error in function. </param>
  /// <param name="xError">Error in x. This could be a collection same as xTrial if there are multiple unknowns(x).</param>
  public delegate void EquationSolverNotification(int iterationNumber, double[] xTrial, double[] fval, double fError, double xError);

  public struct FunctionAndDerivativeValues
	{
    public double F;
    public double Df;
	}
  
  /// <summary>
  /// Results go into output, which the caller supplies, rather than being returned.
  /// </summary>
  public delegate void VectorFunc(double[] x, double[] output);
}
