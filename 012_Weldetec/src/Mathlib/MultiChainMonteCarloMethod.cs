using System;
using System.Collections.Generic;
using Weldetec.MathInterface;
using Weldetec.Framework;
using System.Threading.Tasks;

namespace Weldetec.Mathlib
{
    /// <summary>
    /// Runs several MCMC chains in parallel, stops them all once their minima agree, then polishes
    /// the best one with conjugate gradients.
    /// </summary>
    public class MultiChainMonteCarloMethod
    {
        List<MarkovChainMonteCarloMethod> _chains;
        double[] _minPos;
        double[][] _chainMinima;

        /// <summary>
        /// The chain Tag is its index, so ChainMinimumChanged can find its slot in _chainMinima.
        /// </summary>
        public MultiChainMonteCarloMethod(int nMaxIterations, int dimension, VectorFunction function,
            double[] propsalSigma, int burninDuration, int nChains)
        {
            Function = function;
            Dimension = dimension;
            _chainMinima = new double[nChains][];

            _chains = new List<MarkovChainMonteCarloMethod>();

            for (int i = 0; i < nChains; i++)
            {
                var chain = new MarkovChainMonteCarloMethod(nMaxIterations, dimension, function, propsalSigma);
                chain.BurnInDuration = burninDuration;
                chain.Tag = i;
                chain.MinimumChanged += ChainMinimumChanged;
                _chains.Add(chain);
            }

            GradientSteps = new double[dimension];
            for (int i = 0; i < dimension; i++)
            {
                GradientSteps[i] = 1.0;
            }

            CorrectorTolerance = 1E-6;
        }

        #region Private Functions

        /// <summary>
        /// This is called when any single chain minimum changes, see if context has converged
        /// </summary>
        /// <param name="chainTag">Chain tag.</param>
        /// <param name="min">Minimum.</param>
        private void ChainMinimumChanged(object chainTag, double[] min)
        {
            // Called from the chain tasks, so updates to _chainMinima are serialised by the lock.
            int ichain = (int)chainTag;

            lock (_chainMinima)
            {
                //Update the array of chain minima
                _chainMinima[ichain] = min;

                //See if we have converged
                if (CheckConvergence())
                {
                    HaltAllChains();
                }
            }
        }

        private void HaltAllChains()
        {
            for (int i = 0; i < NumberOfChains; i++)
            {
                _chains[i].Halt();
            }
        }

        #endregion

        #region Public Properties

        public VectorFunction Function { get; set; }
        public double[] PredicatorTolerances { get; private set; } //provided in prediction phase
        public double CorrectorTolerance { get; set; } //used in correction step
        public double MinValue => Function.Invoke(Minimum);
        public double[] Minimum => _minPos;
        public double[] StandardDeviation { get; private set; }
        public int Dimension { get; private set; }
        public int NumberOfChains => _chains.Count;

        public double[] GradientSteps { get; set; }

        /// <summary>
        /// Gets the mean step count for all chains.
        /// </summary>
        /// <value>The mean step count.</value>
        public int MeanStepCount
        {
            get
            {
                int total = 0;

                foreach (var chain in _chains)
                {
                    total += chain.NumberOfIterations;
                }

                // Integer division: the mean is truncated.
                return total / NumberOfChains;
            }
        }

        /// <summary>
        /// Gets the maximum step count for all chains.
        /// </summary>
        /// <value>The max step count.</value>
        public int MaxStepCount
        {
            get
            {
                int max = 0;

                foreach (var chain in _chains)
                {
                    if (chain.NumberOfIterations > max)
                        max = chain.NumberOfIterations;
                }

                return max;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Find the minimum and max with initial bounds
        /// </summary>
        /// <returns><c>true</c>, if minimum was found, <c>false</c> otherwise.</returns>
        /// <param name="min">Minimum.</param>
        /// <param name="max">Max.</param>
        /// <param name="tolerances">Tolerances.</param>
        public bool FindMinimum(double[] min, double[] max, double[] tolerances)
        {
            Random rand = new Random();
            int nchains = NumberOfChains;
            double[][] initialPositions = new double[nchains][];

            for (int i = 0; i < nchains; i++)
            {
                //Assign each chain a random starting point
                initialPositions[i] = new double[Dimension];

                for (int j = 0; j < Dimension; j++)
                {
                    // Uniform start in [min[j], max[j]) for each coordinate.
                    initialPositions[i][j] = min[j] + rand.NextDouble() * (max[j] - min[j]);
                }
            }

            return FindMinimum(initialPositions, tolerances);
        }

        /// <summary>
        /// Find the minimum with given initial values 
        /// </summary>
        /// <returns><c>true</c>, if minimum was found, <c>false</c> otherwise.</returns>
        /// <param name="initialPositions">Initial positions.</param>
        /// <param name="tolerances">Tolerances.</param>
        public bool FindMinimum(double[][] initialPositions, double[] tolerances)
        {
            PredicatorTolerances = tolerances;

            // _minPos is created before the chains start, because CheckConvergence locks on it and
            // writes means into it.
            _minPos = new double[Dimension];
            StandardDeviation = new double[Dimension];

            var tasks = new List<Task>();

            for (int i = 0; i < NumberOfChains; i++)
            {
                var chain = _chains[i];
                var p = initialPositions[i];

                // chain and p are declared inside the loop, so each task captures its own chain
                // and start point.
                var task = new Task(() =>
                {
                    chain.FindMinimum(p);
                });
                
                tasks.Add(task);

                task.Start();
            }

            Task.WaitAll(tasks.ToArray());
            tasks.Clear();

            //See if we have converged
            var converged = CheckConvergence();

            //Get the best chain minimum
            _minPos = GetChainMinimum();

            //The gradient corrector will move us into the minimum
            ConjugateGradientMethod minimizer = new ConjugateGradientMethod(Dimension, Function, CorrectorTolerance, GradientSteps);
            minimizer.FindMinimum(_minPos);

            return converged;
        }

        #endregion

        #region Private Functions

        private double[] GetChainMinimum()
        {
            double min = double.PositiveInfinity;
            double[] pos = null;

            for (int i = 0; i < NumberOfChains; i++)
            {
                if (_chains[i].MinValue < min)
                {
                    min = _chains[i].MinValue;
                    pos = _chains[i].Minimum;
                }
            }

            return pos;
        }

        //See if the predictor algorithm has converged
        private bool CheckConvergence()
        {
            bool converged = true;
            double[] X = new double[NumberOfChains];

            // The lock order is _minPos then _chainMinima. Callers already holding _chainMinima
            // take them in the reverse order.
            lock (_minPos)
            {
                lock (_chainMinima)
                {
                    for (int i = 0; i < Dimension; i++)
                    {//loop over all dimensions, break if any of them hasn't converged
                        for (int c = 0; c < NumberOfChains; c++)
                        {
                            if (_chainMinima[c] != null)
                            {
                                X[c] = _chainMinima[c][i];
                            }
                            else
                            {
                                converged = false;
                                break;
                            }
                        }

                        if (!converged)
                        {
                            break;
                        }

                        _minPos[i] = Statistics.Mean(X);
                        StandardDeviation[i] = Statistics.StandardDeviation(X);

                        //Parameter has not converged
                        if (StandardDeviation[i] > PredicatorTolerances[i])
                        {
                            converged = false;
                            break;
                        }
                    }
                }
            }

            return converged;
        }

        #endregion
    }
}
