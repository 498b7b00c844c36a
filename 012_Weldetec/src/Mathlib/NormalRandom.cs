/*
 * Draws standard normal values by the Marsaglia polar method. Each accepted pair of uniforms
 * yields two independent normals: one is returned, and the other is cached in _gset for the next
 * call.
 */
using System;
using Weldetec.Framework;

namespace Weldetec.Mathlib
{
    public class NormalRandom : IRandom
    {
        IRandom _uniformRandom;
        double _gset;
        double _v1;
        double _v2;
        double _rsq;
        bool _set;

        /// <summary>
        /// The default seed is the hash of the current time.
        /// </summary>
        public NormalRandom():this(DateTime.Now.GetHashCode())
        { 
        }

        public NormalRandom(int seed)
        {
            _uniformRandom = new UniformRandom(seed);
            _set = false;
        }

        private void _Reinit()
        {
            do
            {
                _v1 = 2.0 * _uniformRandom.DrawOne() - 1.0;
                _v2 = 2.0 * _uniformRandom.DrawOne() - 1.0;
                _rsq = _v1 * _v1 + _v2 * _v2;
            } while (_rsq >= 1.0 || _rsq == 0.0);

            _set = true;
        }

        #region IRandom Members

        public double DrawOne()
        {
            double value;

            // _set false means no cached value, so a fresh pair is generated.
            if (!_set)
            {
                _Reinit();

                double fac = Math.Sqrt(-2.0 * Math.Log(_rsq) / _rsq);
                _gset = _v1 * fac;
                _set = true;
                value = _v2 * fac;
            }
            else
            {
                _set = false;
                value = _gset;
            }

            return value;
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

        #endregion
    }
}
