using System;
using System.Collections.Generic;
using System.Linq;
using Weldetec.Mathlib;

namespace GALDALOR.Commons.Mathematics
{
    /// <summary>
    /// Struct encapsulating a 2d point
    /// </summary>
    public struct Point
    {
        /// <summary>
        /// Instantiate a two-dimensional point
        /// </summary>
        /// <param name="x">X location of point</param>
        /// <param name="y">Y location of point</param>
        public Point(double x, double y) : this()
        {
            X = x; Y = y;
        }

        /// <summary>
        /// X location of point
        /// </summary>
        public double X { get; set; }

        /// <summary>
        /// Y location of point
        /// </summary>
        public double Y { get; set; }
    }

    /// <summary>
    /// Class used to calculate one- and two dimensional interpolation, using a variety of given methods
    /// </summary>
    public class Interpolation
    {

        /// <summary>
        /// _spline and _functionOptimizer are created only for two or more points; every public
        /// method returns early for a single point before touching them.
        /// </summary>
        private Spline _spline;
        private FunctionOptimization _functionOptimizer;
        private double[] _xValues;
        private double[] _yValues;
        private InterpolationMethod _method = InterpolationMethod.CubicSpline;

        /// <summary>
        /// Create an interpolation object, supplying the two-dimensional grid X and Y values
        /// </summary>
        /// <param name="xValues">The x values to use for interpolation. Must be ordered, but do not need to be equally spaced</param>
        /// <param name="yValues">The y values to use for interpolation</param>
        /// <param name="method">The interpolation method to use</param>
        public Interpolation(IEnumerable<double> xValues, IEnumerable<double> yValues, InterpolationMethod method)
            : this(xValues, yValues, true, method)
        {
        }
        /// <summary>
        /// Create an interpolation object, supplying the two-dimensional grid X and Y values
        /// </summary>
        /// <param name="xValues">The x values to use for interpolation. Must be ordered, but do not need to be equally spaced</param>
        /// <param name="yValues">The y values to use for interpolation</param>
        /// <param name="method">The interpolation method to use</param>
        ///  <param name="validateOrdering">True to perform validation of increasing order on X values, or false of order is known to be correct beforehand</param>
        public Interpolation(IEnumerable<double> xValues, IEnumerable<double> yValues, bool validateOrdering=true, InterpolationMethod method=InterpolationMethod.CubicSpline)
        {
            // Arrays are materialized once so lazy sequences are enumerated only once and their
            // lengths can be compared.
            var xVals = xValues.ToArray();
            var yVals = yValues.ToArray();
            if (xVals.Length != yVals.Length)
            {
                throw new ArgumentException("X and Y collections must have same number of entries");
            }
            // A single point is allowed and treated as a constant function by the query methods.
            if (xVals.Length >= 1)
            {
                _Initialize(xVals, yVals, validateOrdering, method);
                return;
            }
            throw new ArgumentException("Points collection must have at least one entry");
        }

        /// <summary>
        /// Create an interpolation object, supplying the XY values in a collection of 2d points
        /// </summary>
        /// <param name="points">The 2d point data to interpolate. Must be ordered by increasing X value, and must be unique in X values</param>
        public Interpolation(List<Point> points) : this(points, true)
        {

        }
        /// <summary>
        /// Create an interpolation object, supplying the XY values in a collection of 2d points
        /// </summary>
        /// <param name="points">The 2d point data to interpolate. Must be ordered by increasing X value, and must be unique in X values</param>
        /// <param name="method">The interpolation method to use</param>
        /// <param name="validateOrdering">True to perform validation of increasing order on X values, or false of order is known to be correct beforehand</param>
        public Interpolation(IEnumerable<Point> points,  bool validateOrdering = true, InterpolationMethod method = InterpolationMethod.CubicSpline) : this(new List<Point>(points), validateOrdering, method)
        {
            
        }
        
