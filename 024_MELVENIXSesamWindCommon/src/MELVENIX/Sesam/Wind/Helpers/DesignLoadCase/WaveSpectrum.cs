namespace MELVENIX.Sesam.Wind.Helpers.DesignLoadCase
{
    /// <summary>
    /// The wave spectrum numbers of a combination (WaveSpectrum, WaveSpectrum2): 1 Pierson-Moskowitz
    /// (non-steep), 2 JONSWAP, 4 Torsethaugen, 5 and 6 Ochi-Hubble, 7 user defined in the Wajac file.
    /// </summary>
    public enum WaveSpectrum
    {
        PMNonsteep = 1,
        Jonswap = 2,
        Torsethaugen = 4,
        OchiHubble = 5,
        OchiHubbleTwoPeaks = 6,
        UserDefined = 7
    }
}
