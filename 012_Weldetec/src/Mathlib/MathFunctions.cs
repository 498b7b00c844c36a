using System;
using System.Collections.Generic;
using System.Threading;
using Weldetec.Mathlib.Functions;

namespace Weldetec.Mathlib
{
    /// <summary>
    /// Hands work to one thread-pool job and back; Wait blocks until that job calls Complete.
    /// </summary>
    public class BesselFunctionLibraryContext
    {
        private ManualResetEvent _completionEvent;

        public string BesselFileLocation;
        public Bessel BesselFunction;
        public int l;
        public int lMax;
        public double xMax;
        public int nPeriodSamples;
        public Exception Error;
        public Spline BesselSpline;              

        public BesselFunctionLibraryContext()
        {
            _completionEvent = new ManualResetEvent(false);            
        }

        public void Complete()
        {
            _completionEvent.Set();
        }

        public void Wait()
        {
            _completionEvent.WaitOne();
        }
    }

    /// <summary>
    /// Facilitates reading and writing function 'library' files. A library file is a file that contains
    /// data related to static functions whose evaluation is considerably expensive. For example, spherical
    /// Bessel functions are expensive to evaluate (spend much time calculating them in Mathematica, etc) yet 
    /// since they are used in many of the CMB and LSS calculations they pay back to spend the initial time
    /// calculating large chunk of library data and save them to disk. This way every time the software uses it,
    /// the functions are available in a lieu of evaluating them over and over (mindless works should, of course, 
    /// always be mechanized). Like many other useful facilities in Weldetec, this class is not designed well for 
    /// optimization for time and memory consumption, as well as a general used, but is meant to be helpful for now 
    /// while more efficient methods are not developed. On the other hand, this facility makes it easy to read and 
    /// write many comonly used functions from/to disk and access the through a manageable protocol.
    /// </summary>
    public class FunctionLibrary
    {
        /// <summary>
        /// The single shared instance; the constructor is private.
        /// </summary>
        private static FunctionLibrary _instance = new FunctionLibrary();
        private ManualResetEvent _libraryLock;
        private SplinePool _besselLibrary;
        private string _functionLibraryLocation;

        public const string SphericalBesselFileLocation = "SphericalBesselFunctions";
        
        private FunctionLibrary()
        {
            _libraryLock = new ManualResetEvent(false);
            // Splines are kept in a pool keyed by the order l written as text.
            _besselLibrary = new SplinePool(SphericalBesselFileLocation);
            _libraryLock.Set();
        }

        /// <summary>
        /// An instance of this class
        /// </summary>
        public static FunctionLibrary Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// A reference to an interface of type IFileStreamProvider that will give access
        /// to desired files, whether in a test environment or the application level.
        /// </summary>
        public IFileStreamProvider FileStreamProvider { get; set; }

        //===============================DISK AND PERSISTANCE================================

        /// <summary>
        /// Specifies where the files are located from the root that the code is executed.
        /// This path can be absolute or relative with respect to the current directory.
        /// </summary>
        /// <param name="functionLibraryLocation">The directory of the function library.</param>
        public void RegisterFunctionLibraryLocation(string functionLibraryLocation)
        {
            _functionLibraryLocation = functionLibraryLocation;
        }

        /// <summary>
        /// Returns function library location that has been previously specified through
        /// RegisterFunctionLibraryLocation method.
        /// </summary>
        public string FunctionLibraryLocation
        {
            get { return _functionLibraryLocation; }
        }

