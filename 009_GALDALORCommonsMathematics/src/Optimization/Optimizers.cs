/*
 * Interfaces for routines that search a multi-parameter function for its maximum or minimum.
 */
using System;
namespace GALDALOR.Commons.Mathematics.Optimization
{
  public interface IMaximizer
  {
    double[] FindMaximum(Func<double[], double> function);
  }

  public interface IMinimizer
  {
    double[] FindMinimum(Func<double[], double> function);
  }
}
