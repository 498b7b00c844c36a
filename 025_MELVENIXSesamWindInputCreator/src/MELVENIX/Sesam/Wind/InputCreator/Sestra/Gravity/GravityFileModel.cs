namespace MELVENIX.Sesam.Wind.InputCreator.Sestra.Gravity
{
    /// <summary>
    /// Where GravityLoadsGenerator writes the gravity L- and S-file, the wave S-file it takes the time
    /// step from, the gravity (negative downwards) and the time range.
    /// </summary>
    public class GravityFileModel
    {
        public string SFileOutputPath { get; set; }
        public string LFileOutputPath { get; set; }
        public string SourceSFilePath { get; set; }
        public double GravityZ { get; set; }
        public double FirstTimeStep { get; set; }
        public double LastTimeStep { get; set; }
    }
}
