using System;

namespace Weldetec.Mathlib
{
    /// <summary>
    /// Spline interpolation of a function tabulated at points.
    /// May be either cubic or linear interpolation. Defaults to cubic interpolation.
    /// Arrays x and y are tabulations of a function y(x), with the x's in order. dy1
    /// and dyn are values of the first derivative of the interpolating function at
    /// the first and last points, respectively. dy1, dyn default to 1E30 indicating a
    /// natural spline.
    /// <para>
    /// In that case, the 2nd derivative is zero at the boundary, corresponding to a
    /// minimum curvature spline.
    /// </para>
    /// <para>Methods <c>Value</c>, <c>Dy</c> and <c>D2y</c> compute the interpolated function
    /// value and its first and second derivatives. Methods <c>Integrate</c> integrate the spline.
    /// </para>
    /// <para>
    /// Spline boasts more advanced constructors, see below.
    /// </para>
    /// </summary>
    /// <remarks>
    /// Derived from NUMERICAL RECIPES IN C: THE ART OF SCIENTIFIC COMPUTING
    ///
    /// - compare <see href="https://en.wikipedia.org/wiki/Spline_interpolation"> Wikipedia entry on spline interpolation</see>
    /// </remarks>
    public class Spline
    {
        /// <summary>
        /// _x and _y are held by reference, not copied, so a caller that edits the arrays after
        /// construction changes the spline; the cubic coefficients in _dy2 are not recomputed.
        /// </summary>
        double[] _x;       ///<summary> function argument </summary>
        double[] _y;       ///<summary> function value</summary>
        /// <summary>
        /// Values above 0.99e30 at the lower end, or 9.9e29 at the upper end, select a natural
        /// boundary with zero second derivative.
        /// </summary>
        double _dy1;       ///<summary> boundary values </summary>
        double _dyn;       ///<summary> boundary values</summary>
        int _n;            ///<summary> size of x and _y arrays </summary>

        ///<summary> second derivative of _y array. Will be computed
        /// in Spline from x, _y, _dy1, _dyn
        ///</summary>
        double[] _dy2;
        /// <summary>
        /// _u has _n - 1 elements and _dy2 has _n; the pool shares both among every spline built
        /// for the same key.
        /// </summary>
        double[] _u;       ///<summary>work array used in Spline construction</summary>

        // variables for search of interval in x that contains current
        // evaluation point
        int _klo;

        /// <summary>
        /// Defines a natural cubic, minimum curvature spline.
        /// </summary>
        /// <param name="x">Array of ordinates</param>
        /// <param name="y">Array of function values. Must be of the same length as x</param>
        public Spline(double[] x, double[] y) : this(x, y, 1.0E30, 1.0E30)
        {
            // Redundant with the chained constructor, which already selects cubic; kept so the
            // method is explicit.
            Method = InterpolationMethod.Cubic;
        }

        /// <summary>
        /// Defines a natural spline of the specified interpolation method
        /// </summary>
        /// <param name="x">Array of ordinates</param>
        /// <param name="y">Array of function values. Must be of the same length as x</param>
        /// <param name="interpolationOrder">Interpolation method</param>
        public Spline(double[] x, double[] y, InterpolationMethod interpolationOrder) : this(x, y, 1.0E30, 1.0E30)
        {
            // Chaining runs the cubic setup before this line, so a Linear spline still computes
            // _dy2 and _u, and Dy, D2y and Integrate then ignore them.
            Method = interpolationOrder;
        }

        /// <summary>
        /// Defines a cubic spline with specified boundary values. Boundary values
        /// above 9.9E29 give a natural spline at that boundary.
        /// </summary>
        /// <param name="x">Array of ordinates</param>
        /// <param name="y">Array of function values</param>
        /// <param name="dy1">Value of first derivative at leftmost boundary value</param>
        /// <param name="dyn">Value of first derivative at rightmost boundary value</param>
        public Spline(double[] x, double[] y, double dy1, double dyn) : this(x, y, dy1, dyn, InterpolationMethod.Cubic)
        {
        }

        /// <summary>
        /// _klo = 0 and _khi = 1 make the first interval the initial search guess; it is always
        /// valid because _n is at least 2.
        /// </summary>
        int _khi = 1;

