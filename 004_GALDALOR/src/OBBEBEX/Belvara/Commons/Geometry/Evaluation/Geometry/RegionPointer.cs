namespace OBBEBEX.Belvara.Commons.Geometry.Evaluation.Geometry {
    /// <summary>
    /// A point inside a region of the polygon, with the label given to the region's triangles.
    /// </summary>
    public class RegionPointer {
        public RegionPointer(double x, double y, int id) {
            this.Point = new Point(x, y);
            this.ID = id;
        }

        public Point Point { get; }

        public int ID { get; }
    }
}
