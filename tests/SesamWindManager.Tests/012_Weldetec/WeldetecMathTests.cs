/*
 * Checks numeric routines against closed-form answers. The routines cover root finding, one- and
 * many-dimensional minimisation, constrained optimisation, splines and a spline pool, linear
 * systems and eigenvalues, special functions, statistics and distributions, and seeded random
 * numbers. They also cover Latin hypercube sampling, Markov chain Monte Carlo, chi-square fitting,
 * numerical derivatives, quadrature and ODE integration. Each problem has a known exact answer,
 * and the precision argument of Assert.Equal sets how many decimals must agree.
 */
using System;
using System.Linq;
using Weldetec.Framework;
using Weldetec.Integrator;
using Weldetec.Integrator.RungeKutta;
using Weldetec.MathInterface;
using Weldetec.Mathlib;
using Weldetec.Mathlib.Functions;
using Xunit;

namespace SesamWindManager.Tests.Weldetec
{
    public class WeldetecMathTests
    {
        [Fact]
        public void RootFinders_FindSquareRootOfTwo()
        {
            // x² - 2 goes from -2 at 0 to 2 at 2, so the root √2 lies inside the interval. Newton
            // is also given the exact derivative 2x.
            Func<double, double> f = x => x * x - 2.0;
            Assert.Equal(Math.Sqrt(2), new BrentRootFindingMethod().FindRoot(f, 0, 2, 1e-10), 8);
            Assert.Equal(Math.Sqrt(2), new NewtonRaphsonMethod().FindRoot(f, x => 2 * x, 0.5, 2, 1e-10), 8);
        }

        [Fact]
        public void Minimisers_FindTheMinimumOfAQuadratic()
        {
            double xmin;
            // The quadratic's minimum is at 1.5, between 0 and 4. xmin comes back through the out
            // parameter.
            new BrentFunctionMinimizationMethod(1e-8).FindMinimum(x => (x - 1.5) * (x - 1.5) + 2, 0, 4, 1, out xmin);
            Assert.Equal(1.5, xmin, 5);

            // The bowl's minimum value is 0, at (1, -2). The gradient delegate fills g with the
            // exact partial derivatives. FindMinimum returns the function value and moves p0 to
            // the minimiser in place.
            VectorFunction bowl = p => (p[0] - 1) * (p[0] - 1) + 2 * (p[1] + 2) * (p[1] + 2);
            var cg = new ConjugateGradientMethod(2, bowl, (p, g) => { g[0] = 2 * (p[0] - 1); g[1] = 4 * (p[1] + 2); }, 1e-10);
            var p0 = new[] { 5.0, 5.0 };
            Assert.Equal(0.0, cg.FindMinimum(p0), 6);
            Assert.Equal(1.0, p0[0], 4);
            Assert.Equal(-2.0, p0[1], 4);
        }

        [Fact]
        public void AugmentedLagrangian_KeepsTheConstraint()
        {
            // minimise x^2 + y^2 with x + y = 1 -> (0.5, 0.5)
            var m = new AugmentedLagrangianConstrainedOptimizationMethod(p => p[0] * p[0] + p[1] * p[1],
                new Func<double[], double>[] { p => p[0] + p[1] - 1 }, new[] { 1e-4, 1e-4 });
            // The start (2, 2) misses the constraint by 3, so the method must both reach the line
            // and minimise along it. The result is checked to two decimals.
            var r = m.Minimize(new[] { 2.0, 2.0 });
            Assert.Equal(0.5, r[0], 2);
            Assert.Equal(0.5, r[1], 2);
        }

