using OBBEBEX.One.Geometry;

namespace GALDALOR.Sesam.Commons.Geometry.Evaluation
{
    /// <summary>
    /// Volume, centre and second moments of a tetrahedron. The volume is signed: positive when
    /// p1, p2, p3 wind counterclockwise seen from p4, so that the tetrahedra of a closed outward
    /// wound surface and a common apex sum to the enclosed volume. The moments are about the
    /// global origin, per unit density, and carry the sign of the volume.
    /// </summary>
    public static class TetrahedronHelper
    {
        /// <summary>
        /// Signed volume, (p1 - p4) . ((p2 - p4) x (p3 - p4)) / 6.
        /// </summary>
        public static double Volume(Point3D p1, Point3D p2, Point3D p3, Point3D p4)
        {
            return Vector3D.DotProduct(p1 - p4, Vector3D.CrossProduct(p2 - p4, p3 - p4)) / 6.0;
        }

        /// <summary>
        /// Centroid, the mean of the four corners.
        /// </summary>
        public static Point3D Midpoint(Point3D p1, Point3D p2, Point3D p3, Point3D p4)
        {
            return new Point3D((p1.X + p2.X + p3.X + p4.X) / 4.0, (p1.Y + p2.Y + p3.Y + p4.Y) / 4.0, (p1.Z + p2.Z + p3.Z + p4.Z) / 4.0);
        }

        /// <summary>
        /// Moment of inertia about the x axis, the integral of y^2 + z^2.
        /// </summary>
        public static double Ixx(Point3D p1, Point3D p2, Point3D p3, Point3D p4)
        {
            return Integral(p1, p2, p3, p4, 1, 1) + Integral(p1, p2, p3, p4, 2, 2);
        }

        /// <summary>
        /// Moment of inertia about the y axis, the integral of x^2 + z^2.
        /// </summary>
        public static double Iyy(Point3D p1, Point3D p2, Point3D p3, Point3D p4)
        {
            return Integral(p1, p2, p3, p4, 0, 0) + Integral(p1, p2, p3, p4, 2, 2);
        }

        /// <summary>
        /// Moment of inertia about the z axis, the integral of x^2 + y^2.
        /// </summary>
        public static double Izz(Point3D p1, Point3D p2, Point3D p3, Point3D p4)
        {
            return Integral(p1, p2, p3, p4, 0, 0) + Integral(p1, p2, p3, p4, 1, 1);
        }

        /// <summary>
        /// Product of inertia, the integral of x y.
        /// </summary>
        public static double Ixy(Point3D p1, Point3D p2, Point3D p3, Point3D p4)
        {
            return Integral(p1, p2, p3, p4, 0, 1);
        }

        /// <summary>
        /// Product of inertia, the integral of x z.
        /// </summary>
        public static double Ixz(Point3D p1, Point3D p2, Point3D p3, Point3D p4)
        {
            return Integral(p1, p2, p3, p4, 0, 2);
        }

        /// <summary>
        /// Product of inertia, the integral of y z.
        /// </summary>
        public static double Iyz(Point3D p1, Point3D p2, Point3D p3, Point3D p4)
        {
            return Integral(p1, p2, p3, p4, 1, 2);
        }

        /// <summary>
        /// Integral of the product of coordinates a and b over the tetrahedron:
        /// V / 20 * (sum of the corners' products + product of the corners' sums).
        /// </summary>
        private static double Integral(Point3D p1, Point3D p2, Point3D p3, Point3D p4, int a, int b)
        {
            Point3D[] p = { p1, p2, p3, p4 };
            double sumProducts = 0, sumA = 0, sumB = 0;
            foreach (Point3D q in p)
            {
                double qa = Coordinate(q, a);
                double qb = Coordinate(q, b);
                sumProducts += qa * qb;
                sumA += qa;
                sumB += qb;
            }

            return Volume(p1, p2, p3, p4) / 20.0 * (sumProducts + sumA * sumB);
        }

        private static double Coordinate(Point3D p, int index)
        {
            return index == 0 ? p.X : index == 1 ? p.Y : p.Z;
        }
    }
}
