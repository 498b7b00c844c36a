using System;
using System.Linq;
using Weldetec.Mathlib;
using Weldetec.MathInterface;

namespace Weldetec.Mathlib
{
    /// <summary>
    /// This algorithm uses a simple statistical Markov-chain Monte Carlo (MCMC) optimization algorithm to find the absolute
    /// maximum or minimum of a general function. This is slightly modified from the example, implemented with a Gaussian
    /// proposal function: https://doi.org/10.6069/8TBX-DW55
    /// </summary>
    public class MarkovChainMonteCarloMethod
    {
        #region Private Members

        private int _dimension;

        private ParametricResultset<double> _resultset;
        private NormalRandom _proposalRandom;
        private Random _random;

        private double[] _proposalSigma;
        private double[] _maxPos;
        private double[] _minPos;
        private double _maxValue;
        private double _minValue;
        private double[] _pos;
        private double[] _proposal;

        private bool _halt;

        #endregion

        #region Constructors
        
        /// <summary>
        /// Metropolis-style random walk. Each coordinate is perturbed by Gaussian noise scaled by
        /// propsalSigma[j].
        /// </summary>
        public MarkovChainMonteCarloMethod(int nIterations, int dimension, VectorFunction function, double[] propsalSigma)
        {
            _dimension = dimension;
            Func = function;
            MaxNumberOfIterations = nIterations;
            _proposalSigma = propsalSigma;

            _maxPos = new double[dimension];
            _minPos = new double[dimension];
            _pos = new double[dimension];
            _proposal = new double[dimension];

            BurnInDuration = 100;
            // The acceptance-rate window is half the burn-in, 50 by default. It is fixed here and
            // does not follow later changes to BurnInDuration.
            AcceptanceRateWindow = BurnInDuration/2;

            _resultset = new ParametricResultset<double>();

            if (dimension == 1) // seems like it could be dimension dependent
            {
                DesiredAcceptanceRate = 0.5;
            }
            else if (dimension == 2)
            {
                DesiredAcceptanceRate = 0.35;
            }
            else
            {
                DesiredAcceptanceRate = 0.25;
            }

            _proposalRandom = new NormalRandom();
            _random = new Random();
        }

        #endregion

        #region Public Properties

        public object Tag { get; set; }

        //Delegate functions connect to these events, called when max or min changed
        public event Action<object, double[]> MinimumChanged;
        public event Action<object, double[]> MaximumChanged;

        public double MaxValue => _maxValue;
        public double[] Maximum => _maxPos;
        public double MinValue => _minValue;

        /// <summary>
        /// Returns a copy taken under a lock so a reader on another thread never sees a
        /// half-updated minimum.
        /// </summary>
        public double[] Minimum
        {
            get
            {
                int n = _minPos.Length;
                double[] r = new double[n];

                lock (_minPos)
                {
                    for (int i = 0; i < n; i++)
                    {
                        r[i] = _minPos[i];
                    }
                }

                return r;
            }
        }

        /// <summary>
        /// Gets or sets the burn in duration.
        /// </summary>
        /// <value>The burn in duration.</value>
        public int BurnInDuration { get; set; }

        /// <summary>
        /// Gets or sets the acceptance rate window.
        /// </summary>
        /// <value>The acceptance rate window.</value>
        public int AcceptanceRateWindow { get; set; }

        /// <summary>
        /// Gets the last computed acceptance rate.
        /// </summary>
        /// <value>The acceptance rate.</value>
        public double AcceptanceRate { get; private set; }

        public double DesiredAcceptanceRate { get; internal set; }

        /// <summary>
        /// Gets the max number of iterations.
        /// </summary>
        /// <value>The max number iterations.</value>
        public int MaxNumberOfIterations { get; private set; }

        /// <summary>
        /// Gets the number of iterations, set when running the algorithm.
        /// </summary>
        /// <value>The number of iterations.</value>
        public int NumberOfIterations { get; private set; }

        public IParametricResultset<double> Result => _resultset;

        public VectorFunction Func { get; private set; }

        /// <summary>
        /// Is the minimization algorithm active ?
        /// </summary>
        /// <value><c>true</c> if this instance is active; otherwise, <c>false</c>.</value>
        public bool IsActive { get; private set; }

        #endregion

        #region Public Functions