        [Fact]
        public void AugmentedLagrangian_KeepsAConstraintMetAtTheStart()
        {
            // minimise (x-2)^2 + (y-2)^2 with x + y = 1, starting on the constraint -> (0.5, 0.5)
            var m = new AugmentedLagrangianConstrainedOptimizationMethod(p => (p[0] - 2) * (p[0] - 2) + (p[1] - 2) * (p[1] - 2),
                new Func<double[], double>[] { p => p[0] + p[1] - 1 }, new[] { 1e-4, 1e-4 });
            // The start (1, 0) already meets the constraint, but the unconstrained minimum (2, 2)
            // does not. This checks that the method moves along the line instead of stopping where
            // the constraint is already zero.
            var r = m.Minimize(new[] { 1.0, 0.0 });
            Assert.Equal(0.5, r[0], 2);
            Assert.Equal(0.5, r[1], 2);
        }

        [Fact]
        public void Spline_InterpolatesDifferentiatesAndIntegrates()
        {
            // 41 points from 0 to π with their sin values. The spline's value, derivative and
            // integral are compared with sin 1, cos 1 and the exact integral 2.
            var x = Enumerable.Range(0, 41).Select(i => i * Math.PI / 40).ToArray();
            var cubic = new Spline(x, x.Select(Math.Sin).ToArray());
            Assert.Equal(Math.Sin(1.0), cubic.Value(1.0), 5);
            Assert.Equal(Math.Cos(1.0), cubic.Dy(1.0), 3);
            Assert.Equal(2.0, cubic.Integrate(0, Math.PI), 6);
            // Through (0, 0), (1, 10) and (2, 0), the linear spline gives 5 at 0.5.
            var linear = new Spline(new[] { 0.0, 1, 2 }, new[] { 0.0, 10, 0 }, InterpolationMethod.Linear);
            Assert.Equal(5.0, linear.Value(0.5), 10);
            // A pool builds further instances of a stored linear spline as linear ones.
            var pool = new SplinePool("splines");
            pool.AddSplineData("linear", linear);
            // This checkout takes one instance, so the next comes from what the pool builds, and 5
            // at 0.5 shows that it is still linear.
            pool.Checkout("linear");
            Assert.Equal(5.0, pool.Checkout("linear").Value(0.5), 10);
        }

        [Fact]
        public void LinearEquationsAndEigensystem_AreSolved()
        {
            // 2x + y = 3 and x + 3y = 5 give x = 0.8 and y = 1.4 (1.6 + 1.4 = 3 and 0.8 + 4.2 =
            // 5). The solution is written into sol by ref.
            var set = new LinearEquationSet(new double[,] { { 2, 1 }, { 1, 3 } });
            var sol = new double[2];
            set.Solve(new[] { 3.0, 5.0 }, ref sol);
            Assert.Equal(0.8, sol[0], 10);
            Assert.Equal(1.4, sol[1], 10);

            // The symmetric matrix [[2, 1], [1, 2]] has eigenvalues 1 and 3. They are sorted so
            // the check does not depend on the order they are returned in, and rounded before the
            // exact comparison.
            var eig = Eigensystem.ComputeEigenValues(new double[,] { { 2, 1 }, { 1, 2 } }).Select(e => e.Eigenvalue).OrderBy(v => v).ToArray();
            Assert.Equal(new[] { 1.0, 3.0 }, eig.Select(v => Math.Round(v, 8)));
        }

        [Fact]
        public void GammaAndBessel_MatchKnownValues()
        {
            // Γ(5) = 4! = 24. The normalised lower incomplete gamma with a = 1 is 1 - e^-x. The
            // Bessel values match the spherical forms sin x / x and sin x / x² - cos x / x at x =
            // 2.
            Assert.Equal(24.0, Gamma.CompleteGamma(5), 6);
            Assert.Equal(1 - Math.Exp(-2), Gamma.NormalizedLowerIncompleteGamma(1, 2), 6);
            Assert.Equal(Math.Sin(2.0) / 2.0, new Bessel().jl(0, 2.0), 8);
            Assert.Equal(Math.Sin(2.0) / 4 - Math.Cos(2.0) / 2, new Bessel().jl(1, 2.0), 8);
        }

