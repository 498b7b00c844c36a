using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using OBBEBEX.One.Geometry;

#pragma warning disable RS0030 // Do not use banned APIs

namespace GALDALOR.Sesam.Commons.Geometry.Evaluation
{
    /// <summary>
    /// Result of a <see cref="VolumeIntegrationResult"/> evaluation.
    /// </summary>
    public class VolumeIntegrationResult : VolumeResult
    {
        /// <summary>
        /// A result from a volume integration.
        /// </summary>
        /// <param name="centerOfIntegration">The point about which moment of inertia is computed.</param>
        public VolumeIntegrationResult(Point3D centerOfIntegration)
            : base()
        {
            // Moments of inertia are only meaningful about this point, which is why it cannot be
            // changed after construction.
            CenterOfIntegration = centerOfIntegration;
            MomentOfInertia = new double[3, 3];
            SecondMomentOfArea = new double[2, 2];
            // The bounds start empty so that Union in Add widens them from nothing.
            BoundsOfIntegratedVolume = Rect3D.Empty;
            BoundsOfPlaneIntersection = Rectangle.Empty;
            TriangleResults = new List<TriangleResult>();
            TriangleTags = new List<object>();
        }

        /// <summary>
        /// Result of a triangle integration.
        /// </summary>
        public struct TriangleResult
        {
            private readonly Point3D center;
            private readonly object tag;
            private readonly double volume;
            private readonly Point3D[] points;

            public TriangleResult(Point3D p1, Point3D p2, Point3D p3, Point3D center, object tag, double volume)
            {
                this.center = center;
                this.tag = tag;
                this.volume = volume;
                this.points = new[] { p1, p2, p3 };
            }

            public TriangleResult(Point3D center, object tag, double volume)
            {
                this.center = center;
                this.tag = tag;
                this.volume = volume;
                // Without corner points, all three corners equal the centre, so P1 to P3 and
                // Points never hold null.
                this.points = new[] { center, center, center };
            }

            /// <summary>
            /// Cached triangle center
            /// </summary>
            public Point3D Center => center;

            /// <summary>
            /// Point 1
            /// </summary>
            public Point3D P1 => points[0];

            /// <summary>
            /// Point 2
            /// </summary>
            public Point3D P2 => points[1];

            /// <summary>
            /// Point 3
            /// </summary>
            public Point3D P3 => points[2];

            /// <summary>
            /// Points
            /// </summary>
            public Point3D[] Points => points;

            /// <summary>
            /// Tag that was attached to triangle.
            /// </summary>
            public object Tag => tag;

            /// <summary>
            /// Volume of tetrahedron representing the triangle.
            /// </summary>
            public double Volume => volume;
        }

        /// <summary>
        /// Gets a boolean indicating whether this result is empty, i.e. calculated volume is 0.
        /// </summary>
        /// <returns></returns>
        public bool IsEmpty()
        {
            // This is an exact comparison, so a tiny nonzero volume left by rounding still counts
            // as not empty.
            return Volume == 0;
        }

        /// <summary>
        /// The point about which moment of inertia is computed.
        /// </summary>
        public Point3D CenterOfIntegration { get; private set; }

        /// <summary>
        /// Bounding box of the volume that was integrated.
        /// </summary>
        public Rect3D BoundsOfIntegratedVolume { get; set; }

        /// <summary>
        /// Bounding box of the shape formed by the plane intersecting the integrated volume.
        /// </summary>
        public Rectangle BoundsOfPlaneIntersection { get; set; }

        /// <summary>
        /// Area integration (based on triangles).
        /// </summary>
        public double Area { get; set; }

        /// <summary>
        /// The center of the area.
        /// </summary>
        public Point3D CenterOfArea { get; set; }

        /// <summary>
        /// Second moment of the area
        /// shape: positive Ix (2). 
        /// shape: positive Iy (2). 
        /// shape: positive Ixy (2). 
        /// </summary>
        public double[,] SecondMomentOfArea { get; set; }

        /// <summary>
        /// The x component of second moment of area.
        /// </summary>
        public double SecondMomentOfAreaX
        {
            get { return SecondMomentOfArea[0, 0]; }
            set { SecondMomentOfArea[0, 0] = value; }
        }

