using System;

namespace GALDALOR.Sesam.Commons.Geometry.Evaluation
{
    /// <summary>
    /// Holds a triangle mesh with triangle tags used for keeping tracking of the origins of the mesh. Used to to coupling between Mesh2D and Mesh3D.
    /// </summary>
    public class Triangulation
    {
        public Triangulation(TriangularMesh3D mesh)
            : this(mesh, null)
        {
        }

        /// <summary>
        /// Create triangulation using given mesh and list of tags. 
        /// The number of tags must be equal to the number of triangles in the mesh.
        /// </summary>
        /// <param name="mesh">Mesh for this object.</param>
        /// <param name="tags">Associated triangle tags.</param>
        public Triangulation(TriangularMesh3D mesh, object[] tags)
        {
            // The tags are stored as given and their count is not checked against the triangle
            // count. Tags may be null.
            this.Mesh = mesh;
            this.TriangleTags = tags;
        }

        public TriangularMesh3D Mesh { get; private set; }

        public Object[] TriangleTags { get; private set; }

    }
}
