namespace MELVENIX.Sesam.SifApi.Core
{
    /// <summary>
    /// One card of a SIF/FEM file: the ident, padded to the 8 columns it has in the file, and its
    /// numeric fields.
    /// </summary>
    public interface ISifData
    {
        string Ident { get; }

        double[] Data { get; }

        double this[int index] { get; }
    }
}
