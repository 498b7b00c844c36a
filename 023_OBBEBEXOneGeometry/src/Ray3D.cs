using System;

namespace OBBEBEX.One.Geometry
{
    /// <summary>
    /// A line in 3D space from an origin along a direction.
    /// </summary>
    public struct Ray3D
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ray3D"/> struct.
        /// </summary>
        public Ray3D(Point3D origin, Vector3D direction)
        {
            this.Origin = origin;
            this.Direction = direction;
        }

        public Point3D Origin { get; }

        public Vector3D Direction { get; }

        /// <summary>
        /// The point where the line through the ray meets the plane, or <see cref="Point3D.Undefined"/>
        /// when the ray is parallel to the plane.
        /// </summary>
        public Point3D GetIntersection(Plane plane)
        {
            double denominator = Vector3D.DotProduct(plane.Normal, this.Direction);
            if (denominator == 0)
            {
                return Point3D.Undefined;
            }

            double t = Vector3D.DotProduct(plane.Normal, plane.Position - this.Origin) / denominator;
            return this.Origin + this.Direction * t;
        }
    }
}
