namespace OBBEBEX.Belvara.Commons.Geometry.Evaluation
{
    /// <summary>
    /// Outcome of inserting a point into the mesh.
    /// </summary>
    enum InsertVertexResult
    {
        Successful,   // The point has been inserted.
        Encroaching,  // The point lies on a mesh boundary.
        Violating,    // The point lies strictly outside the boundary.
        Duplicate,    // The point is identical to an existing vertex.
    }
}