        /// <summary>
        /// General maximization algorithm using sigma-based proposal parameters. See: https://doi.org/10.6069/8TBX-DW55
        /// </summary>
        /// <returns>The maximum.</returns>
        /// <param name="initialPos">Initial pos.</param>
        public double FindMaximum(double[] initialPos)
        {
            _halt = false;
            IsActive = true;

            //All these are important tunable parameters of the minimization algorithm
            bool[] acceptedWindow = new bool[AcceptanceRateWindow];

            Array.Copy(initialPos, _maxPos, _dimension);
            _SetCurrentPos(initialPos);
            double funcValue = _maxValue = Func.Invoke(_pos);

            // Total steps are burn-in plus MaxNumberOfIterations; only post-burn-in states are
            // recorded.
            int endAfter = BurnInDuration + MaxNumberOfIterations;

            for (int i = 0; i < endAfter; i++)
            {
                NumberOfIterations = i;
                if (_halt)
                {
                    _halt = false;
                    break;
                }

                //choose new proposal point from Gaussian distribution where function is evaluated
                for (int j = 0; j < _dimension; j++)
                {
                    double rand = _proposalRandom.DrawOne();
                    _proposal[j] = _proposalSigma[j] * rand + _pos[j];
                }

                var propFuncValue = Func(_proposal);

                // Draw random variable with uniform  distribution from [0,1)
                double randValue = _random.NextDouble();

                //Ratio of teh new to current proposal points
                double funcRatio = propFuncValue / funcValue;

                if (randValue <= funcRatio)
                {
                    //Accept proposed jump
                    acceptedWindow[i % AcceptanceRateWindow] = true;
                    _SetCurrentPos(_proposal);
                    funcValue = propFuncValue;

                    if (funcValue > _maxValue)
                    {
                        _SetMaxPos(_pos);
                        _maxValue = funcValue;
                    }
                }
                else
                {
                    //Reject proposed jump, stay at the same position
                    acceptedWindow[i % AcceptanceRateWindow] = false;
                }


                if (i >= BurnInDuration)
                {
                    // _pos is stored by reference and overwritten on every accepted move, so every
                    // recorded entry shares the same array.
                    _resultset.AddData(_pos, funcValue);
                }

                //Compute fraction of accepted jumps within window
                int nAccepted = 0;
                for (int j = 0; j < AcceptanceRateWindow; j++)
                {
                    if (acceptedWindow[j]) nAccepted++;
                }

                // Until the window fills, the slots not yet used count as rejections, so early
                // rates read low.
                AcceptanceRate = nAccepted / (double)AcceptanceRateWindow;
            }

            IsActive = false;

            return _maxValue;
        }

        /// <summary>
        /// General minimization algorithm using sigma-based proposal parameters. See: https://doi.org/10.6069/8TBX-DW55
        /// </summary>
        /// <returns>The minimum.</returns>
        /// <param name="initialPos">Initial pos.</param>
        public double FindMinimum(double[] initialPos)
        {
            _halt = false;
            IsActive = true;

            //All these are important tunable parameters of the minimization algorithm
            bool[] acceptedWindow = new bool[AcceptanceRateWindow];

            // FindMinimum seeds _minPos with a copy of the starting position; it then only
            // changes on an improvement.
            lock (_minPos)
            {
                Array.Copy(initialPos, _minPos, _dimension);
            }
            _SetCurrentPos(initialPos);
            double funcValue = _minValue = Func.Invoke(_pos);

            int endAfter = BurnInDuration + MaxNumberOfIterations;

            for (int i = 0; i < endAfter; i++)
            {
                NumberOfIterations = i;
                if (_halt)
                {
                    _halt = false;
                    break;
                }

                //choose new proposal point from Gaussian distribution where function is evaluated
                for (int j = 0; j < _dimension; j++)
                {
                    double rand = _proposalRandom.DrawOne();
                    _proposal[j] = _proposalSigma[j] * rand + _pos[j];
                }

                var propFuncValue = Func(_proposal);

                // Draw random variable with uniform  distribution from [0,1)
                double randValue = _random.NextDouble();

                //Ratio of the current to new proposal points
                double funcRatio = funcValue / propFuncValue;

                if (randValue <= funcRatio)
                {
                    //Accept proposed jump
                    acceptedWindow[i % AcceptanceRateWindow] = true;
                    _SetCurrentPos(_proposal);
                    funcValue = propFuncValue;

                    if (funcValue < _minValue)
                    {
                        _SetMinPos(_pos);
                        _minValue = funcValue;
                    }
                }
                else
                {
                    //Reject proposed jump, stay at the same position
                    acceptedWindow[i % AcceptanceRateWindow] = false;
                }


                if (i >= BurnInDuration)
                {
                    _resultset.AddData(_pos, funcValue);
                }

                //Compute fraction of accepted jumps within window
                int nAccepted = 0;
                for (int j = 0; j < AcceptanceRateWindow; j++)
                {
                    if (acceptedWindow[j]) nAccepted++;
                }

                AcceptanceRate = nAccepted / (double)AcceptanceRateWindow;
            }

            IsActive = false;

            return _minValue;
        }

        private void _SetCurrentPos(double[] pos)
        {
            for (int i = 0; i < _dimension; i++)
            {
                _pos[i] = pos[i];
            }
        }

        private void _SetMaxPos(double[] pos)
        {
            lock (_maxPos)
            {
                for (int i = 0; i < _dimension; i++)
                {
                    _maxPos[i] = pos[i];
                }
            }

            // The event fires after the lock is released, passing a copy of the position.
            MaximumChanged?.Invoke(Tag, Maximum);
        }

        private void _SetMinPos(double[] pos)
        {
            lock (_minPos)
            {
                for (int i = 0; i < _dimension; i++)
                {
                    _minPos[i] = pos[i];
                }
            }

            MinimumChanged?.Invoke(Tag, Minimum);
        }

        /// <summary>
        /// The flag is checked once per step; the running loop exits on its next iteration and
        /// clears the flag.
        /// </summary>
        public void Halt()
        {
            _halt = true;
        }

        #endregion

    }
}
