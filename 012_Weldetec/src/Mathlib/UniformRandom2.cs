using System;
using Weldetec.Mathlib;

namespace Weldetec.Mathlib
{
    /// <summary>
    /// gen.* from Numerical Recipes in C
    /// </summary>
    public class UniformRandom2 : IRandom
    {
        /// <summary>
        /// Both moduli are primes just under 2^31; the second stream is combined with the first so
        /// the period is far longer than either alone.
        /// </summary>
        private const int IM1 = 2147483563,
        IM2 = 2147483399;

        /// <summary>
        /// Scales an integer in 1..IMM1 into the open interval (0,1).
        /// </summary>
        private const double AM = 1.0 / (double)IM1;

        /// <summary>
        /// IQ = IM / IA and IR = IM % IA for each stream (Schrage's method), so IA * seed never
        /// overflows a 32-bit int. NDIV maps a value in 1..IMM1 to a shuffle-table slot 0..NTAB-1.
        /// </summary>
        private const int IMM1 = (IM1 - 1),
            IA1 = 40014,
            IA2 = 40692,
            IQ1 = 53668,
            IQ2 = 52774,
            IR1 = 12211,
            IR2 = 3791,
            NTAB = 32,
            NDIV = (1 + IMM1 / NTAB);

        /// <summary>
        /// RNMX caps the result just below 1.0, so DrawOne never returns exactly 1.
        /// </summary>
        private const double EPS = 1.2e-7,
            RNMX = (1.0 - EPS);
        /// <summary>
        /// Is actually = iv[0]
        /// </summary>
        private int _iy;
        /// <summary>
        /// Shuffle table of NTAB past values from the first stream; _iy picks which slot is output
        /// and refilled next.
        /// </summary>
        private int[] _iv;
        private int _seed;
        /// <summary>
        /// Seeds from the clock hash, so two instances made in the same tick get the same sequence.
        /// </summary>
        public UniformRandom2()
            :
            this(DateTime.Now.GetHashCode())
        {
        }

        private int _idum2 = 123456789;

        public UniformRandom2(int seed)
        {
            // A zero seed would keep the Schrage recurrence at zero forever, so it is moved to 1.
            if (seed == 0)
            {
                seed = 1;
            }
            // The recurrence needs a positive state. Math.Abs throws OverflowException for
            // int.MinValue.
            _seed = (Math.Abs(seed));
            _iv = new int[NTAB];
            _Reinit();

        }

        /// <summary>
        /// Returns a single value from the uniform distribution
        /// between 0 and 1.
        /// </summary>
        /// <returns></returns>
        public double DrawOne()
        {
            double temp, result;
            int j;

            // Schrage step: seed = (IA1 * seed) mod IM1 without overflow. The result may be
            // negative, and adding IM1 brings it back into range.
            int k = _seed / IQ1;
            _seed = IA1 * (_seed - k * IQ1) - k * IR1;
            if (_seed < 0) _seed += IM1;
            k = _idum2 / IQ2;
            _idum2 = IA2 * (_idum2 - k * IQ2) - k * IR2;
            if (_idum2 < 0) _idum2 += IM2;
            // _iy is in 1..IMM1, so j is in 0..NTAB-1. The output is the shuffled value minus the
            // second stream, folded back into 1..IMM1.
            j = _iy / NDIV;
            _iy = _iv[j] - _idum2;
            _iv[j] = _seed;
            if (_iy < 1) _iy += IMM1;
            temp = AM * _iy;
            if (temp > RNMX) result = RNMX;
            else result = temp;

            return result;
        }

        /// <summary>
        /// Returns a vector of n values from the uniform distribution
        /// between 0 and 1.
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        public double[] DrawMany(int n)
        {
            // n of zero gives an empty array; a negative n throws from the array allocation.
            double[] result = new double[n];
            for (int i = 0; i < n; i++)
            {
                result[i] = DrawOne();
            }
            return result;
        }

        private void _Reinit()
        {

            // The second stream starts from the same seed as the first.
            _idum2 = _seed;

            // warm up the generator with 8 values, then load
            // the _iv-field with NTAB values
            for (int j = (NTAB + 7); j >= 0; j--)
            {
                int k = _seed / IQ1;
                _seed = IA1 * (_seed - k * IQ1) - k * IR1;
                if (_seed < 0) _seed += IM1;
                if (j < NTAB) _iv[j] = _seed;
            }
            _iy = _iv[0];
        }

    }
}
