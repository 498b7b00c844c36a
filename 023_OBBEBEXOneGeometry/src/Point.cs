using System;

namespace OBBEBEX.One.Geometry
{
    /// <summary>
    /// A position in 2D space.
    /// </summary>
    public struct Point
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Point"/> struct.
        /// </summary>
        public Point(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }

        /// <summary>
        /// A point with both coordinates NaN, marking "no value".
        /// </summary>
        public static Point Undefined => new Point(double.NaN, double.NaN);

        public double X { get; set; }

        public double Y { get; set; }

        public static Point operator +(Point p, Vector v) => new Point(p.X + v.X, p.Y + v.Y);

        public static Point operator -(Point p, Vector v) => new Point(p.X - v.X, p.Y - v.Y);

        public static Vector operator -(Point a, Point b) => new Vector(a.X - b.X, a.Y - b.Y);
    }
}
