using System;
using Weldetec.Mathlib;
using Weldetec.Framework;

namespace Weldetec.Mathlib
{
    /// <summary>
    /// Latin Hypercube Sampling.
    /// </summary>
    /// <remarks>
    /// Latin hypercube sampling builds a sample of size n for k parameters from
    /// a density function such that each parameter is represented in one of n
    /// equally spaced intervals over the interval of its distribution. In
    /// addition, latin hypercube sampling distributes the parameter selections
    /// in a nearly random way among the intervals. For instance, if k = 2,
    /// and n = 4, then a possible combination of parameters might be:
    /// (X1,Y2),(X2,Y3),(X3,Y1),(X4,Y4)
    /// </remarks>
    /// <example>
    /// The following code generates a sample of 1000 parameters for
    /// 2 density functions:
    /// <code>
    /// UniformDistribution ud;
    /// ud = new UniformDistribution(0.0,5.0);
    /// NormalDistribution nd ;
    /// nd = new NormalDistribution(4.0,0.5);
    /// 
    /// LatinHypercubeSampler lhss;
    /// lhss = new LatinHypercubeSampler(2,1000,new IProbabilityDistribution[]{ud,nd});
    /// double[][] sample = lhss.NextSamples(1000);
    /// </code>
    /// </example>
    public class LatinHypercubeSampler : ISampler<double[]>
    {
        private Random _random;
        /// <summary>
        /// Number of parameters.
        /// </summary>
        private int _nParams;
        /// <summary>
        /// Number of samples desired.
        /// </summary>
        private int _nSamples;
        /// <summary>
        /// Probability distributions for each parameter.
        /// </summary>
        private IProbabilityDistribution[] _distributions;
        /// <summary>
        /// Parameters for deterministic sampling
        /// </summary>
        private double[][] _parameterSamples;

        /// <summary>
        /// Bool matrix of parameters selected from dimension intervals.
        /// </summary>
        private bool[,] _selections;
        /// <summary>
        /// tally of parameters selected so far.
        /// </summary>
        private int _nSelections;
        /// <summary>
        /// for use in replicating sample.
        /// </summary>
        private int[] _currentSelection;
        /// <summary>
        /// Constructs sampler for n parameters and N samples.
        /// </summary>
        /// <param name="nParameters">Number of parameters</param>
        /// <param name="nSamples">Number of samples</param>
        /// <param name="distributions">Probability distribution function for each</param>
        public LatinHypercubeSampler(int nParameters, int nSamples, IProbabilityDistribution[] distributions)
        {
            // Throws if distributions is null. Each parameter needs exactly one distribution.
            if (distributions.Length != nParameters)
            {
                Weldetec.TaskExecution.Log.Error("Dimension of distribution array different from number of parameters given", null, Weldetec.TaskExecution.LogEventTypes.OtherEvent);
                throw new System.ArgumentException("Dimension of distribution array different from number of parameters given");
            }
            _Init(nParameters, nSamples);
            _distributions = distributions;
        }

        /// <summary>
        /// Constructs sampler for n parameters and N samples.
        /// </summary>
        /// <param name="nParameters">Number of parameters</param>
        /// <param name="nSamples">Number of samples</param>
        /// <param name="samples"></param>
        public LatinHypercubeSampler(int nParameters, int nSamples, double[][] samples)
        {
            // Throws if samples is null. Each parameter needs exactly one row of values.
            if (samples.Length != nParameters)
            {
                Weldetec.TaskExecution.Log.Error("Dimension of samples array different from number of parameters given", null, Weldetec.TaskExecution.LogEventTypes.OtherEvent);
                throw new System.ArgumentException("Dimension of samples array different from number of parameters given");
            }

            _Init(nParameters, nSamples);

            _parameterSamples = samples;
        }

        /// <summary>
        /// Common init for both constructors
        /// </summary>
        /// <param name="nParameters"></param>
        /// <param name="nSamples"></param>
        private void _Init(int nParameters, int nSamples)
        {
            // The System.Random here is clock-seeded, so sampler output cannot be reproduced; the
            // UniformRandom2 seed is not used.
            _random = new Random();

            _nParams = nParameters;
            _nSamples = nSamples;

            // Row p, column i is true once interval i of parameter p has been used in the current
            // pass of _nSamples draws.
            _selections = new bool[_nParams, _nSamples];
            _currentSelection = new int[_nParams];

            _Reinit();
        }

