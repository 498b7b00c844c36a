using System;

namespace OBBEBEX.One.Geometry
{
    /// <summary>
    /// A 4x4 transformation matrix in 3D space. Points and vectors are row vectors multiplied on
    /// the left (p' = p * M), so the translation is held in the fourth row (OffsetX, OffsetY,
    /// OffsetZ) and A * B applies A first, then B. Rotation angles are given in degrees.
    /// </summary>
    public class Matrix3D
    {
        /// <summary>
        /// Initializes a new identity matrix.
        /// </summary>
        public Matrix3D()
        {
            this.M11 = this.M22 = this.M33 = this.M44 = 1.0;
        }

        /// <summary>
        /// Initializes a new matrix from its sixteen elements, row by row.
        /// </summary>
        public Matrix3D(
            double m11, double m12, double m13, double m14,
            double m21, double m22, double m23, double m24,
            double m31, double m32, double m33, double m34,
            double offsetX, double offsetY, double offsetZ, double m44)
        {
            this.M11 = m11; this.M12 = m12; this.M13 = m13; this.M14 = m14;
            this.M21 = m21; this.M22 = m22; this.M23 = m23; this.M24 = m24;
            this.M31 = m31; this.M32 = m32; this.M33 = m33; this.M34 = m34;
            this.OffsetX = offsetX; this.OffsetY = offsetY; this.OffsetZ = offsetZ; this.M44 = m44;
        }

        /// <summary>
        /// Initializes a new matrix from a 4x4 array, element [i, j] giving row i + 1, column j + 1.
        /// </summary>
        public Matrix3D(double[,] m)
            : this(
                m[0, 0], m[0, 1], m[0, 2], m[0, 3],
                m[1, 0], m[1, 1], m[1, 2], m[1, 3],
                m[2, 0], m[2, 1], m[2, 2], m[2, 3],
                m[3, 0], m[3, 1], m[3, 2], m[3, 3])
        {
        }

        public double M11 { get; set; }
        public double M12 { get; set; }
        public double M13 { get; set; }
        public double M14 { get; set; }
        public double M21 { get; set; }
        public double M22 { get; set; }
        public double M23 { get; set; }
        public double M24 { get; set; }
        public double M31 { get; set; }
        public double M32 { get; set; }
        public double M33 { get; set; }
        public double M34 { get; set; }
        public double OffsetX { get; set; }
        public double OffsetY { get; set; }
        public double OffsetZ { get; set; }
        public double M44 { get; set; }

        /// <summary>
        /// Element at zero-based row and column; row 3 holds OffsetX, OffsetY, OffsetZ and M44.
        /// </summary>
        public double this[int row, int column]
        {
            get
            {
                return this.ToArray()[row * 4 + column];
            }
        }

        /// <summary>
        /// A new identity matrix.
        /// </summary>
        public static Matrix3D Identity => new Matrix3D();

        public bool IsIdentity =>
            this.M11 == 1 && this.M12 == 0 && this.M13 == 0 && this.M14 == 0 &&
            this.M21 == 0 && this.M22 == 1 && this.M23 == 0 && this.M24 == 0 &&
            this.M31 == 0 && this.M32 == 0 && this.M33 == 1 && this.M34 == 0 &&
            this.OffsetX == 0 && this.OffsetY == 0 && this.OffsetZ == 0 && this.M44 == 1;

        /// <summary>
        /// Determinant of the full 4x4 matrix.
        /// </summary>
        public double Determinant
        {
            get
            {
                double[] a = this.ToArray();
                double[] inv = new double[16];
                return Invert4x4(a, inv);
            }
        }

        /// <summary>
        /// A matrix translating by (x, y, z).
        /// </summary>
        public static Matrix3D Translation(double x, double y, double z)
        {
            return new Matrix3D { OffsetX = x, OffsetY = y, OffsetZ = z };
        }

        /// <summary>
        /// A matrix translating by the vector.
        /// </summary>
        public static Matrix3D Translation(Vector3D offset)
        {
            return Translation(offset.X, offset.Y, offset.Z);
        }

        /// <summary>
        /// A matrix scaling each axis about the origin.
        /// </summary>
        public static Matrix3D Scaling(double x, double y, double z)
        {
            return new Matrix3D { M11 = x, M22 = y, M33 = z };
        }

