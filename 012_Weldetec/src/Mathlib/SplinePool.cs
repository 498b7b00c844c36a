using System;
using System.Collections.Generic;
using System.Threading;
using Weldetec.Framework;

namespace Weldetec.Mathlib
{

    /// <summary>
    /// Implements a pool manager for <see cref="Spline"/> objects and their data.
    /// This allows client code to set up splines, which can be very resource consuming,
    /// just once, after which such a spline can be retrieved via an associated key.
    /// </summary>
    /// <remarks>
    /// <para>
    /// SplinePool sets up a <see cref="Dictionary{Key,Value}"/> for each of the four data arrays needed for a Spline. These are the
    /// cubic spline arrays x, y, u, and dy2. So, any spline can be associated with any key, without
    /// any regard to the uniqueness of the spline arrays.
    /// </para>
    /// <para>
    /// Clients use the methods <c>AddSplineData</c> and <c>Checkin</c> to add splines, and
    /// <c>Checkout</c> to retrieve splines. The method <c>Checkout</c> reuses splines that have
    /// been checked in, and only creates a new spline when none is available.
    /// </para>
    /// </remarks>
    public class SplinePool
    {
        /// <summary>
        /// All six dictionaries share keys; _xDataDictionary is the registry of which keys exist,
        /// and its lock guards additions.
        /// </summary>
        private string _poolName;
        /// <summary>
        /// Each x array also serves as the per-key lock object for that key's stack.
        /// </summary>
        private Dictionary<string, double[]> _xDataDictionary;
        private Dictionary<string, double[]> _yDataDictionary;
        private Dictionary<string, double[]> _uDataDictionary;
        private Dictionary<string, double[]> _dy2DataDictionary;
        private Dictionary<string, Stack<Spline>> _splinePools;
        private Dictionary<string, InterpolationMethod> _methodDictionary;

        /// <summary>
        /// Creates a pool manager for splines
        /// </summary>
        /// <param name="poolName">Name of pool. Useful for debugging and performance profiling</param>
        public SplinePool(string poolName)
        {
            _poolName = poolName;
            _xDataDictionary = new Dictionary<string, double[]>();
            _yDataDictionary = new Dictionary<string, double[]>();
            _uDataDictionary = new Dictionary<string, double[]>();
            _dy2DataDictionary = new Dictionary<string, double[]>();
            _splinePools = new Dictionary<string, Stack<Spline>>();
            _methodDictionary = new Dictionary<string, InterpolationMethod>();
        }

        /// <summary> Name of object</summary>
        public string Name { get { return _poolName; } }