        /// <summary>
        /// The final sample matrix
        /// </summary>
        public bool[,] HypercubeSelections
        {
            // Returns the live matrix, not a copy; it changes on every NextSample call.
            get
            {
                return _selections;
            }
        }

        /// <summary>
        /// For replicating samples
        /// </summary>
        public int[] CurrentSelection
        {
            // Returns the live array; the values are overwritten by the next NextSample call.
            get
            {
                return _currentSelection;
            }
        }

        private void _Reinit()
        {
            // Starts a new pass. Every interval of every parameter becomes available again.
            _nSelections = 0;

            for (int i = 0; i < _nParams; i++)
            {
                for (int j = 0; j < _nSamples; j++)
                {
                    _selections[i, j] = false;
                }
            }
        }

        /// <summary>
        /// Restart sampling
        /// </summary>
        public void BeginSampling()
        {
            _Reinit();
        }

        /// <summary>
        /// Produces next parameter vector of sample.
        /// </summary>
        /// <returns>next parameter vector</returns>
        public double[] NextSample()
        {
            // remaining unselected intervals
            int remainingIntervals = _nSamples - _nSelections;

            // if all parameters have been selected, we can generate additional
            // parameters by reinitializing the interval selection matrix.
            if (remainingIntervals <= 0)
            {
                _Reinit();
                remainingIntervals = _nSamples - _nSelections;
            }

            // With one interval left, the scan below takes it directly and does not draw a random
            // number.
            if (remainingIntervals > 1)
            {
                // select any unselected intervals for each parameter
                for (int p = 0; p < _nParams; p++)
                {
                    int index;
                    int sel = 0;

                    // choose an interval
                    index = _random.Next(remainingIntervals);
                    for (int i = 0; i < _nSamples; i++)
                    {
                        if (sel == index && !_selections[p, i])
                        {
                            _currentSelection[p] = i;
                            _selections[p, i] = true;
                            break;
                        }
                        // skip selected intervals
                        if (!_selections[p, i])
                            sel++;
                    }
                }
            }
            else
            {
                for (int p = 0; p < _nParams; p++)
                {
                    for (int i = 0; i < _nSamples; i++)
                    {
                        if (!_selections[p, i])
                        {
                            _currentSelection[p] = i;
                            _selections[p, i] = true;
                            break;
                        }
                    }
                }
            }

            // After _nSamples calls every column of every row is true, so each parameter has used
            // each interval exactly once.
            _nSelections++;

            double[] parameter = new double[_nParams];

            // the interval size for each dimension of the
            // latin hypercube
            double intervalSize = 1.0 / (double)_nSamples;

            for (int p = 0; p < _nParams; p++)
            {
                int interval = _currentSelection[p];

                // A distribution takes precedence if both are set, but each constructor sets only
                // one of them.
                if (_distributions != null)
                {
                    // compute interval boundaries for parameter
                    double intervalLowerBound = intervalSize * (double)interval;
                    double intervalUpperBound = intervalSize * ((double)interval + 1);

                    // compute some value between boundaries
                    double ratio = _random.NextDouble();
                    // A uniform point within the chosen probability stratum, mapped through the
                    // inverse CDF.
                    double product = intervalLowerBound + ratio * (intervalUpperBound - intervalLowerBound);

                    parameter[p] = _distributions[p].Inverse(product);
                }
                else if (_parameterSamples != null)
                {
                    // Deterministic mode returns the stored value, so _parameterSamples[p] needs
                    // at least _nSamples entries.
                    parameter[p] = _parameterSamples[p][interval];
                }
                else
                {
                    throw new Weldetec.Framework.WeldetecException(
                        "LatinHypercubeSampler not properly initialized. No data or distribution to sample from");
                }
            }

            return parameter;
        }

        /// <summary>
        /// Produces sample of n parameter vectors.
        /// </summary>
        /// <param name="n">sample size</param>
        /// <returns>n parameter vectors</returns>
        public double[][] NextSamples(int n)
        {
            double[][] result = new double[n][];
            for (int i = 0; i < n; i++)
            {
                result[i] = NextSample();
            }
            return result;
        }

        /// <summary>
        /// Always true: once a pass is exhausted, NextSample starts a new one.
        /// </summary>
        public bool More
        {
            get
            {
                return true;
            }
        }
    }
}