        /// <summary>
        /// A rotation about the origin.
        /// </summary>
        public static Matrix3D Rotation(Quaternion q)
        {
            double x2 = q.X + q.X, y2 = q.Y + q.Y, z2 = q.Z + q.Z;
            double xx = q.X * x2, xy = q.X * y2, xz = q.X * z2;
            double yy = q.Y * y2, yz = q.Y * z2, zz = q.Z * z2;
            double wx = q.W * x2, wy = q.W * y2, wz = q.W * z2;
            return new Matrix3D(
                1.0 - (yy + zz), xy + wz, xz - wy, 0,
                xy - wz, 1.0 - (xx + zz), yz + wx, 0,
                xz + wy, yz - wx, 1.0 - (xx + yy), 0,
                0, 0, 0, 1);
        }

        /// <summary>
        /// A rotation about the center point.
        /// </summary>
        public static Matrix3D Rotation(Quaternion q, Point3D center)
        {
            return Translation(-center.X, -center.Y, -center.Z) * Rotation(q) * Translation(center.X, center.Y, center.Z);
        }

        /// <summary>
        /// A rotation by angleInDegrees about the axis through the center point.
        /// </summary>
        public static Matrix3D Rotation(Vector3D axis, double angleInDegrees, Point3D center)
        {
            return Rotation(new Quaternion(axis, angleInDegrees), center);
        }

        /// <summary>
        /// A matrix whose first three rows are the vectors x, y and z and whose fourth row is the
        /// offset, so that it maps the unit axes to x, y and z and the origin to offset.
        /// </summary>
        public static Matrix3D FromVectorsAndOffset(Vector3D x, Vector3D y, Vector3D z, Vector3D offset)
        {
            return new Matrix3D(
                x.X, x.Y, x.Z, 0,
                y.X, y.Y, y.Z, 0,
                z.X, z.Y, z.Z, 0,
                offset.X, offset.Y, offset.Z, 1);
        }

        /// <summary>
        /// Returns the inverse of this matrix. Throws when the matrix is singular.
        /// </summary>
        public Matrix3D Inverse()
        {
            double[] inv = new double[16];
            double det = Invert4x4(this.ToArray(), inv);
            if (det == 0 || double.IsNaN(det))
            {
                throw new InvalidOperationException("The matrix is not invertible.");
            }

            return FromArray(inv);
        }

        /// <summary>
        /// Transforms a point, translation included.
        /// </summary>
        public Point3D Transform(Point3D p)
        {
            double x = p.X * this.M11 + p.Y * this.M21 + p.Z * this.M31 + this.OffsetX;
            double y = p.X * this.M12 + p.Y * this.M22 + p.Z * this.M32 + this.OffsetY;
            double z = p.X * this.M13 + p.Y * this.M23 + p.Z * this.M33 + this.OffsetZ;
            double w = p.X * this.M14 + p.Y * this.M24 + p.Z * this.M34 + this.M44;
            if (w != 1.0)
            {
                x /= w;
                y /= w;
                z /= w;
            }

            return new Point3D(x, y, z);
        }

        /// <summary>
        /// Transforms a vector, translation left out.
        /// </summary>
        public Vector3D Transform(Vector3D v)
        {
            return new Vector3D(
                v.X * this.M11 + v.Y * this.M21 + v.Z * this.M31,
                v.X * this.M12 + v.Y * this.M22 + v.Z * this.M32,
                v.X * this.M13 + v.Y * this.M23 + v.Z * this.M33);
        }

        /// <summary>
        /// Product a * b: a transform applying a first, then b.
        /// </summary>
        public static Matrix3D operator *(Matrix3D a, Matrix3D b)
        {
            double[] x = a.ToArray();
            double[] y = b.ToArray();
            double[] r = new double[16];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    double s = 0;
                    for (int k = 0; k < 4; k++)
                    {
                        s += x[i * 4 + k] * y[k * 4 + j];
                    }

                    r[i * 4 + j] = s;
                }
            }