        /// <summary>
        /// Create an interpolation object, supplying the XY values in a collection of 2d points
        /// </summary>
        /// <param name="points">The 2d point data to interpolate. Must be ordered by increasing X value, and must be unique in X values</param>
        /// <param name="validateOrdering">True to perform validation of increasing order on X values, or false of order is known to be correct beforehand</param>
        /// <param name="method">The interpolation method to use</param>
        public Interpolation(List<Point> points, bool validateOrdering, InterpolationMethod method = InterpolationMethod.CubicSpline)
        {
            // Unlike the other constructor, length mismatch cannot occur here because X and Y come
            // from the same points.
            if (points.Count < 1)
            {
                throw new ArgumentException("Points collection must have at least one entry", "points");
            }

            var xs = new double[points.Count];
            var ys = new double[points.Count];
            for (var i = 0; i < points.Count; i++)
            {
                var p = points[i];
                xs[i] = p.X;
                ys[i] = p.Y;
            }
            _Initialize(xs, ys, validateOrdering, method);
        }

        /// <summary>
        /// Gets or sets the interpolation method. May not work well for small data sets
        /// </summary>
        public InterpolationMethod Method { get { return _method; } set { if (value != _method) { _method = value; _Initialize(_xValues, _yValues, false, value);} } }

        /// <summary>
        /// Number of brackets to use when seeking Min() and Max() values
        /// </summary>
        public int NumberOfRootBrackets { get; set; }

        /// <summary>
        /// Create an Interpolation object by calling a function for each value in a given collection
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="values">The values from which an interpolation object shall be constructed</param>
        /// <param name="xValueSelector">A function that retrieves X values from the generic type</param>
        /// <param name="yValueSelector">A function that retrieves Y values from the generic type</param>
        /// <param name="validateOrdering">True to validate ordering of the X values, or false if they are known to be ordered properly</param>
        /// <param name="method">The interpolation method to be used</param>
        /// <returns>An interpolation object</returns>
        public static Interpolation Create<T>(IEnumerable<T> values, Func<T, double> xValueSelector, Func<T, double> yValueSelector, InterpolationMethod method, bool validateOrdering = true)
        {
            var points = new List<Point>(values.Select(value => new Point(xValueSelector(value), yValueSelector(value))));
            return new Interpolation(points, validateOrdering, method);
        }

        private void _Initialize(double[] xValues,
                                 double[] yValues, bool validateOrdering, InterpolationMethod m)
        {
            _method = m;
            _xValues = xValues;
            _yValues = yValues;
            // Every reinitialization, including a Method change, resets NumberOfRootBrackets to
            // 10, discarding any custom value.
            NumberOfRootBrackets = 10;

            if (_xValues.Length != 1)
            {
                if (validateOrdering)
                {
                    for (int i = 1; i < xValues.Length; i++)
                    {
                        // Equal neighbouring x values are rejected as well, so X must be strictly
                        // increasing.
                        if (xValues[i] <= xValues[i - 1])
                        {
                            throw new ArgumentException("X values array is not ordered correctly. Values must be ordered in strictly increasing X");
                        }
                    }
                }

                // Any method other than Linear is mapped to the library's cubic spline.
                Weldetec.Mathlib.InterpolationMethod meth = m == InterpolationMethod.Linear ?
                    Weldetec.Mathlib.InterpolationMethod.Linear :
                    Weldetec.Mathlib.InterpolationMethod.Cubic;
                // The spline keeps the same arrays the object stores, so they are not copied here.
                _spline = new Spline(_xValues, _yValues, meth);
                _functionOptimizer = new FunctionOptimization();
            }
        }

        /// <summary>
        /// Gets interpolated value at a specific location
        /// </summary>
        /// <param name="x">The x location for which to evaluate interpolation</param>
        public double GetValueAt(double x)
        {
            if (_xValues.Length == 1)
            {
                // A single point acts as a constant: value y0 everywhere, derivative 0 and
                // integral (x1 - x0) * y0.
                return _yValues[0];
            }
            return _spline.Value(x);
        }

        /// <summary>
        /// Find derivative df(x)/dx at a specified location
        /// </summary>
        /// <param name="x">The point at which to evaluate derivative of function with respect to location</param>
        /// <returns>df/dx at specified location</returns>
        public double GetDerivative(double x)
        {
            if (_xValues.Length == 1)
            {
                return 0;
            }
            return _spline.Dy(x);
        }

