using System;

namespace OBBEBEX.One.Geometry
{
    /// <summary>
    /// An axis-aligned rectangle in 2D space between the corner P1 (smallest coordinates) and the
    /// corner P2 (largest coordinates). The empty rectangle has P1 at +infinity and P2 at -infinity.
    /// </summary>
    public struct Rectangle
    {
        /// <summary>
        /// The rectangle that holds nothing.
        /// </summary>
        public static Rectangle Empty
        {
            get
            {
                Rectangle r = default(Rectangle);
                r.P1 = new Point(double.PositiveInfinity, double.PositiveInfinity);
                r.P2 = new Point(double.NegativeInfinity, double.NegativeInfinity);
                return r;
            }
        }

        /// <summary>
        /// The corner with the smallest coordinates.
        /// </summary>
        public Point P1 { get; private set; }

        /// <summary>
        /// The corner with the largest coordinates.
        /// </summary>
        public Point P2 { get; private set; }

        public bool IsEmpty => this.P1.X > this.P2.X || this.P1.Y > this.P2.Y;

        /// <summary>
        /// Grows the rectangle to hold the point.
        /// </summary>
        public static void Union(ref Rectangle rect, Point p)
        {
            rect.P1 = new Point(Math.Min(rect.P1.X, p.X), Math.Min(rect.P1.Y, p.Y));
            rect.P2 = new Point(Math.Max(rect.P2.X, p.X), Math.Max(rect.P2.Y, p.Y));
        }

        /// <summary>
        /// Grows the rectangle to hold the other rectangle.
        /// </summary>
        public static void Union(ref Rectangle rect, Rectangle other)
        {
            if (other.IsEmpty)
            {
                return;
            }

            Union(ref rect, other.P1);
            Union(ref rect, other.P2);
        }

        /// <summary>
        /// The smallest rectangle holding both rectangles.
        /// </summary>
        public static Rectangle Union(Rectangle a, Rectangle b)
        {
            Union(ref a, b);
            return a;
        }
    }
}