        /// <summary>
        /// The x-y component of second moment of area.
        /// </summary>
        public double SecondMomentOfAreaXY
        {
            get { return SecondMomentOfArea[0, 1]; }
            // The matrix is kept symmetric, so both off-diagonal entries are written together.
            set { SecondMomentOfArea[0, 1] = SecondMomentOfArea[1, 0] = value; }
        }

        /// <summary>
        /// The Y component of second moment of area.
        /// </summary>
        public double SecondMomentOfAreaY
        {
            get { return SecondMomentOfArea[1, 1]; }
            set { SecondMomentOfArea[1, 1] = value; }
        }

        /// <summary>
        /// Moment of inertia integration (based on tetrahedron).
        /// </summary>
        /// 
        /// <remarks>
        /// shape: positive Ix (3,1). 
        /// shape: positive Iy (3,1). 
        /// shape: positive Iz (3,1). 
        /// shape: positive Ixy (3,1). 
        /// shape: positive Ixz (3,1). 
        /// shape: positive Iyz (3,1). 
        /// 
        /// Note: Include both transverse and longitudinal for future proofing ...
        /// </remarks>
        public double[,] MomentOfInertia { get; set; }

        /// <summary>
        /// Moment of inertia x component.
        /// </summary>
        public double Ix
        {
            get => MomentOfInertia[0, 0];
            set => MomentOfInertia[0, 0] = value;
        }

        /// <summary>
        /// Moment of inertia x-y component.
        /// </summary>
        public double Ixy
        {
            get => MomentOfInertia[0, 1];
            // Both mirrored entries are written, keeping the inertia tensor symmetric.
            set => MomentOfInertia[0, 1] = MomentOfInertia[1, 0] = value;
        }

        /// <summary>
        /// Moment of inertia x-z component.
        /// </summary>
        public double Ixz
        {
            get => MomentOfInertia[0, 2];
            set => MomentOfInertia[0, 2] = MomentOfInertia[2, 0] = value;
        }

        /// <summary>
        /// Moment of inertia y component.
        /// </summary>
        public double Iy
        {
            get => MomentOfInertia[1, 1];
            set => MomentOfInertia[1, 1] = value;
        }

        /// <summary>
        /// Moment of inertia y-z component.
        /// </summary>
        public double Iyz
        {
            get => MomentOfInertia[1, 2];
            set => MomentOfInertia[1, 2] = MomentOfInertia[2, 1] = value;
        }

        /// <summary>
        /// Moment of inertia z component.
        /// </summary>
        public double Iz
        {
            get => MomentOfInertia[2, 2];
            set => MomentOfInertia[2, 2] = value;
        }

        /// <summary>
        /// The mass.
        /// </summary>
        public double Mass { get; set; }

        /// <summary>
        /// List of triangle results, in the order which triangles were integrated.
        /// </summary>
        public List<TriangleResult> TriangleResults { get; private set; }

        /// <summary>
        /// List of tags attached to triangle results, in the order which triangles were integrated.
        /// </summary>
        /// <remarks>
        /// TriangleResults.Tag can be obtained without using this property.
        /// The raison d'être of this property is to be able to slice-and-dice the data on submerged surface panel index.
        /// (Triangle tag is a surface panel index if the volume has a surface assigned to it).
        /// </remarks>
        public List<object> TriangleTags { get; private set; }

