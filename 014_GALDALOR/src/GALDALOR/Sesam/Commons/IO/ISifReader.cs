namespace GALDALOR.Sesam.Commons.IO
{
    /// <summary>
    ///  Reads cards (records) from a SIF-file.
    /// </summary>
    public interface ISifReader
    {
        /// <summary>
        /// Returns the next card read from the file.
        /// </summary>
        SifCard ReadCard();
    }
}
