using System;

namespace OBBEBEX.One.Geometry
{
    /// <summary>
    /// A displacement in 3D space.
    /// </summary>
    public struct Vector3D : IEquatable<Vector3D>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Vector3D"/> struct.
        /// </summary>
        public Vector3D(double x, double y, double z)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
        }

        public static Vector3D UnitX => new Vector3D(1, 0, 0);

        public static Vector3D UnitY => new Vector3D(0, 1, 0);

        public static Vector3D UnitZ => new Vector3D(0, 0, 1);

        /// <summary>
        /// The zero vector.
        /// </summary>
        public static Vector3D Null => new Vector3D(0, 0, 0);

        /// <summary>
        /// A vector with all components NaN, marking "no value".
        /// </summary>
        public static Vector3D Undefined => new Vector3D(double.NaN, double.NaN, double.NaN);

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public double Length => Math.Sqrt(this.LengthSquared);

        public double LengthSquared => this.X * this.X + this.Y * this.Y + this.Z * this.Z;

        /// <summary>
        /// True when any component is NaN.
        /// </summary>
        public static bool IsUndefined(Vector3D v)
        {
            return double.IsNaN(v.X) || double.IsNaN(v.Y) || double.IsNaN(v.Z);
        }

        public static double DotProduct(Vector3D a, Vector3D b)
        {
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }

        public static Vector3D CrossProduct(Vector3D a, Vector3D b)
        {
            return new Vector3D(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        /// <summary>
        /// Angle between two vectors in degrees.
        /// </summary>
        public static double AngleBetween(Vector3D a, Vector3D b)
        {
            double cos = DotProduct(a, b) / (a.Length * b.Length);
            return Math.Acos(Math.Max(-1.0, Math.Min(1.0, cos))) * 180.0 / Math.PI;
        }

        /// <summary>
        /// Scales this vector to length one.
        /// </summary>
        public void Normalize()
        {
            double length = this.Length;
            this.X /= length;
            this.Y /= length;
            this.Z /= length;
        }

        /// <summary>
        /// Returns this vector scaled to length one.
        /// </summary>
        public Vector3D Normalized()
        {
            Vector3D v = this;
            v.Normalize();
            return v;
        }

        public static Vector3D operator +(Vector3D a, Vector3D b) => new Vector3D(a.X + b.X, a.Y + b.Y, a.Z + b.Z);

        public static Vector3D operator -(Vector3D a, Vector3D b) => new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);

        public static Vector3D operator -(Vector3D a) => new Vector3D(-a.X, -a.Y, -a.Z);

        public static Vector3D operator *(Vector3D a, double s) => new Vector3D(a.X * s, a.Y * s, a.Z * s);

        public static Vector3D operator *(double s, Vector3D a) => new Vector3D(a.X * s, a.Y * s, a.Z * s);

        public static Vector3D operator /(Vector3D a, double s) => new Vector3D(a.X / s, a.Y / s, a.Z / s);

        public static Point3D operator +(Vector3D a, Point3D p) => new Point3D(a.X + p.X, a.Y + p.Y, a.Z + p.Z);

        /// <summary>
        /// Transforms the vector with the matrix (no translation), row vector convention.
        /// </summary>
        public static Vector3D operator *(Vector3D v, Matrix3D m) => m.Transform(v);

        public static bool operator ==(Vector3D a, Vector3D b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z;

        public static bool operator !=(Vector3D a, Vector3D b) => !(a == b);

        public static explicit operator Point3D(Vector3D v) => new Point3D(v.X, v.Y, v.Z);

        public bool Equals(Vector3D other) => this == other;

        public override bool Equals(object obj) => obj is Vector3D v && this == v;

        public override int GetHashCode() => HashCode.Combine(this.X, this.Y, this.Z);

        public override string ToString() => FormattableString.Invariant($"{this.X},{this.Y},{this.Z}");
    }
}
