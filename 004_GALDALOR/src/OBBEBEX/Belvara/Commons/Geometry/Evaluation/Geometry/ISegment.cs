namespace OBBEBEX.Belvara.Commons.Geometry.Evaluation.Geometry {
    /// <summary>
    /// Interface for segments.
    /// </summary>
    public interface ISegment : IEdge {
        /// <summary>
        /// The i'th vertex.
        /// </summary>
        Vertex GetVertex(int index);

        /// <summary>
        /// The i'th neighbor triangle.
        /// </summary>
        ITriangle GetTriangle(int index);
    }
}