        /// <summary>
        /// Validation runs before any array is stored, so a spline that fails to construct never
        /// holds partial state.
        /// </summary>
        internal Spline(double[] x, double[] y, double dy1, double dyn, InterpolationMethod order)
        {
            Method = order;

            // GetLength(0) throws on a null array before the length checks run.
            _n = x.GetLength(0);
            if (_n < 2)
            {
                throw new ArgumentException("Unable to create a spline unless the arrays contain two or more elements");
            }

            if (y.GetLength(0) != _n)
            {
                throw new ArgumentException("Inconsistent arrays given as arguments to Spline constuctor. Arrays were of different length");
            }

            _x = x;
            _y = y;
            _dy1 = dy1;
            _dyn = dyn;

            // Only cubic interpolation needs second derivatives; linear evaluation reads _y
            // directly.
            if (order == InterpolationMethod.Cubic)
            {
                _InitializeCubicSpline(x, y);
            }
        }

        ///<summary> Interpolation method (Cubic or Linear)</summary>
        public InterpolationMethod Method { get; internal set; }

        /// <summary>
        /// Copy constructor for Spline class
        /// </summary>
        /// <remarks>
        /// Shares the x, y, u and dy2 arrays of the source spline.
        /// </remarks>
        /// <param name="source">Source spline to copy</param>
        public Spline(Spline source) : this(source.x, source.y, source.u, source.dy2)
        {
            // The four-array constructor leaves Method at its default, so the source's method is
            // copied here.
            Method = source.Method;
        }
        //------------------------------------------------------------------------
        /// <summary> Define a spline without boundary values. Used internally to allow
        /// repeated use of the same spline object without the need to specify boundary values.
        /// The pool of spline objects supported by class SplinePool relies on this constructor.
        /// </summary>
        /// <param name="x">Array of ordinates</param>
        /// <param name="y">Array of function values</param>
        /// <param name="u">Array to hold array in process of construction</param>
        /// <param name="dy2">Array of second derivative of the splined values</param>
        /// <remarks>
        /// Only support for cubic spline generation.
        /// </remarks>
        internal Spline(double[] x, double[] y, double[] u, double[] dy2)
        {
            // Boundary slopes are not stored here; they matter only when _dy2 is computed, and
            // this constructor reuses a _dy2 that already exists.
            _n = x.GetLength(0);
            if (_n < 2)
            {
                throw new ArgumentException("Unable to create a spline unless the arrays contain two or more elements");
            }

            if (y.GetLength(0) != _n)
            {
                throw new ArgumentException("Inconsistent arrays given as arguments to Spline constuctor. Arrays were of different length");
            }

            _x = x;
            _y = y;
            // u and dy2 are taken as given and not checked for length or null; a null dy2 fails
            // only when a cubic evaluation reads it.
            _u = u;
            _dy2 = dy2;

        }
        //-----------------------------------
        /// <summary>
        /// Calculates the interpolated value at coordinate <paramref name="x"/> and updates
        /// properties <c>iLow</c> and <c>iHigh</c>
        /// </summary>
        /// <param name="x">Point at which to interpolate</param>
        /// <returns>The value of the interpolated function at <paramref name="x"/></returns>
        public double Value(double x)
        {
            // The interval search tries the last bracket, then the neighbours on each side, then a
            // full bisection; sequential evaluations along x usually hit one of the first three.
            int klo, khi, k;

            klo = _klo;
            khi = _khi;

            // if previous search guess was successful, use it
            if((_x[klo] <= x ) && ( _x[khi] > x))
            {
            }
            else if((klo-1 >= 0 ) && (_x[klo-1] <= x) && (_x[klo] > x))
            {
                // x lies one interval to the left of the cached one, so the bracket shifts down by
                // one.
                khi = klo;
                klo = klo-1;
            }
            else if((khi+1 < _n ) && (_x[khi] <= x) && (_x[khi+1] > x))
            {
                // x lies one interval to the right, so the bracket shifts up by one.
                klo = khi;
                khi = khi+1;
            }
            else
            {
                // if all's then fails - then do it the hard way
                klo = 0;
                // Bisection keeps _x[klo] <= x < _x[khi] for interior points; x outside the table
                // ends in the first or last interval and is extrapolated from that interval's
                // polynomial.
                khi = _n-1;
                while(khi-klo > 1)
                {
                    // Shifting right by one halves the sum; indices stay far below int.MaxValue,
                    // so the sum cannot overflow.
                    k = (khi+klo) >> 1;
                    if(_x[k] > x) khi = k;
                    else
                        klo = k;
                }
            }
            // klo and khi now bracket the input value of x

            double h,a,b;
            h = _x[khi]-_x[klo];
            // Equal neighbouring abscissae would divide by zero below; the search only ever
            // brackets adjacent entries, so this is how duplicates surface.
            if (h == 0.0) throw new ArgumentException("x array contains two identical values. Unable to interpolate");

            // b and a are the barycentric weights of the two ends and sum to 1; for x = 1.5 in [1,
            // 2], b = 0.5 and a = 0.5.
            b=(_x[khi]-x)/h;
            a=(x - _x[klo])/h;


            double y;

            // -- linear or cubic interpolation
            if (Method == InterpolationMethod.Linear)
            {
                y = _y[klo] + (x - _x[klo]) * (_y[khi]-_y[klo]) / h;
            }
            else
            {
                // Cubic spline formula: the linear term plus second-derivative corrections that
                // vanish at both knots, since b^3 - b = 0 when b is 0 or 1.
                y = b * _y[klo] + a * _y[khi] + ((Math.Pow(b,3)-b) * _dy2[klo] + (Math.Pow(a, 3)-a) * _dy2[khi]) * Math.Pow(h, 2) / 6.0;
            }

            // The bracket is cached for the next call and exposed through iLow and iHigh, which
            // Dy, D2y and Integrate rely on.
            _klo = klo;
            _khi = khi;
            return y;
        }

