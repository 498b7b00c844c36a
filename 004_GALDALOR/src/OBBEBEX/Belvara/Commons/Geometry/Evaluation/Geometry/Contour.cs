using System.Collections.Generic;

namespace OBBEBEX.Belvara.Commons.Geometry.Evaluation.Geometry {
    /// <summary>
    /// A closed ring of vertices bounding a region or a hole.
    /// </summary>
    public class Contour {
        public Contour(IEnumerable<Vertex> points) {
            this.Points = new List<Vertex>(points);
        }

        /// <summary>
        /// Gets the vertices of the ring, in order.
        /// </summary>
        public List<Vertex> Points { get; }
    }
}
