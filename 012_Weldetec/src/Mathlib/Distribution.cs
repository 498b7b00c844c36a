/*
 * Implements two probability distributions, normal and uniform, behind one interface. Each answers
 * the density, the cumulative probability, its inverse, and a linear map to and from a standard
 * scale. Each constructor precomputes the constants its methods reuse. After construction the
 * objects hold no changing state, so every method depends only on its argument. The normal
 * cumulative probability and its inverse are computed through Statistics.Erf and
 * Statistics.InvErf.
 */
using System;

namespace Weldetec.Mathlib
{
    /// <summary>
    /// Implements the normal probability density function
    /// </summary>
    public class NormalDistribution : IProbabilityDistribution
    {
        private double _mean;
        private double _std;
        private double _var;
        /// <summary>
        /// _factor is the density's peak normalizer 1/(σ√(2π)); for example, σ = 1 gives about
        /// 0.3989.
        /// </summary>
        private double _factor;

        private static double _sqrt2 = Math.Sqrt(2.0);
        private static double _sqrt2pi = Math.Sqrt(2.0 * Math.PI);

        public NormalDistribution(double mean, double stdev)
        {
            _mean = mean;
            _std = stdev;
            _var = _std * _std;
            _factor = 1.0 / (_std * _sqrt2pi);
        }

        public double Mean { get { return _mean; } }
        public double StdDev { get { return _std; } }

        public double Density(double x)
        {
            double diff = x - _mean;
            return _factor * System.Math.Exp(-diff * diff / (2.0 * _var));
        }

        public double Probability(double x)
        {
            // Computes the cumulative probability through the error function; at x = mean the
            // argument is 0, and since erf(0) = 0 the result is 0.5.
            return 0.5 * (1.0 + Statistics.Erf((x - _mean) / (_sqrt2 * _std)));
        }

        public double Inverse(double p)
        {
            // Solves p = 0.5(1 + erf(z)) for z as InvErf(2p − 1), then undoes the σ√2 scaling and
            // the mean shift applied in Probability.
            return this._mean + this._std * _sqrt2 * Statistics.InvErf(2.0 * p - 1.0);
        }

        public double FromStandardValue(double x)
        {
            return _std * x + _mean;
        }

        public double ToStandardValue(double x)
        {
            // Returns the z-score; for mean 4 and σ 0.5, x = 5 gives 2.
            return (x - _mean) / _std;
        }

    }
    /// <summary>
    /// Implements the uniform probability density function
    /// </summary>
    public class UniformDistribution : IProbabilityDistribution
    {
        private double _min;
        private double _max;
        private double _coreDensity;

        public UniformDistribution(double min, double max)
        {
            // Orders the bounds so reversed arguments give the same interval. Equal bounds make
            // the width zero, and the density becomes +Infinity.
            _min = Math.Min(min, max);
            _max = Math.Max(min, max);

            _coreDensity = 1.0 / (_max - _min);
        }

        public double Min { get { return _min; } }
        public double Max { get { return _max; } }

        public double Density(double x)
        {
            double result = 0;

            if (x >= _min && x <= _max)
                result = _coreDensity;

            return result;
        }

        /// <summary>
        /// Probability from 0 to 1 of observing a value such that x is above it.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public double Probability(double x)
        {
            double result;

            // The probability rises linearly inside the interval; on [0, 5], x = 2 gives 0.4.
            // Below min it is 0 and above max it is 1.
            if (x >= _min && x <= _max)
            {
                result = (x - _min) / (_max - _min);
            }
            else if (x > _max)
            {
                result = 1.0;
            }
            else
            {
                result = 0.0; ;
            }

            return result;
        }

        /// <summary>
        /// Value x corresponding to a given probability p such that f(x) = p.
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public double Inverse(double p)
        {
            double result;

            // Maps p back linearly; on [0, 5], p = 0.4 gives 2. Exact 0 and 1 return the bounds,
            // and any other value, including NaN, throws.
            if (p > 0 && p < 1)
            {
                result = _min + p * (_max - _min);
            }
            else if (p == 1)
            {
                result = _max;
            }
            else if (p == 0)
            {
                result = _min;
            }
            else
            {
                throw new System.ArgumentException("Probability argument must not be greater than 1 or less than 0");
            }

            return result;
        }

        public double FromStandardValue(double x)
        {
            // Maps [0, 1] onto [min, max], the reverse of ToStandardValue. Inside the interval the
            // standard value equals Probability, but it is not clamped outside it.
            return x * (_max - _min) + _min;
        }

        public double ToStandardValue(double x)
        {
            return (x - _min) / (_max - _min);
        }

    }
}