            return FromArray(r);
        }

        public override string ToString()
        {
            return string.Join(",", Array.ConvertAll(this.ToArray(), d => d.ToString(System.Globalization.CultureInfo.InvariantCulture)));
        }

        private double[] ToArray()
        {
            return new[]
            {
                this.M11, this.M12, this.M13, this.M14,
                this.M21, this.M22, this.M23, this.M24,
                this.M31, this.M32, this.M33, this.M34,
                this.OffsetX, this.OffsetY, this.OffsetZ, this.M44,
            };
        }

        private static Matrix3D FromArray(double[] r)
        {
            return new Matrix3D(r[0], r[1], r[2], r[3], r[4], r[5], r[6], r[7], r[8], r[9], r[10], r[11], r[12], r[13], r[14], r[15]);
        }

        /// <summary>
        /// Inverts the row-major 4x4 matrix m into inv by cofactors and returns the determinant.
        /// </summary>
        private static double Invert4x4(double[] m, double[] inv)
        {
            inv[0] = m[5] * m[10] * m[15] - m[5] * m[11] * m[14] - m[9] * m[6] * m[15] + m[9] * m[7] * m[14] + m[13] * m[6] * m[11] - m[13] * m[7] * m[10];
            inv[4] = -m[4] * m[10] * m[15] + m[4] * m[11] * m[14] + m[8] * m[6] * m[15] - m[8] * m[7] * m[14] - m[12] * m[6] * m[11] + m[12] * m[7] * m[10];
            inv[8] = m[4] * m[9] * m[15] - m[4] * m[11] * m[13] - m[8] * m[5] * m[15] + m[8] * m[7] * m[13] + m[12] * m[5] * m[11] - m[12] * m[7] * m[9];
            inv[12] = -m[4] * m[9] * m[14] + m[4] * m[10] * m[13] + m[8] * m[5] * m[14] - m[8] * m[6] * m[13] - m[12] * m[5] * m[10] + m[12] * m[6] * m[9];
            inv[1] = -m[1] * m[10] * m[15] + m[1] * m[11] * m[14] + m[9] * m[2] * m[15] - m[9] * m[3] * m[14] - m[13] * m[2] * m[11] + m[13] * m[3] * m[10];
            inv[5] = m[0] * m[10] * m[15] - m[0] * m[11] * m[14] - m[8] * m[2] * m[15] + m[8] * m[3] * m[14] + m[12] * m[2] * m[11] - m[12] * m[3] * m[10];
            inv[9] = -m[0] * m[9] * m[15] + m[0] * m[11] * m[13] + m[8] * m[1] * m[15] - m[8] * m[3] * m[13] - m[12] * m[1] * m[11] + m[12] * m[3] * m[9];
            inv[13] = m[0] * m[9] * m[14] - m[0] * m[10] * m[13] - m[8] * m[1] * m[14] + m[8] * m[2] * m[13] + m[12] * m[1] * m[10] - m[12] * m[2] * m[9];
            inv[2] = m[1] * m[6] * m[15] - m[1] * m[7] * m[14] - m[5] * m[2] * m[15] + m[5] * m[3] * m[14] + m[13] * m[2] * m[7] - m[13] * m[3] * m[6];
            inv[6] = -m[0] * m[6] * m[15] + m[0] * m[7] * m[14] + m[4] * m[2] * m[15] - m[4] * m[3] * m[14] - m[12] * m[2] * m[7] + m[12] * m[3] * m[6];
            inv[10] = m[0] * m[5] * m[15] - m[0] * m[7] * m[13] - m[4] * m[1] * m[15] + m[4] * m[3] * m[13] + m[12] * m[1] * m[7] - m[12] * m[3] * m[5];
            inv[14] = -m[0] * m[5] * m[14] + m[0] * m[6] * m[13] + m[4] * m[1] * m[14] - m[4] * m[2] * m[13] - m[12] * m[1] * m[6] + m[12] * m[2] * m[5];
            inv[3] = -m[1] * m[6] * m[11] + m[1] * m[7] * m[10] + m[5] * m[2] * m[11] - m[5] * m[3] * m[10] - m[9] * m[2] * m[7] + m[9] * m[3] * m[6];
            inv[7] = m[0] * m[6] * m[11] - m[0] * m[7] * m[10] - m[4] * m[2] * m[11] + m[4] * m[3] * m[10] + m[8] * m[2] * m[7] - m[8] * m[3] * m[6];
            inv[11] = -m[0] * m[5] * m[11] + m[0] * m[7] * m[9] + m[4] * m[1] * m[11] - m[4] * m[3] * m[9] - m[8] * m[1] * m[7] + m[8] * m[3] * m[5];
            inv[15] = m[0] * m[5] * m[10] - m[0] * m[6] * m[9] - m[4] * m[1] * m[10] + m[4] * m[2] * m[9] + m[8] * m[1] * m[6] - m[8] * m[2] * m[5];

            double det = m[0] * inv[0] + m[1] * inv[4] + m[2] * inv[8] + m[3] * inv[12];
            if (det != 0)
            {
                for (int i = 0; i < 16; i++)
                {
                    inv[i] /= det;
                }
            }

            return det;
        }
    }
}