        /// <summary>
        /// As the name says, this method returns a spherical Bessel function of order 'l',
        /// evaluated for all x's from 0 to xMax at an increment dx.
        /// </summary>
        /// <param name="l">The order of the spherical Bessel function.</param>
        /// <returns>A spherical Bessel function as function of x.</returns>
        public Spline CheckoutSphericalBesselFunction(int l)
        {
            // A spline not yet in the pool is read from disk on first request and added, so later
            // checkouts skip the file.
            string name = l.ToString();
            if (!_besselLibrary.HasSpline(name))
            {
                // Paths are joined with backslashes.
                string fname = string.Format("{0}\\{1}\\{2}.bdat", _functionLibraryLocation, SphericalBesselFileLocation, l);
                if (FileStreamProvider == null)
                    throw new InvalidOperationException(string.Format("Unable to access file {0} because no file provider is given", fname));

                var reader = FileStreamProvider.OpenReadableFile(fname);
                var spline = FunctionSerializer.Deserialize(reader, true);
                if (spline != null)
                {
                    _besselLibrary.AddSplineData(name, spline);
                }
                else
                {
                    throw new ArgumentException(string.Format("The function library contains no entry for Bessel function with l={0}", l));
                }                
            }
            // The spline taken out should be passed back with CheckinSphericalBesselFunction so
            // other threads can use it.
            return _besselLibrary.Checkout(name);
        }

        /// <summary>
        /// Returns functions to the library so that they may be available to other threads
        /// </summary>
        public void CheckinSphericalBesselFunction(int l, Spline besselFn)
        {
            _besselLibrary.Checkin(l.ToString(), besselFn);
        }

        /// <summary>
        /// Loads spherical bessel functions as a set on a multiple thread.
        /// </summary>
        public void LoadSphericalBesselFunctions(int[] lValues)
        {
            if (string.IsNullOrEmpty(_functionLibraryLocation))
            {
                throw new Framework.WeldetecException("FunctionLibrary not initialized: Location of the function library not set");
            }
            // Each job adds its own \\l.bdat to this directory.
            string functionLibraryRoot = string.Format("{0}\\{1}", _functionLibraryLocation, SphericalBesselFileLocation);            
            var loadInfo = new List<BesselFunctionLibraryContext>();
            foreach (var l in lValues)
            {
                BesselFunctionLibraryContext loadContext = new BesselFunctionLibraryContext();
                loadInfo.Add(loadContext);
                loadContext.BesselFileLocation = functionLibraryRoot;
                loadContext.l = l;
                // One pool job per order; the jobs only read files, and all pool updates happen
                // below on the calling thread.
                ThreadPool.QueueUserWorkItem(_LoadSphericalBessel, loadContext);
            }
            foreach (var lContext in loadInfo)
            {
                // Waiting in list order means each spline is added only after its own file has
                // been read.
                lContext.Wait();
                // A job that throws still calls Complete; its exception is rethrown here.
                if (lContext.Error != null)
                    throw lContext.Error;
                _besselLibrary.AddSplineData(lContext.l.ToString(), lContext.BesselSpline);
            }
        }
        /// <summary>
        /// Generates the spherical Bessel function files for all orders from 0 to lMax on multiple threads.
        /// </summary>
        /// <param name="functionLibraryDirectory">The directory of the function library.</param>
        /// <param name="lMax">The highest order of the spherical Bessel functions.</param>
        /// <param name="xMax">The upper limit of x.</param>
        /// <param name="nPeriodSamples">The number of samples per period 2*pi.</param>
        public static void GenerateSphericalBesselFiles(string functionLibraryDirectory, int lMax, double xMax, int nPeriodSamples)
        {
            // Writes one file per order 0..lMax, e.g. lMax = 2 gives 0.bdat, 1.bdat and 2.bdat.
            string besselFileLocation = string.Format("{0}\\{1}", functionLibraryDirectory, SphericalBesselFileLocation);
            string outfileNameFormat = "{0}\\{1}.bdat";
            var fileList = new List<BesselFunctionLibraryContext>();
            for (int iL = 0; iL <= lMax; iL++)
            {
                BesselFunctionLibraryContext generateInfo = new BesselFunctionLibraryContext();
                fileList.Add(generateInfo);
                generateInfo.BesselFileLocation = besselFileLocation;
                generateInfo.nPeriodSamples = nPeriodSamples;
                generateInfo.lMax = lMax;
                generateInfo.xMax = xMax;
                generateInfo.BesselFunction = new Bessel();
                generateInfo.l = iL;
                string fname = string.Format(outfileNameFormat, besselFileLocation, iL);
                // Overwrites the directory with the full file name, which _GenerateSphericalBessel
                // uses as its output path.
                generateInfo.BesselFileLocation = fname;

                ThreadPool.QueueUserWorkItem(_GenerateSphericalBessel, generateInfo);
            }

            foreach (var lContext in fileList)
            {
                // Returns only after every file has been written.
                lContext.Wait();                
                if (lContext.Error != null)
                    throw lContext.Error;
            }
        }

