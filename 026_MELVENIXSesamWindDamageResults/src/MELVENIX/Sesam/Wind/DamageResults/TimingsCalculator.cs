using System;

namespace MELVENIX.Sesam.Wind.DamageResults
{
    /// <summary>
    /// The fatigue time window of a simulation. Damage is counted from the offset time (the
    /// fatigue start) to the fatigue end; a fatigue stop time of 0 or one outside the simulation
    /// means the end of the simulation.
    /// </summary>
    public static class TimingsCalculator
    {
        /// <summary>
        /// The time where fatigue counting ends: the fatigue stop time when it lies after the
        /// offset and before the end of the simulation, else the simulation length.
        /// </summary>
        public static double GetFatigueEndValue(double simulationLength, double offsetTime, double fatigueStopTime)
        {
            return fatigueStopTime > offsetTime && fatigueStopTime < simulationLength ? fatigueStopTime : simulationLength;
        }

        /// <summary>
        /// The length of the fatigue window, e.g. 600 s with offset 60 s and no stop time gives
        /// 540 s. Never negative.
        /// </summary>
        public static double GetRealSimulationLength(double simulationLength, double offsetTime, double fatigueStopTime)
        {
            return Math.Max(0.0, GetFatigueEndValue(simulationLength, offsetTime, fatigueStopTime) - offsetTime);
        }

        /// <summary>
        /// The number of the time step (load case) at a time, the steps spread evenly from
        /// firstLoadCase at startTime to lastLoadCase at endTime, rounded to the nearest step:
        /// 0..600 s over steps 1..1201 puts 100 s at step 201. Times outside the range are clamped.
        /// </summary>
        public static int TimeTranslatesToLoadCaseNumber(double startTime, double endTime, int firstLoadCase, int lastLoadCase, double time)
        {
            if (endTime <= startTime)
            {
                return firstLoadCase;
            }

            double clamped = Math.Min(Math.Max(time, startTime), endTime);
            return firstLoadCase + (int)Math.Round((clamped - startTime) / (endTime - startTime) * (lastLoadCase - firstLoadCase), MidpointRounding.AwayFromZero);
        }
    }
}
