/*
 * Abstraction for numerically integrating a scalar function from a to b.
 */
using System;
using Weldetec.Mathlib;
using Weldetec.MathInterface;

namespace GALDALOR.Commons.Mathematics
{
  public interface IFunctionIntegrator
  {
    double Integrate(Func<double, double> f, double a, double b);
  }
}