        //-----------------------------------------------------------------------
        /// <summary>
        /// Calculates the interpolated derivative at coordinate <paramref name="x"/>
        /// </summary>
        /// <param name="x">Point at which to interpolate</param>
        /// <returns>The value of the interpolated derivative at <paramref name="x"/></returns>
        public double Dy(double x)
        {
            // Called only to refresh _klo and _khi for x; its return value is not needed.
            Value(x);
            int klo, khi;
            klo = _klo;
            khi = _khi;

            double h = _x[khi] - _x[klo];
            if (h == 0.0) throw new ArgumentException("x array contains two identical values. Unable to interpolate");

            double d,c;
            c = (_x[khi] - x) / h;
            d = (x - _x[klo]) / h;

            double dy;
            if (Method == InterpolationMethod.Linear)
            {
                dy = (_y[khi] - _y[klo]) / h;
            }
            else
            {
                // Derivative of the cubic in Value; at a knot with c = 1 and d = 0 the correction
                // terms reduce to -h/3*dy2[klo] - h/6*dy2[khi].
                dy = (_y[khi] - _y[klo]) / h
                     - (3.0 * Math.Pow(c, 2) - 1.0) / 6.0 * h * _dy2[klo]
                     + (3.0 * Math.Pow(d, 2) - 1.0) / 6.0 * h * _dy2[khi];
            }

            return dy;
        }
        //-----------------------------------------------------------------------
        /// <summary>
        /// Calculates the interpolated second derivative at coordinate <paramref name="x"/>
        /// </summary>
        /// <param name="x">Point at which to interpolate</param>
        /// <returns>The value of the interpolated second derivative at <paramref name="x"/></returns>
        public double D2y(double x)
        {
            // Called only to update the bracket; the interpolated value is discarded.
            Value(x);
            int klo, khi;
            klo = _klo;
            khi = _khi;

            double h = _x[khi] - _x[klo];
            if (h == 0.0) throw new ArgumentException("x array contains two identical values. Unable to interpolate");

            double d, c;
            c = (_x[khi] - x) / h;
            d = (x - _x[klo]) / h;

            double d2y;
            if (Method == InterpolationMethod.Linear)
            {
                d2y = 0.0;
            }
            else
            {
                // The second derivative is linear within an interval, weighted by the same
                // barycentric factors used in Value.
                d2y = c * _dy2[klo] + d * _dy2[khi];
            }

            return d2y;
        }
        //-----------------------------------------------------------------------
        /// <summary>
        /// Integrates the spline between <paramref name="a"/> and <paramref name="b"/>
        /// </summary>
        /// <param name="a">start of integration range.</param>
        /// <param name="b">end of integration range.</param>
        /// <returns>
        /// The integral between a and b.
        /// </returns>
        public double Integrate(double a, double b)
        {
            double integral = 0.0;
            if (b > a)
            {
                int apos, bpos, khi_b, klo_b;
                // b is located first and its bracket saved, because locating a overwrites _klo and
                // _khi.
                double fb = Value(b);
                khi_b = _khi;
                klo_b = _klo;
                double fa = Value(a);
                apos = _klo;
                bpos = _khi;
                // Both ends fall in the same interval, so the integral needs a single trapezoid
                // with a curvature correction.
                if (apos == klo_b && bpos == khi_b)
                {
                    // calculate integral directly
                    double delta = b - a;
                    if (Method == InterpolationMethod.Linear)
                    {
                        integral = 0.5 * delta * (fa + fb);
                    }
                    else
                    {
                        // h here is not an interval width but a scaled sum of second derivatives
                        // used in the correction term.
                        double h = (_dy2[apos] + _dy2[bpos]) * delta / (_x[bpos] - _x[apos]);
                        // Trapezoid minus delta^3*(dy2 sum)/24 matches the exact integral of a
                        // cubic spline over a whole interval; for partial intervals it is an
                        // approximation.
                        integral = 0.5 * delta * (fa + fb - delta * delta * h / 12.0);
                    }
                }
                else
                {
                    // first, calculate contribution from apos index
                    double delta0 = _x[bpos] - a;
                    // The first partial piece runs from a to the right knot of a's interval,
                    // _x[bpos].
                    if (Method == InterpolationMethod.Linear)
                    {
                        integral = 0.5 * delta0 * (fa + _y[bpos]);
                        // then integrate between fully bracketing index bins
                        for (int i = bpos; i < klo_b; i++)
                        {
                            delta0 = _x[i + 1] - _x[i];
                            integral = integral + 0.5 * delta0 * (_y[i] + _y[i + 1]);
                        }
                        // and finally calculate contribution from bins containing b
                        delta0 = b - _x[klo_b];
                        integral = integral + 0.5 * delta0 * (_y[klo_b] + fb);
                    }
                    else
                    {
                        double h = (_dy2[apos] + _dy2[bpos]) * delta0 / (_x[bpos] - _x[apos]);
                        integral = 0.5 * delta0 * (fa + _y[bpos] - delta0 * delta0 * h / 12.0);
                        // then integrate between fully bracketing index bins
                        for (int i = bpos; i < klo_b; i++)
                        {
                            delta0 = _x[i + 1] - _x[i];
                            integral = integral + 0.5 * delta0 * (_y[i] + _y[i + 1]-delta0*delta0*(_dy2[i]+_dy2[i+1])/12.0);
                        }
                        // and finally calculate contribution from bins containing b
                        delta0 = b - _x[klo_b];
                        h = (_dy2[klo_b] + _dy2[khi_b]) * delta0/(_x[khi_b]-_x[klo_b]);
                        integral = integral + 0.5 * delta0 * (_y[klo_b] + fb - delta0 * delta0 * h / 12.0);
                    }

                }
            }
            else if (b < a)
            {
                // Reversed limits give the negated integral, so the result is signed.
                return -(Integrate(b, a));
            }
            else
            {
                // Reached only when a equals b, or when either bound is NaN; with NaN the
                // comparison fails and the method returns 0.
                if ((b - a).Equals(0.0))
                    return 0.0;
            }
            return integral;
        }
        //-----------------------------------------------------------------------
        /// <summary>
        /// Integrates the function f(x) * Spline area from <paramref name="a"/> to <paramref name="b"/>.
        /// </summary>
        /// <param name="f"> function to be multiplied by the spline function
        /// before integration
        /// </param>
        /// <param name="a">start of integration range.</param>
        /// <param name="b">end of integration range.</param>
        /// <returns>
        /// The integral between a and b
        /// </returns>
        public double Integrate(System.Func<double, double> f, double a, double b)
        {
            // f is sampled once, at the midpoint of each piece, and multiplies that piece's spline
            // integral, which is a midpoint-weight approximation rather than an exact product
            // integral.
            double integral = 0.0;
            if (b > a)
            {
                int apos, bpos, khi_b, klo_b;
                double fb = Value(b);
                khi_b = _khi;
                klo_b = _klo;
                double fa = Value(a);
                apos = _klo;
                bpos = _khi;
                if (apos == klo_b && bpos == khi_b)
                {
                    // calculate integral directly
                    double delta = b - a;
                    double xmid = 0.5 * (a + b);
                    // f is invoked once per piece, so the number of calls is the number of pieces
                    // touched plus one.
                    double fmid = f.Invoke(xmid);
                    if (Method == InterpolationMethod.Linear)
                    {
                        integral = 0.5 * delta * (fa + fb) * fmid;
                    }
                    else
                    {
                        double h = (_dy2[apos] + _dy2[bpos]) * delta / (_x[bpos] - _x[apos]);
                        integral = 0.5 * delta * (fa + fb - delta * delta * h / 12.0) * fmid;
                    }
                }
                else
                {
                    // first, calculate contribution from apos index
                    double delta0 = _x[bpos] - a;
                    double xmid = 0.5 * (a + _x[bpos]);
                    double fmid = f.Invoke(xmid);
                    if (Method == InterpolationMethod.Linear)
                    {
                        integral = 0.5 * delta0 * (fa + _y[bpos]) * fmid;
                        // then integrate between fully bracketing index bins
                        for (int i = bpos; i < klo_b; i++)
                        {
                            delta0 = _x[i + 1] - _x[i];
                            xmid = 0.5 * (_x[i] + _x[i + 1]);
                            fmid = f.Invoke(xmid);
                            integral = integral + 0.5 * delta0 * (_y[i] + _y[i + 1]) * fmid;
                        }
                        // and finally calculate contribution from bins containing b
                        delta0 = b - _x[klo_b];
                        xmid = 0.5 * (_x[klo_b] + b);
                        fmid = f.Invoke(xmid);
                        integral = integral + 0.5 * delta0 * (_y[klo_b] + fb) * fmid;
                    }
                    else
                    {
                        double h = (_dy2[apos] + _dy2[bpos]) * delta0 / (_x[bpos] - _x[apos]);
                        integral = 0.5 * delta0 * (fa + _y[bpos] - delta0 * delta0 * h / 12.0) * fmid;
                        // then integrate between fully bracketing index bins
                        for (int i = bpos; i < klo_b; i++)
                        {
                            delta0 = _x[i + 1] - _x[i];
                            xmid = 0.5 * (_x[i] + _x[i + 1]);
                            fmid = f.Invoke(xmid);
                            integral = integral + 0.5 * delta0 * (_y[i] + _y[i + 1] - delta0 * delta0 * (_dy2[i] + _dy2[i + 1]) / 12.0) * fmid;
                        }
                        // and finally calculate contribution from bins containing b
                        delta0 = b - _x[klo_b];
                        xmid = 0.5 * (_x[klo_b] + b);
                        fmid = f.Invoke(xmid);
                        h = (_dy2[klo_b] + _dy2[khi_b]) * delta0 / (_x[khi_b] - _x[klo_b]);
                        integral = integral + 0.5 * delta0 * (_y[klo_b] + fb - delta0 * delta0 * h / 12.0) * fmid;
                    }

                }
            }
            else if (b < a)
            {
                // Sign reversal for swapped limits, as in the spline-only overload.
                return -Integrate(f, b, a);
            }
            else
            {
                if ((b - a).Equals(0.0)) return 0.0;
            }
            return integral;

        }
        //-----------------------------------------------------------------------
        /// <summary> Type-safe access to points in x array (i.e. arguments) </summary>
        public double[] x { get { return _x; } }

