namespace MELVENIX.Sesam.Wind.InputCreator.Sestra.SFile
{
    /// <summary>
    /// The content of an S-file as SFileWriter writes it.
    /// </summary>
    public class SFileModel
    {
        /// <summary>The whole LOHI (load history) command line.</summary>
        public string LohiCommandContent { get; set; }
        public TimeSpecification TimeSpecification { get; set; }
        public LoadsSpecification LoadsSpecification { get; set; }
    }
}
