namespace MELVENIX.Sesam.Wind.InputCreator.Sestra.InputFile
{
    /// <summary>
    /// Prefixes for a load case whose loads come from several load files, put together by the main S-file.
    /// </summary>
    public class SestraInputPrefixesModel : SestraInputPrefixes
    {
        public bool UseMultipleLoadFiles { get; set; }
    }
}