        //-----------------------------------------------------------------------
        /// <summary> Type-safe access to points in y array (i.e. function values) </summary>
        public double[] y { get { return _y; } }

        //-----------------------------------------------------------------------
        /// <summary> Type-safe access to points in u array (work array) </summary>
        public double[] u { get { return _u; } }

        //-----------------------------------------------------------------------
        /// <summary> Type-safe access to points in dy2 array (second derivative) </summary>
        public double[] dy2 { get { return _dy2; } }

        //-----------------------------------------------------------------------
        /// <summary>
        /// Access to index bin containing lower argument of current interpolation
        /// point  <c>x</c> (updated by call of <c>Value</c>)
        /// <para>
        /// This is the interpolation bin bounded by points with indices <c>iLow</c>
        /// and <c>iHigh = iLow + 1</c>
        /// </para>
        /// </summary>
        public int iLow { get { return _klo; } }

        //-----------------------------------------------------------------------
        /// <summary>
        /// Access to index bin containing higher argument of current interpolation
        /// point  <c>x</c> (updated by call of <c>Value</c>)
        /// <para>
        /// This is the interpolation bin bounded by points with indices <c>iLow</c> and
        /// <c>iHigh = iLow + 1</c>
        /// </para>
        /// </summary>
        public int iHigh { get { return _khi; } }

