/*
 * Resamples a wave height series onto new times by linear interpolation, holding the first or last
 * height outside the range of the wave times. Targets are walked in order with one segment index
 * shared between them, so ascending targets need only one pass over the wave times.
 */
using System.Collections.Generic;

namespace MELVENIX.Sesam.Wind.Helpers.WaveHeights
{
    public static class WaveHeightInterpolator
    {
        /// <summary>
        /// Resamples the wave heights given at <paramref name="waveTimes"/> onto
        /// <paramref name="targetTimes"/> by linear interpolation; before the first and after the
        /// last wave time the end heights are kept.
        /// </summary>
        public static List<double> InterpolateWaveHeights(List<double> waveTimes, List<double> waveHeights, List<double> targetTimes)
        {
            var result = new List<double>(targetTimes.Count);
            int count = System.Math.Min(waveTimes.Count, waveHeights.Count);
            int i = 0;
            foreach (double t in targetTimes)
            {
                // With no wave data, every target gets 0.
                if (count == 0)
                {
                    result.Add(0.0);
                    continue;
                }

                if (t <= waveTimes[0])
                {
                    result.Add(waveHeights[0]);
                    continue;
                }

                if (t >= waveTimes[count - 1])
                {
                    result.Add(waveHeights[count - 1]);
                    continue;
                }

                // A target earlier than the current segment restarts the search from the first
                // segment.
                if (t < waveTimes[i])
                {
                    i = 0;
                }

                while (waveTimes[i + 1] < t)
                {
                    i++;
                }

                // Times 0, 1, 2 with heights 0, 2, 4 and t = 1.5 give i = 1, fraction 0.5 and
                // height 3.
                double fraction = (t - waveTimes[i]) / (waveTimes[i + 1] - waveTimes[i]);
                result.Add(waveHeights[i] + fraction * (waveHeights[i + 1] - waveHeights[i]));
            }

            return result;
        }
    }
}
