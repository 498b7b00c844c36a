namespace MELVENIX.Sesam.Wind.InputCreator.Sestra.SFile
{
    /// <summary>
    /// The factor the loads of the L-file are scaled with, written as the LFAC command.
    /// </summary>
    public class LoadsSpecification
    {
        public LoadsSpecification(double loadFactor)
        {
            LoadFactor = loadFactor;
        }

        public double LoadFactor { get; }
    }
}