        //-----------------------------------------------------------------------

        void _Locate(double x, out int klo, out int khi)
        {
            // Same bisection as the fallback in Value, without its cache.
            klo = 0;
            khi = _n - 1;
            while (khi - klo > 1)
            {
                int k = (khi + klo) >> 1;
                if (_x[k] > x) khi = k;
                else
                    klo = k;
            }
        }

        void _InitializeCubicSpline(double[] x, double[] y)
        {
            int i, k;
            double p, qn, sig, un;


            // Allocation replaces any arrays this instance held before, so shared pool arrays are
            // not overwritten.
            _u = new double[_n - 1];
            _dy2 = new double[_n];

            // lower boundary condition
            if (_dy1 > 0.99e30)
            {
                _dy2[0] = _u[0] = 0.0;
            }
            else
            {
                _dy2[0] = -0.5;
                // Clamped start: the first row of the tridiagonal system enforces slope _dy1 at
                // x[0].
                _u[0] = (3.0 / (x[1] - x[0])) * ((y[1] - y[0]) / (x[1] - x[0]) - _dy1);
            }

            // Forward sweep of the tridiagonal decomposition; _dy2 temporarily holds the
            // elimination factors and _u the modified right-hand side.
            for (i = 1; i < _n - 1; i++)
            {
                // sig is the relative position of x[i] between its neighbours; for equal spacing
                // it is 0.5.
                sig = (x[i] - x[i - 1]) / (x[i + 1] - x[i - 1]);
                p = sig * _dy2[i - 1] + 2.0;
                _dy2[i] = (sig - 1.0) / p;
                _u[i] = (y[i + 1] - y[i]) / (x[i + 1] - x[i]) - (y[i] - y[i - 1]) / (x[i] - x[i - 1]);
                // Right-hand side 6*(second divided difference), eliminated against the previous
                // row.
                _u[i] = (6.0 * _u[i] / (x[i + 1] - x[i - 1]) - sig * _u[i - 1]) / p;
            }

            // upper boundary condition
            if (_dyn > 9.9e29)
            {
                qn = un = 0.0;
            }
            else
            {
                qn = 0.5;
                // Clamped end with slope _dyn; it mirrors the lower condition with the sign
                // reversed.
                un = (3.0 / (x[_n - 1] - x[_n - 2])) * (_dyn - (y[_n - 1] - y[_n - 2]) / (x[_n - 1] - x[_n - 2]));
            }
            // Solves the last row directly; natural ends give qn = un = 0, so _dy2[n-1] = 0.
            _dy2[_n - 1] = (un - qn * _u[_n - 2]) / (qn * _dy2[_n - 2] + 1.0);

            // propagate upper boundary condition backwards through array
            for (k = _n - 2; k >= 0; k--)
            {
                // Back substitution turns the stored factors into the actual second derivatives,
                // last index to first.
                _dy2[k] = _dy2[k] * _dy2[k + 1] + _u[k];
            }
        }

    }
}
