/*
 * Searches for several distinct roots of a vector equation by running a root solver from many
 * starting points. The starting points come from a Latin hypercube over an even grid inside the
 * given bounds. Each NextSolution call draws starting points until a new root appears or a limit
 * is reached. A returned root counts as new when it differs from every stored root by more than
 * the solver's ToleranceX in some component. Solver exceptions count as failed trials.
 */
using System;
using System.Collections.Generic;

namespace Weldetec.Mathlib
{
    using Weldetec.Framework;
    using Weldetec.MathInterface;
    using Weldetec.TaskExecution;

    public class MultiSolutionEquationSolver
    {
        /// <summary>
        /// Defaults to no practical limit on the number of roots returned.
        /// </summary>
        private int _maxSolutions = Int32.MaxValue;

        IEquationSetSolver _equationSolver;
        double[] _lowerBounds;
        double[] _upperBounds;
        LatinHypercubeSampler _hypercubeSampler;
        VectorMap _function;
        double[] _steps;
        /// <summary>
        /// Holds a copy of every distinct root found so far.
        /// </summary>
        List<double[]> _solutions;
        int _maxTrials;
        int _solutionCount;

        public MultiSolutionEquationSolver(VectorMap f, 
                                           IEquationSetSolver equationSolver,
                                           double[] trialSteps, 
                                           double[] lowerBounds,
                                           double[] upperBounds,
                                           int nSamples)
        {
            // At least two samples are needed because the grid divides by nSamples - 1.
            if (nSamples < 2)
            {
                var errorMessage = String.Format($"MultiSolutionEquationSolver: Number of samples per variable must be >= 2");
                Weldetec.TaskExecution.Log.Error(errorMessage);
                throw new ArgumentException(errorMessage);
            }

            _function = f;
            _steps = trialSteps;
            _equationSolver = equationSolver;

            _lowerBounds = lowerBounds;
            _upperBounds = upperBounds;

            var nDim = lowerBounds.Length;
            // The limit applies per NextSolution call; for example, 3 variables and 10 samples
            // allow 30 trials.
            _maxTrials = nSamples*nDim;

            var sampleValues = new double[nDim][];

            for (int i = 0; i < nDim; i++)
            {
                sampleValues[i] = new double[nSamples];
                for (int j = 0; j < nSamples; j++)
                {
                    // Example: bounds 0 and 1 with 5 samples give 0, 0.25, 0.5, 0.75, 1.
                    sampleValues[i][j] = lowerBounds[i] + (upperBounds[i] - lowerBounds[i])*j/(nSamples - 1);
                }
            }

            _hypercubeSampler = new LatinHypercubeSampler(nDim, nSamples, sampleValues);
            _solutions = new List<double[]>();
        }

        public int MaxSolutions
        {
            get { return _maxSolutions; }
            set { _maxSolutions = value; }
        }

        /// <summary>
        /// Returns true when root holds a new solution. On false, root keeps whatever the last
        /// solver attempt left in it.
        /// </summary>
        public bool NextSolution(ref double[] root)
        {
            double[] xStart = null;

            bool foundAnotherRoot = false;
            int nTrials = 0;

            // nTrials restarts at each call, while the sampler's remaining supply carries over
            // between calls.
            while (_solutionCount < _maxSolutions && nTrials < _maxTrials 
                && _hypercubeSampler.More && !foundAnotherRoot)
            {
                xStart = _hypercubeSampler.NextSample();
                nTrials += 1;

                try
                {
                    _equationSolver.FindRoot(_function, xStart, _steps, ref root);

                    // Duplicates are judged by the returned root. A duplicate counts as a failed trial.
                    if (_RootAlreadyFound((double[])root.Clone()))
                    {
                        // The continue goes back to the loop condition, which draws the next
                        // sample if limits allow.
                        foundAnotherRoot = false;
                        continue;
                    }

                    foundAnotherRoot = true;
                    _solutionCount += 1;
                }
                catch (Exception)
                {
                    // Any exception from the solver is a failed trial and the search moves to the
                    // next sample.
                    foundAnotherRoot = false;
                }
            }

            return foundAnotherRoot;
        }

        /// <summary>
        /// Also records the value when no stored root matches, so a check for a new root also
        /// registers it.
        /// </summary>
        private bool _RootAlreadyFound(double[] xValue)
        {
            bool foundRoot = false;
            var dim = xValue.Length;

            foreach (var root in _solutions)
            {
                foundRoot = true;
                for (int i = 0; i < dim; i++)
                {
                    // One component outside ToleranceX is enough to treat the two roots as
                    // different.
                    if (Math.Abs(xValue[i] - root[i]) > _equationSolver.ToleranceX)
                    {
                        foundRoot = false;
                        break;
                    }
                }
                if (foundRoot)
                    break;
            }

            if (!foundRoot)
                _solutions.Add(xValue);

            return foundRoot;
        }
    }
}
