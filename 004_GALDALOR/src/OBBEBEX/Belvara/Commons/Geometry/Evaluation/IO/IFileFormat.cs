/*
 * Declares a check reporting whether a given file path is supported.
 */
namespace OBBEBEX.Belvara.Commons.Geometry.Evaluation.IO
{
    public interface IFileFormat
    {
        bool IsSupported(string file);
    }
}
