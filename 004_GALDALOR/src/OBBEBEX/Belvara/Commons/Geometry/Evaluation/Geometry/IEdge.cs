namespace OBBEBEX.Belvara.Commons.Geometry.Evaluation.Geometry {
    /// <summary>
    /// Interface for edges.
    /// </summary>
    public interface IEdge {
        /// <summary>
        /// Gets the start point number.
        /// </summary>
        int P0 { get; }
        /// <summary>
        /// Gets the end point number.
        /// </summary>
        int P1 { get; }

        /// <summary>
        /// Gets the label.
        /// </summary>
        int Label { get; }
    }
}
