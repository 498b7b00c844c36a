namespace OBBEBEX.Belvara.Commons.Geometry.Evaluation
{
    /// <summary>
    /// Vertex renumbering applied to the output mesh.
    /// </summary>
    enum NodeNumbering
    {
        None,
        Linear,         /* Sort the vertices in by x-coordinate. */
        CuthillMcKee    /* Sort the vertices according to Cuthill-McKee. */
    }
}
