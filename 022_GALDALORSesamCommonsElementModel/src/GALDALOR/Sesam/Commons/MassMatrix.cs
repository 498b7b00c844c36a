using System;
using System.Linq;
using Melvenix = GALDALOR.Sesam.Commons.ElementModel;
using OBBEBEX.One.Geometry;

using GALDALOR.Commons.Mathematics;

using Basic = OBBEBEX.Belvara.Commons.ElementModel;

namespace GALDALOR.Sesam.Commons
{
    /// <summary>
    /// Builds 6x6 transforms for rigid-body quantities from a 3x3 rotation with offset, so mass
    /// matrices can be moved between coordinate systems.
    /// </summary>
    public class CoordinateLinearMatrixTransform
    {
        public CoordinateLinearMatrixTransform(Matrix3D t)
        {
            Matrix m = new Matrix(3, 3);

            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    // Stores the transpose of the Matrix3D rotation part, so m maps in the
                    // opposite direction to t's row layout.
                    m[i, j] = t[j, i];
                }
            }

            Vector3D r = new Vector3D(t.OffsetX, t.OffsetY, t.OffsetZ);

            // Skew-symmetric cross-product matrix of the offset r, times m, gives the coupling
            // block between translation and rotation.
            Matrix rtTilde = new Matrix(3, 3) { [0, 0] = 0, [0, 1] = -r.Z, [0, 2] = r.Y, [1, 0] = r.Z, [1, 1] = 0, [1, 2] = -r.X, [2, 0] = -r.Y, [2, 1] = r.X, [2, 2] = 0 } * m;

            // Determinant of m by the rule of Sarrus: +1 for a proper rotation, -1 for a
            // reflection, which flips the sign of the rotational (pseudo-vector) blocks.
            double d = m[0, 0] * m[1, 1] * m[2, 2] + m[0, 2] * m[1, 0] * m[2, 1] + m[0, 1] * m[1, 2] * m[2, 0] -
                m[0, 2] * m[1, 1] * m[2, 0] - m[0, 0] * m[1, 2] * m[2, 1] - m[0, 1] * m[1, 0] * m[2, 2];

            I = new Matrix(6, 6);
            J = new Matrix(6, 6);

            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    I[i, j] = m[i, j];
                    I[i + 3, j + 3] = m[i, j] * d;
                    I[i, j + 3] = rtTilde[i, j] * d;