        /// <summary>
        /// Integrate interpolation between two given X values
        /// </summary>
        /// <param name="x0">The lower integration limit</param>
        /// <param name="x1">The upper integration limit</param>
        /// <returns>Integral of the interpolation between the given limits</returns>
        public double Integrate(double x0, double x1)
        {
            if (_xValues.Length == 1)
            {
                // With x1 < x0 this gives a negative area, matching a reversed integral.
                return (x1 - x0)*_yValues[0];
            }
            return _spline.Integrate(x0, x1);
        }

        /// <summary>
        /// Find the local minimum value of interpolation within a given X range
        /// </summary>
        /// <param name="x0">Lower limit of search interval</param>
        /// <param name="x1">Upper limit of search interval</param>
        /// <returns>The point at which the minimum is located</returns>
        public Point FindMinimum(double x0, double x1)
        {
            if (_xValues.Length == 1)
            {
                return new Point(_xValues[0], _yValues[0]);
            }
            double xm;
            double ym;
            // The limits are ordered before optimizing, so either order is accepted; equal limits
            // throw.
            if (x0 < x1)
            {
                _functionOptimizer.FindMinimum(_spline.Value, x0, x1, out xm, out ym);
            }
            else
                if (x1 < x0)
                {
                    _functionOptimizer.FindMinimum(_spline.Value, x1, x0, out xm, out ym);
                }
                else
                {
                    throw new ArgumentException("GetMinimum: Zero interval length");
                }
            return new Point { X = xm, Y = ym };
        }

        /// <summary>
        /// Find the local maximum value of interpolation within a given X range
        /// </summary>
        /// <param name="x0">Lower limit of search interval</param>
        /// <param name="x1">Upper limit of search interval</param>
        /// <returns>The point at which the maximum is located</returns>
        public Point FindMaximum(double x0, double x1)
        {
            if (_xValues.Length == 1)
            {
                return new Point(_xValues[0], _yValues[0]);
            }
            double xm;
            double ym;
            if (x0 < x1)
            {
                _functionOptimizer.FindMaximum(_spline.Value, x0, x1, out xm, out ym);
            }
            else
                if (x1 < x0)
                {
                    _functionOptimizer.FindMaximum(_spline.Value, x1, x0, out xm, out ym);
                }
                else
                {
                    throw new ArgumentException("GetMaximum: Zero interval length");
                }
            return new Point { X = xm, Y = ym };
        }

        /// <summary>
        /// Find the local minimum (within interpolation first and last value corrected by derivative)
        /// </summary>
        /// <returns>Value with lowest y value in given range</returns>
        public Point FindMinimum()
        {
            if (_xValues.Length == 1)
            {
                return new Point(_xValues[0], _yValues[0]);
            }
            var n = _xValues.Length;

            var imin = 0;
            for (var i = 1; i < n; i++)
            {
                if (_yValues[i] < _yValues[imin])
                    imin = i;
            }

            // A spline can dip below the data between points, so for an interior lowest sample the
            // neighbouring intervals are searched; linear interpolation and end samples use the
            // sample itself.
            if (Method == InterpolationMethod.Linear || imin == 0 || imin == n - 1)
            {
                return new Point(_xValues[imin], _yValues[imin]);
            }
            var x0 = _xValues[imin - 1];
            var x1 = _xValues[imin + 1];
            // The search spans [x(i-1), x(i+1)], two data intervals around the lowest sample.
            return FindMinimum(x0, x1);
        }


