using System;
using OBBEBEX.One.Geometry;

namespace GALDALOR.Sesam.Commons.Geometry.Evaluation
{
    /// <summary>
    /// Represents a plane and similar methods suitable for evaluation, see <see cref="Plane"/>
    /// </summary>
    public class OrientedPlane
    {
        /// <summary>
        /// Quaternion rotation angles are given in degrees, so the radians from Acos are converted.
        /// </summary>
        private const double RadToDeg = 180 / System.Math.PI;

        private readonly Matrix3D inputToGlobal;
        private readonly Matrix3D globalToInput;

        /// <summary>
        /// Create a new oriented plane using the specified transform to transform a normal plane at the
        /// origin pointing in the positive Z direction to the desired location and orientation.
        /// </summary>
        /// <param name="transform">Transformation to orient plane</param>
        public OrientedPlane(Matrix3D transform)
        {
            this.inputToGlobal = transform;
            // The matrix is inverted once here. The constructor's transform must be invertible.
            this.globalToInput = transform.Inverse();

            // Position and Normal are found by mapping the canonical plane, origin and +Z, through
            // GlobalToInput.
            this.Position = this.GlobalToInput.Transform(Point3D.Origin);
            this.Normal = this.GlobalToInput.Transform(Vector3D.UnitZ);
        }

        /// <summary>
        /// Create a new oriented plane using the specified origin point and normal direction.
        /// </summary>
        /// <param name="origin">Plane origin</param>
        /// <param name="normal">Plane normal</param>
        public OrientedPlane(Point3D origin, Vector3D normal)
        {
            this.Position = origin;
            this.Normal = normal;
            // With this constructor, Normal is stored as given, not normalised, while the
            // transform uses its normalised form.
            this.inputToGlobal = GetPlaneTransform(origin, normal);
            this.globalToInput = this.inputToGlobal.Inverse();
        }

        public OrientedPlane(Plane plane) : this(plane.Position, plane.Normal)
        {
        }

        /// <summary>
        /// Transform that go from a normal plane at the origin pointing in the positive Z direction to the real orientation.
        /// </summary>
        public Matrix3D InputToGlobal => this.inputToGlobal;

        /// <summary>
        /// Transform that go from the real orientation of a plane to normal plane at the origin pointing in the positive Z direction.
        /// </summary>
        public Matrix3D GlobalToInput => this.globalToInput;

        /// <summary>
        /// Origin of the plane.
        /// </summary>
        public Point3D Position { get; }

        /// <summary>
        /// Normal vector of the plane.
        /// </summary>
        public Vector3D Normal { get; }

        /// <summary>
        /// Return equivalent <see cref="Plane"/>
        /// </summary>
        public Plane Plane => new Plane(this.Position, this.Normal);

        /// <summary>
        /// Return new oriened plane with the specified orientation change and using this plane as the input.
        /// </summary>        
        /// <param name="transform">Transformation to perform on this plane</param>
        public OrientedPlane Transform(Matrix3D transform)
        {
            // The change is applied after this plane's InputToGlobal, so transform acts on the
            // plane's current placement.
            return new OrientedPlane(transform * this.InputToGlobal);
        }

        private static Matrix3D GetPlaneTransform(Point3D pointInPlane, Vector3D normal)
        {
            Vector3D n = normal.Normalized();
            // The rotation axis is perpendicular to both +Z and the normal. When the normal is
            // parallel to Z the cross product is zero and X is used instead, which gives a 180°
            // turn for -Z.
            Vector3D zdir = Vector3D.CrossProduct(Vector3D.UnitZ, n);
            if (zdir.LengthSquared == 0)
            {
                zdir = Vector3D.UnitX;
            }

            // This is the angle between +Z and the normal, in degrees; for example, a normal along
            // +X gives 90.
            double rotationAngle = Math.Acos(Vector3D.DotProduct(n, Vector3D.UnitZ)) * RadToDeg;
            Point3D intersection = new Ray3D(Point3D.Origin, n).GetIntersection(new Plane(pointInPlane, normal));
            // distanceToPlane is the signed distance from the origin to the plane along n. The
            // translation after the rotation places the plane at height zero.
            double distanceToPlane = Vector3D.DotProduct(n, intersection - Point3D.Origin);
            return Matrix3D.Rotation(new Quaternion(zdir, rotationAngle)) * Matrix3D.Translation(0, 0, -distanceToPlane);
        }
    }
}
