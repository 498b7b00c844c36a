namespace MELVENIX.Sesam.Wind.Converters.BHawCToWind
{
    /// <summary>
    /// The values of a load case that interface file names are matched against.
    /// </summary>
    public class BHawCSimplifiedLoadCase
    {
        public string Name { get; set; }

        public double MainWaveDirection { get; set; }

        public double WaveSeed { get; set; }

        public double WindDirection { get; set; }

        public double WindSpeed { get; set; }

        public double YawError { get; set; }
    }
}