        /// <summary>
        /// Find the local maximum (within interpolation first and last values corrected by derivative)
        /// </summary>
        /// <returns>The point at which the maximum value of interpolation occurs</returns>
        public Point FindMaximum()
        {
            if (_xValues.Length == 1)
            {
                return new Point(_xValues[0], _yValues[0]);
            }
            var n = _xValues.Length;

            var imax = 0;
            for (var i = 1; i < n; i++)
            {
                if (_yValues[i] > _yValues[imax])
                    imax = i;
            }

            // Same rule as FindMinimum: only an interior highest sample of a non-linear
            // interpolation is refined.
            if (Method == InterpolationMethod.Linear || imax == 0 || imax == n - 1)
            {
                return new Point(_xValues[imax], _yValues[imax]);
            }
            var x0 = _xValues[imax - 1];
            var x1 = _xValues[imax + 1];
            return FindMaximum(x0, x1);
        }

        /// <summary>
        /// Find the global minimum within a given X-value interval
        /// </summary>
        /// <param name="x0">The lower part of the interval</param>
        /// <param name="x1">The upper part of the interval</param>
        /// <returns>The value with lowest Y in the given range</returns>
        public Point FindGlobalMinimum(double x0, double x1)
        {
            if (_xValues.Length == 1)
            {
                return new Point(_xValues[0], _yValues[0]);
            }
            if (x0 > x1)
            {
                return FindGlobalMinimum(x1, x0);
            }
            // Only an interval entirely above the data throws; one entirely below passes and is
            // handled by the clamp further down.
            if (x0 > _xValues[_xValues.Length - 1])
            {
                throw new ArgumentException(string.Format("Interpolation contains no data in the requested interval"));
            }
            var n = _xValues.Length;

            // imin is advanced past every sample below x0, so it ends at the first sample inside
            // the interval before comparisons start.
            var imin = 0;
            for (var i = 0; i < n; i++)
            {
                // Samples are ascending, so the scan can stop at the first one beyond x1.
                if (_xValues[i] > x1)
                {
                    break;
                }
                if (_xValues[i] < x0)
                {
                    imin++;
                }
                else if (_yValues[i] < _yValues[imin])
                {
                    imin = i;
                }
            }
            // When every sample is below x0 the counter reaches n; it is clamped to the last
            // sample.
            if (imin >= _xValues.Length)
            {
                imin = _xValues.Length - 1;
            }
            // The interval ends are checked too because the extreme can lie at x0 or x1 between
            // samples; outside the data this relies on the spline's extrapolation.
            var v0 = GetValueAt(x0);
            var v1 = GetValueAt(x1);
            var yres = _yValues[imin];
            var xres = _xValues[imin];
            if (xres < x0 || xres > x1)
            {
                yres = v0;
                xres = x0;
            }
            if (v0 < yres)
            {
                yres = v0;
                xres = x0;
            }
            if (v1 < yres)
            {
                yres = v1;
                xres = x1;
            }
            return new Point(xres, yres);
        }

        /// <summary>
        /// Find the global maximum within a given X-value interval
        /// </summary>
        /// <param name="x0">The lower part of the interval</param>
        /// <param name="x1">The upper part of the interval</param>
        /// <returns>The value with highest Y in the given range</returns>
        public Point FindGlobalMaximum(double x0, double x1)
        {
            if (_xValues.Length == 1)
            {
                return new Point(_xValues[0], _yValues[0]);
            }
            if (x0 > x1)
            {
                return FindGlobalMaximum(x1, x0);
            }
            // No clamp follows, so if every sample lies below x0, imax becomes n and indexing
            // _yValues throws IndexOutOfRangeException.
            if (x0 > _xValues[_xValues.Length - 1])
            {
                throw new ArgumentException(string.Format("Interpolation contains no data in the requested interval"));
            }
            var n = _xValues.Length;

            // imax is advanced past every sample below x0, as in FindGlobalMinimum.
            var imax = 0;
            for (var i = 0; i < n; i++)
            {
                if (_xValues[i] > x1)
                    break;
                if (_xValues[i] < x0)
                {
                    imax++;
                }
                else if (_yValues[i] > _yValues[imax])
                    imax = i;
            }
            var v0 = GetValueAt(x0);
            var v1 = GetValueAt(x1);
            var yres = _yValues[imax];
            var xres = _xValues[imax];
            if (xres < x0 || xres > x1)
            {
                yres = v0;
                xres = x0;
            }
            if (v0 > yres)
            {
                yres = v0;
                xres = x0;
            }
            if (v1 > yres)
            {
                yres = v1;
                xres = x1;
            }
            return new Point(xres, yres);
        }

