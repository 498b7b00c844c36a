/*
 * Declares interpolation method choices and an interface that interpolates a function at a
 * multi-dimensional point.
 */
using System;
using System.Numerics;
using Weldetec.Mathlib;

namespace GALDALOR.Commons.Mathematics
{
	public enum InterpolationMethod
	{
		Linear,
		CubicSpline,
	}

	public interface IMultiDimensionalInterpolation<out T>
	{
		double Interpolate(Func<T,double> function, params double[] point);
	}
}