        /// <summary>
        /// Thread method for loading spherical Bessel functions
        /// </summary>
        /// <param name="context">A BesselFunctionLibraryContext describing the function to load.</param>
        private static void _LoadSphericalBessel(object context)
        {
            BesselFunctionLibraryContext loadContext = context as BesselFunctionLibraryContext;                        
            // BesselFileLocation here is the directory; the file name is added from l.
            string fname = string.Format("{0}\\{1}.bdat", loadContext.BesselFileLocation, loadContext.l);
            try
            {
                if (Instance.FileStreamProvider == null)
                    throw new InvalidOperationException(string.Format("Unable to access file {0} because no file provider is given", fname));
                // Here we may not just open the file. Another process may be writing to it while reading.
                var fileStream = Instance.FileStreamProvider.OpenReadableFile(fname);
                loadContext.BesselSpline = FunctionSerializer.Deserialize(fileStream, true);
            }
            catch (Exception ex)
            {
                loadContext.Error = ex;
            }
            loadContext.Complete();            
        }

        private static void _GenerateSphericalBessel(object context)
        {
            BesselFunctionLibraryContext genContext = context as BesselFunctionLibraryContext;
            string root = genContext.BesselFileLocation;
            double x0 = 0;                        
            double xm = genContext.xMax;
            double npr = genContext.nPeriodSamples;
            // Samples per period 2π set the step, e.g. nPeriodSamples = 100 gives dx ≈ 0.0628.
            double dx = 2 * Math.PI/ npr;
            int l = genContext.l;
            Func<double, double> f =
                    x => {
                        return genContext.BesselFunction.jl(l, x);
                    };
            try
            {
                if (Instance.FileStreamProvider == null)
                    throw new InvalidOperationException(string.Format("Unable to access file {0} because no file provider is given", root));

                // Serialize disposes its writer, which closes this stream when writing ends.
                var fileStream = Instance.FileStreamProvider.OpenWritableFile(root, true);
                // Sampling starts at x = 0, so jl must handle zero.
                FunctionSerializer.Serialize(f, fileStream, x0, xm, dx, true);
            }
            catch (Exception ex)
            {
                genContext.Error = ex;
            }
            genContext.Complete();           
        }

        /// <summary>
        /// Generates Bessel function of order 'l' as a spline
        /// and saves it to the library location specified in functionLibraryDirectory. 
        /// The file name depends on the directory name, the standard name of the Bessel files and 'l'.
        /// </summary>
        /// <param name="functionLibraryDirectory">
        /// The directory name starting from the application root (or, more accurately, 
        /// the current directory when the code was executed). This can be relative (\FunctionLibrary, for example)
        /// or absolute (C:\Program Files\FunctionLibrary for example).
        /// </param>
        /// <param name="l">The order of the spherical Bessel function.</param>
        public static void GenerateSphericalBessel(string functionLibraryDirectory, int l, double x0, double xMax, double dx, bool binary)
        {
            string fname = string.Format("{0}\\{1}\\{2}.bdat", functionLibraryDirectory, SphericalBesselFileLocation, l);
            Bessel bessel = new Bessel();
            Func<double, double> f =
                    x => {
                        return bessel.jl(l, x);
                    };

            if (Instance.FileStreamProvider == null)
                throw new InvalidOperationException(string.Format("Unable to access file {0} because no file provider is given", fname));
            var fileStream = Instance.FileStreamProvider.OpenWritableFile(fname, true);
            FunctionSerializer.Serialize(f, fileStream, x0, xMax, dx, true);
        }
    }
}
