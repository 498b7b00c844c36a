using System;

namespace OBBEBEX.One.Geometry
{
    /// <summary>
    /// A rotation in 3D space as a unit quaternion.
    /// </summary>
    public struct Quaternion
    {
        /// <summary>
        /// Initializes a new rotation by angleInDegrees about the axis (right-hand rule).
        /// </summary>
        public Quaternion(Vector3D axisOfRotation, double angleInDegrees)
        {
            Vector3D axis = axisOfRotation.Normalized();
            double half = angleInDegrees * Math.PI / 360.0;
            double s = Math.Sin(half);
            this.X = axis.X * s;
            this.Y = axis.Y * s;
            this.Z = axis.Z * s;
            this.W = Math.Cos(half);
        }

        public double X { get; }

        public double Y { get; }

        public double Z { get; }

        public double W { get; }
    }
}