        [Fact]
        public void StatisticsAndDistributions_MatchKnownValues()
        {
            // For 1 to 4, the mean is 2.5, and the linear map 2v + 1 gives a correlation of
            // exactly 1. Probability acts as the cumulative distribution: the mean plus 1.959964
            // standard deviations gives 0.975, and Uniform(0, 4) gives 0.25 at 1. Inverse undoes
            // it, so 0.75 gives 3.
            var d = new[] { 1.0, 2, 3, 4 };
            Assert.Equal(2.5, Statistics.Mean(d), 12);
            Assert.Equal(1.0, Statistics.Correlation(d, d.Select(v => 2 * v + 1).ToArray()), 10);
            Assert.Equal(0.8427007929, Statistics.Erf(1.0), 6);
            var n = new NormalDistribution(10, 2);
            Assert.Equal(0.975, n.Probability(10 + 1.959964 * 2), 5);
            Assert.Equal(12.0, n.Inverse(n.Probability(12.0)), 3);
            var u = new UniformDistribution(0, 4);
            Assert.Equal(0.25, u.Probability(1), 10);
            Assert.Equal(3.0, u.Inverse(0.75), 10);
        }

        [Fact]
        public void RandomNumbers_AreRepeatableAndHaveTheRightMoments()
        {
            // Two generators with the same seed give the same sequence. The 20000-draw means and
            // the standard deviation are checked only to one decimal, which leaves room for
            // sampling noise.
            Assert.Equal(new UniformRandom(7).DrawMany(5), new UniformRandom(7).DrawMany(5));
            var u = new UniformRandom2(3).DrawMany(20000);
            Assert.All(u, v => Assert.InRange(v, 0.0, 1.0));
            Assert.Equal(0.5, Statistics.Mean(u), 1);
            var g = new NormalRandom(5).DrawMany(20000);
            Assert.Equal(0.0, Statistics.Mean(g), 1);
            Assert.Equal(1.0, Statistics.StandardDeviation(g), 1);
        }

        [Fact]
        public void LatinHypercube_PutsOneSampleInEachStratum()
        {
            // Each dimension is cut into 10 equal strata, indexed with floor(s * 10) on the unit
            // range and floor(s) on 0 to 10. Sorted, the indices must be 0 to 9, each exactly
            // once.
            var sampler = new LatinHypercubeSampler(2, 10, new IProbabilityDistribution[] { new UniformDistribution(0, 1), new UniformDistribution(0, 10) });
            sampler.BeginSampling();
            var samples = sampler.NextSamples(10);
            Assert.Equal(Enumerable.Range(0, 10), samples.Select(s => (int)Math.Floor(s[0] * 10)).OrderBy(i => i));
            Assert.Equal(Enumerable.Range(0, 10), samples.Select(s => (int)Math.Floor(s[1])).OrderBy(i => i));
        }

        [Fact]
        public void MonteCarlo_FindsTheMinimum()
        {
            // Starting at 0, the method must bring (x - 3)² below 0.01, and Result must hold at
            // least one entry.
            var mc = new MarkovChainMonteCarloMethod(5000, 1, p => (p[0] - 3) * (p[0] - 3), new[] { 0.5 });
            var min = mc.FindMinimum(new[] { 0.0 });
            Assert.True(min < 1e-2, "min " + min);
            Assert.True(mc.Result.Length > 0);
        }

        [Fact]
        public void ChiSquareFit_RecoversLineParameters()
        {
            var x = new[] { 0.0, 1, 2, 3, 4 };
            var y = x.Select(v => 2 * v + 1).ToArray();
            // Exact points on y = 2x + 1 with unit errors, starting from slope 1 and intercept
            // 0.5. A perfect fit leaves chi-square at 0, and p0 is updated to (2, 1) in place.
            var fit = new ChiSquareCurveFitting(x, y, x.Select(v => 1.0).ToArray(), (v, p) => p[0] * v + p[1], 1e-10);
            var p0 = new[] { 1.0, 0.5 };
            Assert.Equal(0.0, fit.FindMinimum(p0), 4);
            Assert.Equal(2.0, p0[0], 2);
            Assert.Equal(1.0, p0[1], 2);
        }

