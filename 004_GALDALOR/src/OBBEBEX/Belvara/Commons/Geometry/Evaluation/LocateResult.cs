namespace OBBEBEX.Belvara.Commons.Geometry.Evaluation
{
    /// <summary>
    /// Where a point search ended relative to the mesh.
    /// </summary>
    enum LocateResult
    {
        InTriangle,   // Point lies in a triangle.
        OnEdge,       // Point lies on a triangle edge.
        OnVertex,     // Point lies on a triangle vertex.
        Outside       // Point lies outside the mesh.
    }
}
