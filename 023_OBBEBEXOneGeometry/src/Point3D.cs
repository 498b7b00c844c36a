using System;

namespace OBBEBEX.One.Geometry
{
    /// <summary>
    /// A position in 3D space.
    /// </summary>
    public struct Point3D : IEquatable<Point3D>, IFormattable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Point3D"/> struct.
        /// </summary>
        public Point3D(double x, double y, double z)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
        }

        public static Point3D Origin => new Point3D(0, 0, 0);

        /// <summary>
        /// A point with all coordinates NaN, marking "no value".
        /// </summary>
        public static Point3D Undefined => new Point3D(double.NaN, double.NaN, double.NaN);

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        /// <summary>
        /// True when any coordinate is NaN.
        /// </summary>
        public static bool IsUndefined(Point3D p)
        {
            return double.IsNaN(p.X) || double.IsNaN(p.Y) || double.IsNaN(p.Z);
        }

        /// <summary>
        /// Linear interpolation: returns a at t = 0 and b at t = 1.
        /// </summary>
        public static Point3D Interpolate(ref Point3D a, ref Point3D b, double t)
        {
            return new Point3D(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t, a.Z + (b.Z - a.Z) * t);
        }

        public double DistanceTo(Point3D other)
        {
            return (other - this).Length;
        }

        public static Point3D operator +(Point3D p, Vector3D v) => new Point3D(p.X + v.X, p.Y + v.Y, p.Z + v.Z);

        public static Point3D operator -(Point3D p, Vector3D v) => new Point3D(p.X - v.X, p.Y - v.Y, p.Z - v.Z);

        public static Vector3D operator -(Point3D a, Point3D b) => new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);

        /// <summary>
        /// Transforms the point with the matrix, row vector convention.
        /// </summary>
        public static Point3D operator *(Point3D p, Matrix3D m) => m.Transform(p);

        public static bool operator ==(Point3D a, Point3D b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z;

        public static bool operator !=(Point3D a, Point3D b) => !(a == b);

        public static explicit operator Vector3D(Point3D p) => new Vector3D(p.X, p.Y, p.Z);

        public bool Equals(Point3D other) => this == other;

        public override bool Equals(object obj) => obj is Point3D p && this == p;

        public override int GetHashCode() => HashCode.Combine(this.X, this.Y, this.Z);

        public override string ToString() => FormattableString.Invariant($"{this.X},{this.Y},{this.Z}");

        /// <summary>
        /// The coordinates, each in the given format, separated by commas.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            return string.Join(",", this.X.ToString(format, formatProvider), this.Y.ToString(format, formatProvider), this.Z.ToString(format, formatProvider));
        }
    }
}
