using System;
using MELVENIX.Sesam.Wind.Helpers.DesignLoadCase;

namespace MELVENIX.Sesam.Wind.Helpers.File
{
    /// <summary>
    /// Checks the wave spectrum number of a combination (WaveSpectrum, WaveSpectrum2).
    /// </summary>
    public static class ValidateWaveSpectrum
    {
        /// <summary>
        /// True when the number is one of the spectra Wajac knows (<see cref="WaveSpectrum"/>).
        /// </summary>
        public static bool Validate(int waveSpectrum)
        {
            return Enum.IsDefined(typeof(WaveSpectrum), waveSpectrum);
        }
    }
}
