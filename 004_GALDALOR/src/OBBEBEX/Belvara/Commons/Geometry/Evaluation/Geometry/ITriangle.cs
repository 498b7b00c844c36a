namespace OBBEBEX.Belvara.Commons.Geometry.Evaluation.Geometry {
    /// <summary>
    /// Interface for triangles.
    /// </summary>
    public interface ITriangle {
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        int ID { get; set; }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        int Label { get; set; }

        /// <summary>
        /// Gets or sets the area.
        /// </summary>
        double Area { get; set; }

        /// <summary>
        /// The i'th vertex.
        /// </summary>
        Vertex GetVertex(int index);

        /// <summary>
        /// The i'th vertex ID.
        /// </summary>
        int GetVertexID(int index);

        /// <summary>
        /// The i'th triangle neighbor.
        /// </summary>
        ITriangle GetNeighbor(int index);

        /// <summary>
        /// The i'th triangle neighbors ID.
        /// </summary>
        int GetNeighborID(int index);

        /// <summary>
        /// The i'th segment.
        /// </summary>
        ISegment GetSegment(int index);
    }
}
