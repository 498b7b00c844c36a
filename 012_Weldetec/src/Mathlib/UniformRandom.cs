/*
 * Wraps System.Random with a stored seed, drawing uniform values in [0, 1).
 */
using System;
using Weldetec.Framework;

namespace Weldetec.Mathlib
{
    public class UniformRandom : IRandom
    {
        int _seed;
        Random _random;

        public UniformRandom():this(DateTime.Now.GetHashCode())
        { 
        }

        /// <summary>
        /// Equal seeds reproduce the same sequence.
        /// </summary>
        public UniformRandom(int seed)
        {
            _seed = seed;
            _random = new Random(seed);
        }

        public double DrawOne()
        {
            return _random.NextDouble();
        }

        public double[] DrawMany(int n)
        {
            double[] vals = new double[n];

            for (int i = 0; i < n; i++)
            {
                vals[i] = DrawOne();
            }

            return vals;
        }
    }
}
