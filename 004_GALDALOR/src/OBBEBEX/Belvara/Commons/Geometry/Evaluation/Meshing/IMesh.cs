using System.Collections.Generic;
using OBBEBEX.Belvara.Commons.Geometry.Evaluation.Geometry;

namespace OBBEBEX.Belvara.Commons.Geometry.Evaluation.Meshing
{
    /// <summary>
    /// A triangle mesh, as read or written by an <see cref="IO.IMeshFormat"/>.
    /// </summary>
    public interface IMesh
    {
        /// <summary>
        /// Gets the vertices of the mesh.
        /// </summary>
        ICollection<Vertex> Vertices { get; }

        /// <summary>
        /// Gets the triangles of the mesh.
        /// </summary>
        ICollection<ITriangle> Triangles { get; }
    }
}
