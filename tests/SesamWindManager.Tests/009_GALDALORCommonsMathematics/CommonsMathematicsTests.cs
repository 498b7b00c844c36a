/*
 * Checks the numerical helpers against functions with known answers. It covers spline and linear
 * interpolation, finding roots and solving sets of equations, integration, one-dimensional and
 * evolutionary minimization, constrained-system argument rules, periodic grid interpolation, and
 * matrix and vector algebra. Each test stands alone and compares results to the given number of
 * decimal places.
 */
using System;
using System.Linq;
using GALDALOR.Commons.Mathematics;
using GALDALOR.Commons.Mathematics.Constraints;
using GALDALOR.Commons.Mathematics.Optimization;
using Xunit;

namespace SesamWindManager.Tests.CommonsMathematics
{
    public class CommonsMathematicsTests
    {
        [Fact]
        public void Interpolation_CubicSplineValueDerivativeIntegralExtremaAndIntersections()
        {
            // 81 evenly spaced points cover one full period from 0 to 2π, so the step is 2π/80 ≈
            // 0.0785.
            var x = Enumerable.Range(0, 81).Select(i => i * 2 * Math.PI / 80).ToArray();
            var ip = new Interpolation(x, x.Select(Math.Sin));
            Assert.Equal(Math.Sin(1.0), ip.GetValueAt(1.0), 5);
            Assert.Equal(Math.Cos(1.0), ip.GetDerivative(1.0), 3);
            // The integral of sine from 0 to π/2 is exactly 1.
            Assert.Equal(1.0, ip.Integrate(0, Math.PI / 2), 5);
            Assert.Equal(Math.PI / 2, ip.FindMaximum(0, Math.PI).X, 3);
            // The test expects the overload without arguments to find −1, the minimum of sine over
            // the sampled period.
            Assert.Equal(-1.0, ip.FindMinimum().Y, 4);
            // sin x = 0.5 at π/6 and 5π/6 within 0..2π, so exactly two crossings are expected.
            var crossings = ip.FindIntersections(v => 0.5);
            Assert.Equal(2, crossings.Length);
            Assert.Equal(Math.PI / 6, crossings.Min(), 3);
            Assert.Equal(5 * Math.PI / 6, crossings.Max(), 3);
        }

        [Fact]
        public void Interpolation_LinearAndOrderingRule()
        {
            var ip = new Interpolation(new[] { 0.0, 1, 2 }, new[] { 0.0, 10, 0 }, InterpolationMethod.Linear);
            Assert.Equal(5.0, ip.GetValueAt(0.5), 10);
            // The area under the triangle 0→10→0 over a width of 2 is 2·10/2 = 10.
            Assert.Equal(10.0, ip.Integrate(0, 2), 10);
            // X values that do not increase (0, 2, 1) are rejected.
            Assert.Throws<ArgumentException>(() => new Interpolation(new[] { 0.0, 2, 1 }, new[] { 0.0, 1, 2 }));
        }

        [Fact]
        public void EquationSolver_FindsRootsAndSolvesSets()
        {
            var solver = new EquationSolver();
            // v² − 2 changes sign between 0 and 2, with its root at √2 ≈ 1.4142136.
            Assert.Equal(Math.Sqrt(2), solver.FindRoot(v => v * v - 2, 0, 2, 1e-4, 1e-10), 7);
            // Starting at 0.5 leaves out the root at 0, so sine's roots in 0.5..10 are π, 2π and
            // 3π (≈ 9.42). Both sides are rounded to 6 places before the sequences are compared.
            var roots = solver.FindRoots(Math.Sin, 0.5, 10, 1e-4, 1e-10);
            Assert.Equal(new[] { Math.PI, 2 * Math.PI, 3 * Math.PI }.Select(r => Math.Round(r, 6)), roots.Select(r => Math.Round(r, 6)));
            // x + y = 3, x - y = 1
            Assert.True(solver.Solve((v, r) => { r[0] = v[0] + v[1] - 3; r[1] = v[0] - v[1] - 1; }, new[] { 0.0, 0.0 },
                new[] { 1e-4, 1e-4 }, new[] { 1e-9, 1e-9 }, new[] { 1e-9, 1e-9 }, out double[] root));
            // The set x + y = 3, x − y = 1 has the single solution x = 2, y = 1.
            Assert.Equal(2.0, root[0], 6);
            Assert.Equal(1.0, root[1], 6);
        }

        [Fact]
        public void EquationSolver_FindsRootsBeyondANaNAtTheLowerEnd()
        {
            // The function is NaN up to 0.5, so the search has to step past the NaN region and
            // still find the same three roots as above.
            var roots = new EquationSolver().FindRoots(v => v <= 0.5 ? double.NaN : Math.Sin(v), 0, 10, 1e-4, 1e-10);
            Assert.Equal(new[] { Math.PI, 2 * Math.PI, 3 * Math.PI }.Select(r => Math.Round(r, 6)), roots.Select(r => Math.Round(r, 6)));
        }

