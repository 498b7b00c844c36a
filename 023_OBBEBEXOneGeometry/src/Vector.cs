/*
 * A mutable 2D displacement with component-wise addition, subtraction, negation and scaling by a
 * double on either side, each returning a new Vector.
 */
using System;

namespace OBBEBEX.One.Geometry
{
    /// <summary>
    /// A displacement in 2D space.
    /// </summary>
    public struct Vector
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Vector"/> struct.
        /// </summary>
        public Vector(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }

        /// <summary>
        /// Euclidean length; for (3, 4) it is sqrt(9 + 16) = 5.
        /// </summary>
        public double Length => Math.Sqrt(this.X * this.X + this.Y * this.Y);

        public static Vector operator +(Vector a, Vector b) => new Vector(a.X + b.X, a.Y + b.Y);

        public static Vector operator -(Vector a, Vector b) => new Vector(a.X - b.X, a.Y - b.Y);

        public static Vector operator -(Vector a) => new Vector(-a.X, -a.Y);

        public static Vector operator *(Vector a, double s) => new Vector(a.X * s, a.Y * s);

        /// <summary>
        /// Gives the same result as the other order, so 2 * v and v * 2 both double each component.
        /// </summary>
        public static Vector operator *(double s, Vector a) => new Vector(a.X * s, a.Y * s);
    }
}