        /// <summary>
        /// Overload to add X,Y data straight as arrays rather than instantiating
        /// full fledged spline objects. The object itself can then be created
        /// upon first Checkout.
        /// </summary>
        /// <param name="key">Key to be used for this spline</param>
        /// <param name="xvalues">Array of ordinates to be used in the splining. Must correspond to the SPLINE yvalues array.</param>
        /// <param name="yvalues">Array of function values to be used in the splining.</param>
        public void AddSplineData(string key, double[] xvalues, double[] yvalues)
        {
            // Monitor.Enter without try/finally leaves the lock held if Add throws.
            Monitor.Enter(_xDataDictionary);

            // data for an existing key is left in place
            if (!_xDataDictionary.ContainsKey(key))
            {
                _xDataDictionary.Add(key, xvalues);
                // The per-key lock is taken while the pool lock is still held, so no checkout can
                // see a key with an x entry but no stack.
                Monitor.Enter(_xDataDictionary[key]);
                _yDataDictionary.Add(key, yvalues);
                // No u or dy2 is stored here; the first Checkout computes them and records them
                // for later use.
                _splinePools.Add(key,new Stack<Spline>());
                Monitor.Exit(_xDataDictionary[key]);
            }
            Monitor.Exit(_xDataDictionary);
        }
        //-----------------------------------------------------
        /// <summary>
        /// Overload to allow storing a spline object, syphoning off and storing its data arrays
        /// for future use. Adds the spline object.
        /// </summary>
        /// <param name="key">Key to be used for this spline</param>
        /// <param name="spline">Spline to checkin as associated with the string key.</param>
        public void AddSplineData(string key, Spline spline)
        {
            double[] xvalues = spline.x;
            double[] yvalues = spline.y;
            double[] uvalues = spline.u;
            double[] dy2values = spline.dy2;
            // The given spline becomes the first instance available for checkout under this key.
            Stack<Spline> splines = new Stack<Spline>(); splines.Push(spline);

            Monitor.Enter(_xDataDictionary);

            // data for an existing key is left in place
            if (!_xDataDictionary.ContainsKey(key))
            {
                _xDataDictionary.Add(key, xvalues);
                Monitor.Enter(_xDataDictionary[key]);
                _yDataDictionary.Add(key, yvalues);
                // The spline's arrays are stored as they are; a linear spline may have u and dy2
                // that never match its own method.
                _uDataDictionary.Add(key, uvalues);
                _dy2DataDictionary.Add(key, dy2values);
                _splinePools.Add(key, splines);
                _methodDictionary.Add(key, spline.Method);
                Monitor.Exit(_xDataDictionary[key]);
            }
            Monitor.Exit(_xDataDictionary);
        }
        //-----------------------------------------------------
        /// <summary>
        /// Overload for Checkout that constructs and premptively fills the spline object
        /// with the point coordinates corresponding to given key.
        /// </summary>
        /// <param name="key">Key with which spline to be considered for retrieval is associated.</param>
        /// <returns>Spline associated with the key given</returns>
        public Spline Checkout(string key)
        {
            // The existence test and the reads below run under the pool lock.
            lock (_xDataDictionary)
            if (_xDataDictionary.ContainsKey(key))
            {
                Spline spline = null;

                Monitor.Enter(_xDataDictionary[key]);
                // A checked-in instance is reused first; it still carries the bracket cache from
                // its last use.
                if (_splinePools[key].Count > 0)
                {
                    spline = _splinePools[key].Pop();
                }
                Monitor.Exit(_xDataDictionary[key]);
                if (spline == null)
                {
                    double[] u  = _uDataDictionary.ContainsKey(key) ? _uDataDictionary[key] : null;
                    double[] dy2 = _dy2DataDictionary.ContainsKey(key) ? _dy2DataDictionary[key] : null;
                    // With stored coefficients, a new instance shares them and skips the cubic
                    // setup.
                    if (u != null && dy2 != null)
                    {
                        // The four-array constructor never sets Method, so the stored spline's
                        // method is set here.
                        spline = new Spline(_xDataDictionary[key],_yDataDictionary[key],_uDataDictionary[key],_dy2DataDictionary[key]);
                        if (_methodDictionary.ContainsKey(key)) spline.Method = _methodDictionary[key];
                    }
                    else
                    {
                        // The first build of a key's spline runs the natural cubic setup and
                        // records its arrays for later builds.
                        spline = new Spline(_xDataDictionary[key], _yDataDictionary[key]);
                        // These Adds run under the pool lock, so only one first checkout of a key
                        // reaches this point.
                        _uDataDictionary.Add(key,spline.u);
                        _dy2DataDictionary.Add(key,spline.dy2);
                    }
                }
                return spline;
            }
            // Unknown keys raise an error instead of returning null.
            throw new ArgumentException(string.Format("SplinePool contains no entry with key {0}", key));
        }

        //-----------------------------------------------------
        /// <summary> Puts a spline object into the pool of available splines </summary>
        public void Checkin(string key, Spline spline)
        {
            // A null spline is silently ignored.
            lock (_xDataDictionary)
            if (_xDataDictionary.ContainsKey(key) && spline != null)
            {
                Monitor.Enter(_xDataDictionary[key]);
                // The pool does not check that the spline came from this key.
                _splinePools[key].Push(spline);
                Monitor.Exit(_xDataDictionary[key]);
            }
            else if(spline != null)
            {
                // Only a spline can create a dictionary entry, so pre-exising is moot
                AddSplineData(key, spline);
            }
        }
        //-----------------------------------------------------
        /// <summary> Inquiry for existence of spline associated with given key</summary>
        public bool HasSpline(string key)
        {
            // A key counts as present once it has x data, even before any spline exists for it.
            lock (_xDataDictionary)
            return _xDataDictionary.ContainsKey(key);
        }
    }
}