        public override void Add(VolumeResult other)
        {
            // Volume and its centre are combined by the base class. This override adds the area,
            // inertia and triangle data.
            base.Add(other);

            if (other is VolumeIntegrationResult volumeIntegrationResult)
            {
                if (this.SecondMomentOfArea == null)
                    this.SecondMomentOfArea = new double[2, 2];

                // Calculate new total center of area
                if (volumeIntegrationResult.Area.Equals(0d))
                {
                    if (this.Area.Equals(0d) && !Point3D.IsUndefined(volumeIntegrationResult.CenterOfArea))
                        this.CenterOfArea = volumeIntegrationResult.CenterOfArea;
                }
                else if (this.Area.Equals(0d))
                {
                    this.CenterOfArea = volumeIntegrationResult.CenterOfArea;
                }
                else
                {
                    // For example, areas 2 and 6 with centres at x=0 and x=4 give a combined
                    // centre at x=3.
                    this.CenterOfArea = VolumeResult.LinearInterpolate(
                        this.CenterOfArea, volumeIntegrationResult.CenterOfArea,
                        Area, volumeIntegrationResult.Area);
                }

                // Moments about different points cannot simply be added, so both non-empty results
                // must share the same centre of integration.
                if (!this.IsEmpty() && !volumeIntegrationResult.IsEmpty())
                {
                    double distance = CenterOfIntegration.DistanceTo(volumeIntegrationResult.CenterOfIntegration);
                    Debug.Assert(distance.IsZero());
                }

                // The second moments and the inertia are summed element by element, which is only
                // valid because both are about the same centre.
                for (int i = 0; i < 2; ++i)
                {
                    for (int j = 0; j < 2; ++j)
                    {
                        SecondMomentOfArea[i, j] += volumeIntegrationResult.SecondMomentOfArea[i, j];
                    }
                }

                for (int i = 0; i < 3; ++i)
                {
                    for (int j = 0; j < 3; ++j)
                    {
                        MomentOfInertia[i, j] += volumeIntegrationResult.MomentOfInertia[i, j];
                    }
                }

                Area += volumeIntegrationResult.Area;
                Mass += volumeIntegrationResult.Mass;

                if (MomentOfInertia == null)
                {
                    MomentOfInertia = new double[3, 3];
                }

                BoundsOfIntegratedVolume = Rect3D.Union(BoundsOfIntegratedVolume, volumeIntegrationResult.BoundsOfIntegratedVolume);
                BoundsOfPlaneIntersection = Rectangle.Union(BoundsOfPlaneIntersection, volumeIntegrationResult.BoundsOfPlaneIntersection);
                // Triangle results and tags are appended in the same order, keeping the two lists
                // index-aligned.
                TriangleResults.AddRange(volumeIntegrationResult.TriangleResults);
                TriangleTags.AddRange(volumeIntegrationResult.TriangleTags);
            }
        }

        public override void Subtract(VolumeResult other)
        {
            // Subtracting removes a part, such as an opening, from the total. The base class
            // handles volume, and the area-related values are handled below.
            base.Subtract(other);

            if (other is VolumeIntegrationResult otherVolume)
            {
                if (this.SecondMomentOfArea == null)
                    this.SecondMomentOfArea = new double[2, 2];

                // Calculate new total center of area
                if (otherVolume.Area.Equals(0d))
                {
                    if (this.Area.Equals(0d) && !Point3D.IsUndefined(otherVolume.CenterOfArea))
                        this.CenterOfArea = otherVolume.CenterOfArea;
                }
                else if (this.Area.Equals(0d))
                {
                    this.CenterOfArea = otherVolume.CenterOfArea;
                }
                else
                {
                    // A negative weight removes the other part's contribution. For example,
                    // removing area 2 at x=0 from area 8 at x=3 leaves area 6 at x=4.
                    this.CenterOfArea = VolumeResult.LinearInterpolate(
                        this.CenterOfArea, otherVolume.CenterOfArea,
                        Area, -otherVolume.Area);
                }

                this.Area -= otherVolume.Area;
                this.Mass -= otherVolume.Mass;

                // As in Add, the removed part must have been integrated about the same centre for
                // the subtraction to be valid.
                if (!this.IsEmpty() && !otherVolume.IsEmpty())
                {
                    double distance = CenterOfIntegration.DistanceTo(otherVolume.CenterOfIntegration);
                    Debug.Assert(distance.IsZero());
                }

                for (int i = 0; i < 2; ++i)
                {
                    for (int j = 0; j < 2; ++j)
                    {
                        SecondMomentOfArea[i, j] -= otherVolume.SecondMomentOfArea[i, j];
                    }
                }

                for (int i = 0; i < 3; ++i)
                {
                    for (int j = 0; j < 3; ++j)
                    {
                        MomentOfInertia[i, j] -= otherVolume.MomentOfInertia[i, j];
                    }
                }
            }
        }
    }
}
