namespace MELVENIX.Sesam.Wind.InputCreator.Sestra.InputFile
{
    /// <summary>
    /// The file prefixes SESTRA.INP names: the structure (T-file), the loads (L- and S-file) and the results.
    /// </summary>
    public class SestraInputPrefixes
    {
        public string StructurePrefix { get; set; }
        public string LoadsPrefix { get; set; }
        public string ResultsPrefix { get; set; }
    }
}
