/*
 * Bounds that cannot change after the constructor sets them.
 */
namespace OBBEBEX.Belvara.Commons.Geometry.Evaluation.Geometry {
    /// <summary>
    /// An axis-aligned rectangle, the bounds of a polygon.
    /// </summary>
    public class Rectangle {
        /// <summary>
        /// Arguments go left, bottom, right, top, not x, y, width, height, and nothing checks that
        /// left &lt;= right or bottom &lt;= top.
        /// </summary>
        public Rectangle(double left, double bottom, double right, double top) {
            this.Left = left;
            this.Bottom = bottom;
            this.Right = right;
            this.Top = top;
        }

        public double Left { get; }

        public double Bottom { get; }

        public double Right { get; }

        public double Top { get; }
    }
}
