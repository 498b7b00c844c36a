namespace GALDALOR.Sesam.Commons.IO
{
    /// <summary>
    /// Alignment for strings added to a table.
    /// </summary>
    public enum Alignment
    {
        /// <summary>
        /// Explicit values keep stored or serialized alignments stable.
        /// </summary>
        Left = 0,
        Center = 1,
        Right = 2,
    }
}