        [Fact]
        public void Interpolation_GlobalExtremaBetweenTwoSamplesStayInTheInterval()
        {
            var ip = new Interpolation(new[] { 0.0, 1, 2, 3 }, new[] { 0.0, 10, -5, 20 }, InterpolationMethod.Linear);
            // The segment from (1, 10) to (2, −5) falls, so on 1.2..1.8 the minimum is at the
            // right end: 10 − 15·0.8 = −2.
            var min = ip.FindGlobalMinimum(1.2, 1.8);
            Assert.Equal(1.8, min.X, 10);
            Assert.Equal(-2.0, min.Y, 10);
            // The segment from (2, −5) to (3, 20) rises by 25 per unit, so at 2.8 the value is −5
            // + 25·0.8 = 15.
            var max = ip.FindGlobalMaximum(2.2, 2.8);
            Assert.Equal(2.8, max.X, 10);
            Assert.Equal(15.0, max.Y, 10);
        }

        [Fact]
        public void FunctionIntegratorAndOptimization_Work()
        {
            // The integral of sine from 0 to π is 2.
            Assert.Equal(2.0, new FunctionIntegrator().Integrate(Math.Sin, 0, Math.PI), 6);
            var opt = new FunctionOptimization();
            // (v−2)²+1 has its minimum 1 at v = 2, inside 0..5. The second parabola has its
            // maximum 3 at v = 1, inside −2..4.
            opt.FindMinimum(v => (v - 2) * (v - 2) + 1, 0, 5, out double xmin, out double fmin);
            Assert.Equal(2.0, xmin, 4);
            Assert.Equal(1.0, fmin, 6);
            opt.FindMaximum(v => -(v - 1) * (v - 1) + 3, -2, 4, out double xmax, out double fmax);
            Assert.Equal(1.0, xmax, 4);
            Assert.Equal(3.0, fmax, 6);
        }

        [Fact]
        public void DifferentialEvolution_FindsTheMinimumWithinBounds()
        {
            var de = new DifferentialEvolutionOptimizer
            {
                NumberOfParameters = 2, LowerParametricBounds = new[] { -5.0, -5 }, UpperParametricBounds = new[] { 5.0, 5 },
                NumberOfGenerations = 200, NumberOfPopulations = 30
            };
            // The bowl has its minimum of 0 at (1, −2), inside the ±5 bounds. Differential
            // evolution is a random search, so the result is checked to only 2 decimal places.
            var best = de.FindMinimum(p => (p[0] - 1) * (p[0] - 1) + (p[1] + 2) * (p[1] + 2));
            Assert.Equal(1.0, best[0], 2);
            Assert.Equal(-2.0, best[1], 2);
        }

        [Fact]
        public void ConstrainedSystem_RulesAndEquilibrium()
        {
            // A system with no parts, no constraints and no indices is rejected. Solving a null
            // system is expected to return false rather than throw.
            Assert.Throws<ArgumentException>(() => new ConstrainedSystem(new IConstrainedSystemPart[0], new IConstraint[0], new int[0]));
            Assert.False(new ConstrainedSystemSolver().FindEquilibrium(null));
        }

        [Fact]
        public void PeriodicDataGrid_InterpolatesLinearlyAndExtrapolatesAtEdges()
        {
            // The corner values are 0, 1, 10 and 11. At (0.5, 0.5) the result is their mean, 5.5.
            // At (2, 0) the step of 10 per unit along the first axis is carried on linearly,
            // giving 20.
            var grid = new PeriodicDataGrid<double>(new double[,] { { 0, 1 }, { 10, 11 } }, new[] { 0.0, 0 }, new[] { 1.0, 1 });
            Assert.Equal(5.5, grid.Interpolate(v => v, 0.5, 0.5), 10);
            Assert.Equal(20.0, grid.Interpolate(v => v, 2.0, 0.0), 10);
        }

        [Fact]
        public void MatrixAndVector_Algebra()
        {
            var m = new Matrix(new double[,] { { 2, 1 }, { 1, 3 } });
            // The comparison allows a tolerance of 1e-12 because the inverse is computed in
            // floating point.
            Assert.True((m * m.Invert()).Equals(Matrix.Identity(2), 1e-12));
            // The rows (1, 2) and (2, 4) are proportional, so the determinant is 0 and TryInvert
            // returns false.
            Assert.False(new Matrix(new double[,] { { 1, 2 }, { 2, 4 } }).TryInvert(out _));
            // (2·1 + 1·2, 1·1 + 3·2) = (4, 7), whose squared length is 16 + 49 = 65.
            var v = m * new Vector(new[] { 1.0, 2 });
            Assert.Equal(new[] { 4.0, 7 }, v.ToArray());
            Assert.Equal(65.0, v.LengthSquared, 10);
            // The matrix is symmetric, so its transpose has the same entries.
            Assert.Equal(new double[,] { { 2, 1 }, { 1, 3 } }, m.Transpose().ToArray());
        }
    }

}
