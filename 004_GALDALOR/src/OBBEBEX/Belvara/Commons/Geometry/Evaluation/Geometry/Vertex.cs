namespace OBBEBEX.Belvara.Commons.Geometry.Evaluation.Geometry {
    /// <summary>
    /// A vertex of the triangulation: a point the mesh is built on.
    /// </summary>
    public class Vertex : Point {
        public Vertex(double x, double y)
            : base(x, y) {
        }
    }
}