                    J[i, j] = m[i, j];
                    J[i + 3, j + 3] = m[i, j] * d;
                    J[i + 3, j] = rtTilde[i, j];
                }
            }

            // Iinv is taken as J transposed, not as an inverse of I; this holds only while m is
            // orthonormal.
            Iinv = J.Transpose();
        }

        public Matrix I { get; private set; }
        public Matrix Iinv { get; private set; }
        public Matrix J { get; private set; }

        /// <summary>
        /// Computes J * m * Iinv on a clone, so the result keeps the runtime type of the input and
        /// the input itself is left unchanged.
        /// </summary>
        public T Transform<T>(T m)
            where T : Matrix
        {
            T copy = (T)(object)m.Clone();
            copy.CopyValues(J * (Matrix)m * Iinv);

            return copy;
        }

        public MassMatrix Transform(MassMatrix m)
        {
            // Goes through the full 6x6 form, so the centre of gravity comes back from the
            // coupling terms and not from the CenterOfGravity property.
            return MassMatrix.FromMatrix(J * m.ToMatrix() * Iinv);
        }
    }
    /// <summary>
    /// Rigid-body mass properties. Mass is in tonnes; Ix..Iyz are the raw tensor entries, and the
    /// gyration and centrifugal properties derive from them and from the centre of gravity.
    /// </summary>
    public class MassMatrix
    {
        private Point3D centerOfGravity;

        public MassMatrix()
        { }

        public MassMatrix(double mass, Point3D centerOfGravity,
            double radiusOfGyrationX = 0, double radiusOfGyrationY = 0, double radiusOfGyrationZ = 0,
            double centrifugalMomentXY = 0, double centrifugalMomentXZ = 0, double centrifugalMomentYZ = 0)
        {
            Mass = mass;
            CenterOfGravity = centerOfGravity;
            RadiusOfGyrationX = radiusOfGyrationX;
            RadiusOfGyrationY = radiusOfGyrationY;
            RadiusOfGyrationZ = radiusOfGyrationZ;
            CentrifugalMomentXY = centrifugalMomentXY;
            CentrifugalMomentXZ = centrifugalMomentXZ;
            CentrifugalMomentYZ = centrifugalMomentYZ;
        }

        public Point3D CenterOfGravity
        {
            get { return centerOfGravity; }
            set { centerOfGravity = value; }
        }

        /// <summary>
        /// Centrifugal moment of mass around coordinate axes through CoG.
        /// </summary>
        public double CentrifugalMomentAroundCenterOfGravityXY
        {
            // Adds the parallel-axis term to Ixy/Mass. Example: Ixy=20, Mass=10, CoG (1,2,0) gives
            // 2 + 2 = 4. Zero mass returns 0 rather than dividing.
            get { return Mass.Equals(0) ? 0 : Ixy / Mass + centerOfGravity.X * centerOfGravity.Y; }
            // Inverse of the getter, so this must be set after Mass and CenterOfGravity, or the
            // stored Ixy will be wrong.
            set { Ixy = (value - centerOfGravity.X * centerOfGravity.Y) * Mass; }
        }

        /// <summary>
        /// Centrifugal moment of mass around coordinate axes through CoG.
        /// </summary>
        public double CentrifugalMomentAroundCenterOfGravityXZ
        {
            get { return Mass.Equals(0) ? 0 : Ixz / Mass + centerOfGravity.X * centerOfGravity.Z; }
            set { Ixz = (value - centerOfGravity.X * centerOfGravity.Z) * Mass; }
        }

        /// <summary>
        /// Centrifugal moment of mass around coordinate axes through CoG.
        /// </summary>
        public double CentrifugalMomentAroundCenterOfGravityYZ
        {
            get { return Mass.Equals(0) ? 0 : Iyz / Mass + centerOfGravity.Y * centerOfGravity.Z; }
            set { Iyz = (value - centerOfGravity.Y * centerOfGravity.Z) * Mass; }
        }

        /// <summary>
        /// Centrifugal moment of mass around coordinate axes through CoG.
        /// </summary>
        public double CentrifugalMomentXY
        {
            // Specific centrifugal moment, Ixy per unit mass, with no shift of the CoG.
            get { return Mass.Equals(0) ? 0 : Ixy / Mass; }
            set { Ixy = value * Mass; }
        }

        /// <summary>
        /// Centrifugal moment of mass around coordinate axes through CoG.
        /// </summary>
        public double CentrifugalMomentXZ
        {
            get { return Mass.Equals(0) ? 0 : Ixz / Mass; }
            set { Ixz = value * Mass; }
        }

        /// <summary>
        /// Centrifugal moment of mass around coordinate axes through CoG.
        /// </summary>
        public double CentrifugalMomentYZ
        {
            get { return Mass.Equals(0) ? 0 : Iyz / Mass; }
            set { Iyz = value * Mass; }
        }

        /// <summary>
        /// Moment of inertia calculated around coordinate axes through CoG.
        /// mass moment inertia (MMI)
        /// </summary>
        public double Ix { get; set; }

        /// <summary>
        /// Moment of Inertia about coordinate axes through CoG
        /// </summary>
        public double Ixy { get; set; }

        /// <summary>
        /// Moment of Inertia about coordinate axes through CoG
        /// </summary>
        public double Ixz { get; set; }

        /// <summary>
        /// Moment of inertia calculated around coordinate axes through CoG.
        /// mass moment inertia (MMI)
        /// </summary>
        public double Iy { get; set; }

        /// <summary>
        /// Moment of Inertia about coordinate axes through CoG
        /// </summary>
        public double Iyz { get; set; }

        /// <summary>
        /// Moment of inertia calculated around coordinate axes through CoG.
        /// mass moment inertia (MMI)
        /// </summary>
        public double Iz { get; set; }

        /// <summary>
        /// In tonnes.
        /// </summary>
        public double Mass { get; set; }

        /// <summary>
        /// Radius of gyration around coordinate axes through CoG.
        /// </summary>
        public double RadiusOfGyrationAroundCenterOfGravityX
        {
            get { return Mass.Equals(0) ? 0 : System.Math.Sqrt(Ix / Mass + centerOfGravity.X * centerOfGravity.X); }
            // Setter stores Ix = (k^2 - cx^2) * Mass; set CoG and Mass first. Example: k=3, cx=1,
            // Mass=2 gives Ix=16.
            set { Ix = (value * value - centerOfGravity.X * centerOfGravity.X) * Mass; }
        }

        /// <summary>
        /// Radius of gyration around coordinate axes through CoG.
        /// </summary>
        public double RadiusOfGyrationAroundCenterOfGravityY
        {
            get { return Mass.Equals(0) ? 0 : System.Math.Sqrt(Iy / Mass + centerOfGravity.Y * centerOfGravity.Y); }
            set { Iy = (value * value - centerOfGravity.Y * centerOfGravity.Y) * Mass; }
        }

        /// <summary>
        /// Radius of gyration around coordinate axes through CoG.
        /// </summary>
        public double RadiusOfGyrationAroundCenterOfGravityZ
        {
            get { return Mass.Equals(0) ? 0 : System.Math.Sqrt(Iz / Mass + centerOfGravity.Z * centerOfGravity.Z); }
            set { Iz = (value * value - centerOfGravity.Z * centerOfGravity.Z) * Mass; }
        }

        /// <summary>
        /// Radius of gyration around coordinate axes through CoG.
        /// </summary>
        public double RadiusOfGyrationX
        {
            // Signed radius: sqrt(|Ix/Mass|) keeps the sign of Ix, so a negative inertia survives
            // a round trip. Example: Ix=-8, Mass=2 gives -2.
            get { return Mass.Equals(0) ? 0 : System.Math.Sqrt(System.Math.Abs(Ix / Mass)) * System.Math.Sign(Ix); }
            // Squares the value but keeps its sign, the inverse of the getter. Example: -2 with
            // Mass 2 gives Ix=-8.
            set { Ix = value * value * Mass * System.Math.Sign(value); }
        }

        /// <summary>
        /// Radius of gyration around coordinate axes through CoG.
        /// </summary>
        public double RadiusOfGyrationY
        {
            get { return Mass.Equals(0) ? 0 : System.Math.Sqrt(System.Math.Abs(Iy / Mass)) * System.Math.Sign(Iy); }
            set { Iy = value * value * Mass * System.Math.Sign(value); }
        }

        /// <summary>
        /// Radius of gyration around coordinate axes through CoG.
        /// </summary>
        public double RadiusOfGyrationZ
        {
            get { return Mass.Equals(0) ? 0 : System.Math.Sqrt(System.Math.Abs(Iz / Mass)) * System.Math.Sign(Iz); }
            set { Iz = value * value * Mass * System.Math.Sign(value); }
        }

        /// <summary>
        /// Specific product of inertia around coordinate axes through CoG.
        /// </summary>
        public double SpecificProductOfInertiaRadiusAroundCenterOfGravityXY
        {
            // Signed square root of the centrifugal moment, so a negative product still maps to a
            // real radius.
            get { return System.Math.Sqrt(System.Math.Abs(CentrifugalMomentAroundCenterOfGravityXY)) * System.Math.Sign(CentrifugalMomentAroundCenterOfGravityXY); }
            set { CentrifugalMomentAroundCenterOfGravityXY = value * value * System.Math.Sign(value); }
        }

        /// <summary>
        /// Product of inertia around coordinate axes through CoG.
        /// </summary>
        public double SpecificProductOfInertiaRadiusAroundCenterOfGravityXZ
        {
            get { return System.Math.Sqrt(System.Math.Abs(CentrifugalMomentAroundCenterOfGravityXZ)) * System.Math.Sign(CentrifugalMomentAroundCenterOfGravityXZ); }
            set { CentrifugalMomentAroundCenterOfGravityXZ = value * value * System.Math.Sign(value); }
        }

        /// <summary>
        /// Specific product of inertia around coordinate axes through CoG.
        /// </summary>
        public double SpecificProductOfInertiaRadiusAroundCenterOfGravityYZ
        {
            get { return System.Math.Sqrt(System.Math.Abs(CentrifugalMomentAroundCenterOfGravityYZ)) * System.Math.Sign(CentrifugalMomentAroundCenterOfGravityYZ); }
            set { CentrifugalMomentAroundCenterOfGravityYZ = value * value * System.Math.Sign(value); }
        }

        /// <summary>
        /// Specific product of inertia around coordinate axes through CoG.
        /// </summary>
        public double SpecificProductOfInertiaRadiusXY
        {
            get { return System.Math.Sqrt(System.Math.Abs(CentrifugalMomentXY)) * System.Math.Sign(CentrifugalMomentXY); }
            set { CentrifugalMomentXY = value * value * System.Math.Sign(value); }
        }

        /// <summary>
        /// Specific product of inertia around coordinate axes through CoG.
        /// </summary>
        public double SpecificProductOfInertiaRadiusXZ
        {
            get { return System.Math.Sqrt(System.Math.Abs(CentrifugalMomentXZ)) * System.Math.Sign(CentrifugalMomentXZ); }
            set { CentrifugalMomentXZ = value * value * System.Math.Sign(value); }
        }

        /// <summary>
        /// Specific product of inertia around coordinate axes through CoG.
        /// </summary>
        public double SpecificProductOfInertiaRadiusYZ
        {
            get { return System.Math.Sqrt(System.Math.Abs(CentrifugalMomentYZ)) * System.Math.Sign(CentrifugalMomentYZ); }
            set { CentrifugalMomentYZ = value * value * System.Math.Sign(value); }
        }

        /// <summary>
        /// Construct a mass matrix from arrays.
        /// </summary>
        /// <param name="diagonal">The diagonal array: [mass, Ix, Iy, Iz]</param>
        public static MassMatrix FromArray(double[] diagonal)
        {
            // The array lists the 6x6 diagonal by degree of freedom. Index 0 is mass, indices 1
            // and 2 are ignored, and 3-5 are Ix, Iy, Iz; the CoG stays at its default value.
            if (diagonal.Length > 6)
                throw new ArgumentException("Unsupported degrees of freedom.", "diagonal");

            MassMatrix m = new MassMatrix();

            if (diagonal.Length > 0)
                m.Mass = diagonal[0];

            if (diagonal.Length > 3)
                m.Ix = diagonal[3];

            if (diagonal.Length > 4)
                m.Iy = diagonal[4];

            if (diagonal.Length > 5)
                m.Iz = diagonal[5];

            return m;
        }

        public static MassMatrix FromMatrix(Matrix m)
        {
            MassMatrix mass = new MassMatrix
            {
                Mass = m[0, 0],
                Ix = m[3, 3],
                Iy = m[4, 4],
                Iz = m[5, 5],
                Ixy = m[3, 4],
                Ixz = m[3, 5],
                Iyz = m[4, 5]
            };

            // Reads the CoG back from the coupling terms written by ToMatrix: m[1,5]=M*x,
            // m[2,3]=M*y, m[0,4]=M*z. With zero mass the CoG is left at its default value.
            if (!m[0, 0].Equals(0))
                mass.CenterOfGravity = new Point3D(m[1, 5] / m[0, 0], m[2, 3] / m[0, 0], m[0, 4] / m[0, 0]);

            return mass;
        }

        /// <summary>
        /// Construct a mass matrix from arrays.
        /// </summary>
        /// <param name="m">The full m: [dof, dof]</param>
        public static MassMatrix FromMatrix(double[,] m)
        {
            // Only a full 6x6 array is accepted; any other shape throws before the array is
            // indexed.
            if (m.GetLength(0) != 6 || m.GetLength(1) != 6)
                throw new System.ArgumentException("The array should have dimension 6x6", "m");

            MassMatrix mass = new MassMatrix
            {
                Mass = m[0, 0],
                Ix = m[3, 3],
                Iy = m[4, 4],
                Iz = m[5, 5],
                Ixy = m[3, 4],
                Ixz = m[3, 5],
                Iyz = m[4, 5]
            };

            if (!m[0, 0].Equals(0))
                mass.CenterOfGravity = new Point3D(m[1, 5] / m[0, 0], m[2, 3] / m[0, 0], m[0, 4] / m[0, 0]);

            return mass;
        }

        public static MassMatrix operator +(MassMatrix a, MassMatrix b)
        {
            double mass = a.Mass + b.Mass;
            // With zero total mass the divider becomes 1, so the CoG is the raw first-moment sum
            // instead of a division by zero.
            double divider = !mass.Equals(0) ? mass : 1;
            // Mass-weighted mean. Example: 2t at x=1 and 3t at x=6 gives (2+18)/5 = 4.
            double com_x = (a.Mass * a.CenterOfGravity.X + b.Mass * b.CenterOfGravity.X) / divider;
            double com_y = (a.Mass * a.CenterOfGravity.Y + b.Mass * b.CenterOfGravity.Y) / divider;
            double com_z = (a.Mass * a.CenterOfGravity.Z + b.Mass * b.CenterOfGravity.Z) / divider;

            MassMatrix sum = new MassMatrix
            {
                Mass = a.Mass + b.Mass,
                CenterOfGravity = new Point3D(com_x, com_y, com_z),
                Ix = a.Ix + b.Ix,
                Iy = a.Iy + b.Iy,
                Iz = a.Iz + b.Iz,
                Ixy = a.Ixy + b.Ixy,
                Ixz = a.Ixz + b.Ixz,
                Iyz = a.Iyz + b.Iyz,
            };

            return sum;
        }

        /// <summary>
        /// Subtracts the second mass matrix from the first mass matrix.
        /// </summary>
        public static MassMatrix operator -(MassMatrix a, MassMatrix b)
        {
            double mass = a.Mass - b.Mass;
            double divider = !mass.Equals(0) ? mass : 1;
            // Removes b's first moment from a's. Example: 5t at x=4 minus 2t at x=1 gives (20-2)/3
            // = 6.
            double com_x = (a.Mass * a.CenterOfGravity.X - b.Mass * b.CenterOfGravity.X) / divider;
            double com_y = (a.Mass * a.CenterOfGravity.Y - b.Mass * b.CenterOfGravity.Y) / divider;
            double com_z = (a.Mass * a.CenterOfGravity.Z - b.Mass * b.CenterOfGravity.Z) / divider;

            MassMatrix diff = new MassMatrix
            {
                Mass = a.Mass - b.Mass,
                CenterOfGravity = new Point3D(com_x, com_y, com_z),
                Ix = a.Ix - b.Ix,
                Iy = a.Iy - b.Iy,
                Iz = a.Iz - b.Iz,
                Ixy = a.Ixy - b.Ixy,
                Ixz = a.Ixz - b.Ixz,
                Iyz = a.Iyz - b.Iyz,
            };

            return diff;
        }

        public override string ToString()
        {
            return string.Format("{0:### ### ###} {1:0.#}", Mass, CenterOfGravity);
        }

        /// <summary>
        /// Sum the two mass matrices. The result overwrites the current one.
        /// </summary>
        public void Add(MassMatrix other)
        {
            // First moments are computed before Mass is overwritten; moving this after the
            // assignment would weight a by the new total.
            double com_x = Mass * CenterOfGravity.X + other.Mass * other.CenterOfGravity.X;
            double com_y = Mass * CenterOfGravity.Y + other.Mass * other.CenterOfGravity.Y;
            double com_z = Mass * CenterOfGravity.Z + other.Mass * other.CenterOfGravity.Z;
            double mass = Mass + other.Mass;
            this.Mass = mass;
            // Zero total mass resets the CoG to the default Point3D instead of dividing.
            CenterOfGravity = !mass.Equals(0) ? new Point3D(com_x / mass, com_y / mass, com_z / mass) : new Point3D();
            Ix += other.Ix;
            Iy += other.Iy;
            Iz += other.Iz;
            Ixy += other.Ixy;
            Ixz += other.Ixz;
            Iyz += other.Iyz;
        }

        /// <summary>
        /// Adds the mass matrix of a point to another.
        /// </summary>
        /// <param name="position">Position relative to coordinate system</param>
        /// <param name="pointMassMatrix">Point Mass Matrix relative to coordinate system</param>
        public void AddPointMass(Point3D position, MassMatrix pointMassMatrix)
        {
            Matrix3D transform = Matrix3D.Translation(position.X, position.Y, position.Z);
            // Moves the point mass by a pure translation so its CoG and inertias are expressed in
            // this object's system before they are added.
            MassMatrix transformed = pointMassMatrix.Transform(transform);
            Add(transformed);
        }

        /// <summary>
        /// Copy the instance.
        /// </summary>
        public MassMatrix Clone()
        {
            return new MassMatrix
            {
                Mass = Mass,
                CenterOfGravity = CenterOfGravity,
                Ix = Ix,
                Iy = Iy,
                Iz = Iz,
                Ixy = Ixy,
                Ixz = Ixz,
                Iyz = Iyz
            };
        }

        /// <summary>
        /// Convert MassMatrix to Matrix.
        /// The matrix has 6 rows and columns (dof).
        /// </summary>
        public Matrix ToMatrix()
        {
            Matrix m = new Matrix(6, 6);

            // Create diagonal mass matrix.
            m[1, 1] = m[2, 2] = m[0, 0] = Mass;

            // First moments of mass (coupling terms).
            m[0, 4] = m[4, 0] = Mass * CenterOfGravity.Z;
            // Coupling entries are Mass times the skew matrix of the CoG; FromMatrix reads x, y, z
            // back from m[1,5], m[2,3], m[0,4], so these positions must stay in step with it.
            m[1, 3] = m[3, 1] = -Mass * CenterOfGravity.Z;
            m[0, 5] = m[5, 0] = -Mass * CenterOfGravity.Y;
            m[2, 3] = m[3, 2] = Mass * CenterOfGravity.Y;
            m[1, 5] = m[5, 1] = Mass * CenterOfGravity.X;
            m[2, 4] = m[4, 2] = -Mass * CenterOfGravity.X;

            m[3, 3] = Ix;
            m[4, 4] = Iy;
            m[5, 5] = Iz;
            m[3, 4] = m[4, 3] = Ixy;  // Product of inertia tensor around y axis and x axis.
            m[3, 5] = m[5, 3] = Ixz;  // zx
            m[4, 5] = m[5, 4] = Iyz;  // zy

            return m;
        }

        /// <summary>
        /// Rotate and translate the mass matrix.
        /// </summary>
        /// <param name="transform">Transformation matrix.</param>
        public MassMatrix Transform(Matrix3D transform)
        {
            // Round-trips through the 6x6 form, so the CoG, the inertias and the products all
            // rotate and translate together.
            CoordinateLinearMatrixTransform cmt = new CoordinateLinearMatrixTransform(transform);
            Matrix rest = ToMatrix();

            return FromMatrix(cmt.Transform(rest));
        }

        /// <summary>
        /// http://en.wikipedia.org/wiki/Parallel_axis_theorem
        /// </summary>
        public void TranslateMomentsOfInertia(Vector3D translation, bool inverse = false)
        {
            Func<double, double> square = (double v) =>
            {
                return v * v;
            };
            double mass = Mass;
            // inverse negates the mass, so the same call removes a parallel-axis shift that was
            // added before.
            if (inverse) mass *= -1;

            double x = translation.X;
            double y = translation.Y;
            double z = translation.Z;

            // Parallel-axis term M(y^2+z^2). Example: M=2, translation (0,3,4) adds 50 to Ix.
            Ix += mass * (square(y) + square(z));
            Iy += mass * (square(x) + square(z));
            Iz += mass * (square(x) + square(y));

            // Products get -M*x*y, matching the sign of the off-diagonal tensor entries. Example:
            // M=2, x=1, y=3 adds -6.
            Ixy += mass * (-x * y);
            Ixz += mass * (-x * z);
            Iyz += mass * (-y * z);
        }

        /// <summary>
        /// Formats the mass matrix using the invariant culture.
        /// </summary>
        /// <param name="columnWidth">The number of characters.</param>
        /// <param name="format">Columns seperated by whitespace.</param>
        /// <returns>Formatted matrix in string format.</returns>
        public string FormatMatrixDetails(int columnWidth = 0, string format = null)
        {
            // The invariant culture keeps decimal separators fixed whatever the machine locale is.
            return (this.ToMatrix().ToString(columnWidth, format, System.Globalization.CultureInfo.InvariantCulture));
        }

    }
    public struct AxisAngle
    {
        private readonly double angle;
        private readonly Vector3D axis;
        public AxisAngle(Vector3D axis, double angle)
        {
            this.axis = axis;
            this.angle = angle;
        }
        public double Angle
        {
            get { return angle; }
        }

        public Vector3D Axis
        {
            get { return axis; }
        }

        public Matrix3D ToRotationMatrix()
        {
            // Rotation is about the origin, so the axis passes through (0,0,0) and no translation
            // is added.
            return Matrix3D.Rotation(Axis, Angle, Point3D.Origin);
        }
    }
    public struct SpatialConfiguration
    {
        public double Heel { get; set; }

        public double Trim { get; set; }

        public double Yaw { get; set; }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }
    }
}
