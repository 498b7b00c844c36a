/*
 * Minimizes or maximizes a one-dimensional function in two steps. First a bracket (lower,
 * interior, upper) is found, either by the wrapped minimizer or by a caller-supplied BracketingFn;
 * then the minimizer refines it. Maximizing negates the function and then negates the result.
 */
using System;
using Weldetec.Mathlib;
using Weldetec.MathInterface;

namespace GALDALOR.Commons.Mathematics 
{
	public class FunctionOptimization
	{
		public struct Bracket
		{
			public double Lower;
			public double Value;
			public double Upper;
		}

		private BrentFunctionMinimizationMethod _minimizer;

		public FunctionOptimization()
		{
			_minimizer = new BrentFunctionMinimizationMethod();
		}

		public Func<Func<double, double>, double, double, Bracket> BracketingFn { get; set; }

		/// <summary>
		/// Without BracketingFn, b only shapes the midpoint start: the bracketing call overwrites
		/// a, x0 and b, and its fmin is replaced by the final refinement.
		/// </summary>
		public void FindMinimum(Func<double, double> f, double a, double b, out double xmin, out double fmin)
		{
			double x0 = (a + b) / 2;

			if (BracketingFn == null)
			{
				double fa, fb;
				_minimizer.BracketMinimum(x => f(x), ref a, ref x0, out b, out fa, out fmin, out fb);
			}
			else
			{
				var bracket = BracketingFn(f, a, b);
				a = bracket.Lower;
				x0 = bracket.Value;
				b = bracket.Upper;
			}

			fmin = _minimizer.FindMinimum(x => f(x), a, b, x0, out xmin);
		}

		public void FindMaximum(Func<double, double> f, double a, double b, out double xmin, out double fmin)
		{
			double fval;
			FindMinimum(x => -f(x), a, b, out xmin, out fval);
			fmin = -fval;
		}

		public double Tolerance
		{
			get { return _minimizer.Tolerance; }
			set { _minimizer.Tolerance = value; }
		}
	}
}
