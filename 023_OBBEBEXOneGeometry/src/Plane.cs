using System;

namespace OBBEBEX.One.Geometry
{
    /// <summary>
    /// An infinite plane through a position with a normal.
    /// </summary>
    public struct Plane
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Plane"/> struct.
        /// </summary>
        public Plane(Point3D position, Vector3D normal)
        {
            this.Position = position;
            this.Normal = normal;
        }

        public Point3D Position { get; }

        public Vector3D Normal { get; }

        /// <summary>
        /// Signed distance of the point from the plane, in units of the normal's length: positive
        /// on the side the normal points to, negative on the other side, zero in the plane.
        /// </summary>
        public double GetPointSide(Point3D point)
        {
            return Vector3D.DotProduct(this.Normal, point - this.Position);
        }

        /// <summary>
        /// True when the point's distance from the plane is within tolerance.
        /// </summary>
        public bool IsPointInPlane(Point3D point, double tolerance)
        {
            return Math.Abs(Vector3D.DotProduct(this.Normal.Normalized(), point - this.Position)) <= tolerance;
        }

        /// <summary>
        /// The point where the infinite line through p1 and p2 meets the plane, which may lie
        /// outside the segment between them. Undefined when the line is parallel to the plane.
        /// </summary>
        public Point3D LineIntersection(Point3D p1, Point3D p2)
        {
            return new Ray3D(p1, p2 - p1).GetIntersection(this);
        }

        /// <summary>
        /// A point on the line where this plane meets the other plane: the point of that line
        /// nearest to this plane's position. Undefined when the planes are parallel.
        /// </summary>
        public Point3D GetPlaneIntersectionPoint(Plane other)
        {
            Vector3D n1 = this.Normal.Normalized();
            Vector3D n2 = other.Normal.Normalized();
            Vector3D direction = Vector3D.CrossProduct(n1, n2);
            if (direction.LengthSquared == 0)
            {
                return Point3D.Undefined;
            }

            // Moving from Position within this plane, perpendicular to the line, until the other
            // plane's equation is met.
            Vector3D inPlane = Vector3D.CrossProduct(direction, n1);
            double t = Vector3D.DotProduct(n2, other.Position - this.Position) / Vector3D.DotProduct(n2, inPlane);
            return this.Position + inPlane * t;
        }
    }
}
