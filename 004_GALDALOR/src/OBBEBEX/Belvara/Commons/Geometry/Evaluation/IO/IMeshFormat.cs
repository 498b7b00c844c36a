using System.IO;
using OBBEBEX.Belvara.Commons.Geometry.Evaluation.Meshing;

namespace OBBEBEX.Belvara.Commons.Geometry.Evaluation.IO
{
    /// <summary>
    /// Mesh file format importer/exporter.
    /// </summary>
    public interface IMeshFormat: IFileFormat
    {
        /// <summary>
        /// Read a mesh file.
        /// </summary>
        IMesh Import(string filename);

        /// <summary>
        /// Save a mesh to a file.
        /// </summary>
        void Write(IMesh mesh, string filename);
        /// <summary>
        /// Save a mesh to a file.
        /// </summary>
        void Write(IMesh mesh, Stream stream);
    }
}