        [Fact]
        public void NumericalDifferentiation_MatchesTheDerivative()
        {
            // Ridders' method must give cos 0.7 to 8 decimals. For x²y at (2, 3), the gradient is
            // (2xy, x²) = (12, 4).
            Assert.Equal(Math.Cos(0.7), new RiddersDifferentiationMethod(Math.Sin, 0.1).Df(0.7), 8);
            var grad = new double[2];
            new Gradient(p => p[0] * p[0] * p[1], new[] { 0.1, 0.1 }).Df(new[] { 2.0, 3.0 }, grad);
            Assert.Equal(12.0, grad[0], 6);
            Assert.Equal(4.0, grad[1], 6);
        }

        [Fact]
        public void QuadratureIntegrators_IntegrateExp()
        {
            // The integral of eˣ from 0 to 1 is e - 1. The required decimals drop from 6 to 5 to 4
            // going from Romberg to Simpson to trapezoidal.
            double exact = Math.E - 1;
            Assert.Equal(exact, new RombergIntegrator().Integrate(Math.Exp, 0, 1), 6);
            Assert.Equal(exact, new SimpsonIntegrator().Integrate(Math.Exp, 0, 1), 5);
            Assert.Equal(exact, new TrapezoidalIntegrator().Integrate(Math.Exp, 0, 1), 4);
        }

        [Fact]
        public void OdeSolver_IntegratesExponentialGrowthWithEachIntegrator()
        {
            // y' = y from y(0) = 1 gives y(1) = e. The derivative marks its one component
            // completed, and both callbacks return false. The same setup runs through each
            // integrator, and the output callback keeps the last x and y it receives, which must
            // be the end point.
            Derivative derivs = (double x, double[] y, ref double[] dydx, ref bool[] completed) => { dydx[0] = y[0]; completed[0] = true; return false; };
            ComputeValues values = (double x, double[] y, ref double[] yOut, bool[] integrated, ref bool[] completed) => { return false; };
            foreach (IODEIntegrator integrator in new IODEIntegrator[] { new RungeKuttaIntegrator(1), new BulirschStoerIntegrator(1),
                         new GenericRungeKuttaIntegrator(1, new RKTableau_56_Verner01()), new GenericRungeKuttaIntegrator(1, new RKTableau_56_Verner02()) })
            {
                double xEnd = 0, yEnd = 0;
                new BasicODESolver().Solve(integrator, null, null, (x, y) => { xEnd = x; yEnd = y[0]; }, derivs, values,
                    new[] { 1.0 }, 0, 1, 1e-8, 0.1, 1e-12, out int nok, out int nbad);
                Assert.Equal(1.0, xEnd, 10);
                Assert.Equal(Math.E, yEnd, 6);
            }
        }

        [Fact]
        public void BulirschStoer_MeetsALooseAccuracy()
        {
            Derivative derivs = (double x, double[] y, ref double[] dydx, ref bool[] completed) => { dydx[0] = y[0]; completed[0] = true; return false; };
            ComputeValues values = (double x, double[] y, ref double[] yOut, bool[] integrated, ref bool[] completed) => { return false; };
            double yEnd = 0;
            // Compared with the loop above, 1e-2 and 0.5 replace 1e-8 and 0.1, and the result only
            // has to match e to two decimals.
            new BasicODESolver().Solve(new BulirschStoerIntegrator(1), null, null, (x, y) => { yEnd = y[0]; }, derivs, values,
                new[] { 1.0 }, 0, 1, 1e-2, 0.5, 1e-12, out int nok, out int nbad);
            Assert.Equal(Math.E, yEnd, 2);
        }

        [Fact]
        public void ErrorHandler_ErrorThrows()
        {
            // Error reports a problem by throwing WeldetecException rather than returning.
            Assert.Throws<WeldetecException>(() => ErrorHandler.Error("bad"));
        }
    }
}