        /// <summary>
        /// Find locations where function y = f(x) intercepts at one or more X values
        /// </summary>
        /// <param name="f">Function that gives function values at given location</param>
        /// <returns>List of X values that solve the equation</returns>
        public double[] FindIntersections(Func<double, double> f)
        {
            if (_xValues.Length == 1)
            {
                throw new InvalidOperationException("Unable to intersect, intersection interval is not specified. Use a different intersection method.");
            }
            // The search covers the full data range.
            var x0 = _xValues[0];
            var x1 = _xValues[_xValues.Length - 1];
            return FindIntersections(f, x0, x1);
        }

        /// <summary>
        /// Find locations where function y = f(x) intercepts at one or more X values
        /// </summary>
        /// <param name="f">Function that gives function values at given location</param>
        /// <param name="a">Lower limit of interval within which function shall be searched</param>
        /// <param name="b">Upper limit of interval within which function shall be searched</param>
        /// <returns>List of X values that solve the equation</returns>
        public double[] FindIntersections(Func<double, double> f, double a, double b)
        {
            if (a > b)
            {
                return FindIntersections(f, b, a);
            }
            // Fixed x tolerance for every intersection root.
            var eps = 1e-6;
            
            var roots = new List<double>();
            // The solver uses this object's bracket count; the constructor resets that count to
            // 10.
            var solver = new EquationSolver { NumberOfBracketingSteps = NumberOfRootBrackets };

            // For a single point this branch is never reached through the overload above; it is
            // used only when a and b are passed explicitly.
            if (_xValues.Length == 1)
            {
                var numberOfBrackets = NumberOfRootBrackets;
                var dx = (b - a) / numberOfBrackets;
                var fx0 = _yValues[0];
                for (var i = 0; i < numberOfBrackets; i++)
                {
                    var brax1 = a + i * dx;
                    var brax2 = a + (i + 1) * dx;
                    var d1 = fx0 - f(brax1);
                    var d2 = fx0 - f(brax2);
                    // A sign change of the difference means f crosses the constant value in this
                    // sub-interval.
                    if (Math.Sign(d1) != Math.Sign(d2))
                    {
                        // The derivative step is a tenth of the sub-interval; with [0, 1] and 10
                        // brackets that is 0.01.
                        var h = (brax2 - brax1) / 10;
                        double root;
                        if (solver.TryFindRoot(x => fx0 - f(x), ( brax1 + brax2 ) / 2,  brax1, brax2, h, eps, out root))
                        {
                            if (root >= a && root <= b)
                            {
                                roots.Add(root);
                            }
                        }
                    }
                }

                return roots.Distinct().ToArray();
            }

            for (var i = 0; i < _xValues.Length - 1; i++)
            {
                var leftX = _xValues[i];
                var rightX = _xValues[i + 1];
                // Data intervals wholly left of [a, b] are skipped, and the loop stops once an
                // interval starts beyond b.
                if (rightX < a)
                {
                    continue;
                }
                if (leftX > b)
                {
                    break;
                }
                // The difference is taken at the data points, which equal the interpolation there,
                // so no spline evaluation is needed.
                var d1 = _yValues[i] - f(leftX);
                var d2 = _yValues[i + 1] - f(rightX);
                if (Math.Sign(d1) != Math.Sign(d2))
                {
                    var h = (rightX - leftX) / 10;
                    double root;
                    if (solver.TryFindRoot(x => GetValueAt(x) - f(x), ( leftX + rightX ) / 2, leftX, rightX, h, eps, out root))
                    {
                        // Intervals that only partly overlap [a, b] can give roots outside it, so
                        // these are dropped.
                        if (root >= a && root <= b)
                        {
                            roots.Add(root);
                        }
                    }
                }
            }

            // Distinct removes roots found twice, for instance at a shared data point where the
            // difference is exactly zero.
            return roots.Distinct().ToArray();

        }

    }
}
