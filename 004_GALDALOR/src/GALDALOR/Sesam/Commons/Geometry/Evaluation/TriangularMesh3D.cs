using OBBEBEX.One.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GALDALOR.Sesam.Commons.Geometry.Evaluation
{
    /// <summary>
    /// A triangular mesh in 3D space.
    /// </summary>
    public class TriangularMesh3D
    {
        /// <summary>
        /// Every three consecutive entries in triangleIndices form one triangle of indices into
        /// positions. The parameterless constructor leaves all three fields null.
        /// </summary>
        private readonly Point3D[] positions;
        private readonly double[] nodeThickness;
        private readonly int[] triangleIndices;

        /// <summary>
        /// Initializes a new instance of the <see cref="TriangularMesh3D"/> class.
        /// </summary>
        public TriangularMesh3D()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TriangularMesh3D"/> class.
        /// </summary>
        /// <param name="positions">The positions.</param>
        /// <param name="triangleIndices">The triangles indices.</param>
        public TriangularMesh3D(
            IEnumerable<Point3D> positions,
            IEnumerable<int> triangleIndices,
            IEnumerable<double> nodeThickness = null)
        {
            // ToArray copies, so later changes to the caller's sequences do not affect the mesh.
            this.positions = positions.ToArray();
            this.triangleIndices = triangleIndices.ToArray();
            this.nodeThickness = nodeThickness?.ToArray();
        }

        /// <summary>
        /// Gets the positions.
        /// </summary>
        public Point3D[] Positions
        {
            get { return this.positions; }
        }

        /// <summary>
        /// Gets the triangle indices.
        /// </summary>
        public int[] TriangleIndices
        {
            get { return this.triangleIndices; }
        }

        public double[] NodeThickness { get => nodeThickness; }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>The clone.</returns>
        public TriangularMesh3D Clone()
        {
            // The constructor copies the arrays again, so the clone does not share storage with
            // this instance.
            return new TriangularMesh3D(this.Positions, this.TriangleIndices, nodeThickness);
        }

        /// <summary>
        /// Reverse the order of indices for each triangle to produce a mesh with the normal for each triangle pointing in the
        /// opposite direction.
        /// </summary>
        /// <returns>The reversed mesh.</returns>
        public TriangularMesh3D Reversed()
        {
            // Reversing the whole index list flips each triangle's winding and also reverses the
            // order of the triangles.
            return new TriangularMesh3D(this.Positions, this.TriangleIndices.Reverse(), nodeThickness?.Reverse());
        }

        /// <summary>
        /// i is a triangle number in the range [0, TriangleCount()), not an index into
        /// triangleIndices.
        /// </summary>
        public void GetTriangle(int i, out Point3D p0, out Point3D p1, out Point3D p2)
        {
            var j = 3 * i;
            p0 = Positions[TriangleIndices[j++]];
            p1 = Positions[TriangleIndices[j++]];
            p2 = Positions[TriangleIndices[j]];
        }

        public int TriangleCount()
        {
            // Integer division, so any trailing indices that do not make a whole triangle are
            // ignored.
            return triangleIndices.Length / 3;
        }

        /// <summary>
        /// Gets the bounding box from this instance.
        /// </summary>
        /// <returns>The bounds of this instance.</returns>
        public Rect3D GetBounds()
        {
            return Rect3D.Union(this.triangleIndices, this.positions);
        }

        /// <summary>
        /// Gets the bounds using the specified transform.
        /// </summary>
        /// <param name="transform">The transform.</param>
        /// <returns>The bounds of this instance.</returns>
        public Rect3D GetBounds(Matrix3D transform)
        {
            return Rect3D.Union(this.triangleIndices, this.positions, transform);
        }

        /// <summary>
        /// Gets the Volume from this instance. Assumes the mesh is closed and all normals point outwards and determines the Volume
        /// </summary>
        /// <returns>The volume of this instance.</returns>
        public double GetVolume()
        {
            // The volume is taken relative to the origin. It is meaningful only for a closed mesh
            // with consistent winding.
            return TriangularMesh3DHelper.GetVolumeResult(this, Point3D.Origin, false, false).Volume;
        }

        public VolumeResult GetVolumeResult()
        {
            return TriangularMesh3DHelper.GetVolumeResult(this, Point3D.Origin, false, false);
        }

        public VolumeResult GetVolumeResult(Point3D origin)
        {
            return TriangularMesh3DHelper.GetVolumeResult(this, origin, false, false);
        }
        
        public Point3D GetCenterOfVolume()
        {
            return TriangularMesh3DHelper.GetVolumeResult(this, Point3D.Origin, false, false).CenterOfVolume;
        }

        public double GetPartVolume(Plane plane, Point3D origin, out Point3D center)
        {
            return TriangularMesh3DHelper.GetPartVolume(this, plane, origin, out center, false);
        }

        public double GetPartVolumeAndArea(Plane plane, out Point3D center, out double area, out Point3D centerOfArea)
        {
            // The plane is converted to an oriented plane so that its normal decides which side
            // counts as the part.
            var orientedPlane = new OrientedPlane(plane.Position, plane.Normal);
            return TriangularMesh3DHelper.GetPartVolumeAndArea(this, orientedPlane, true, out center, out area, out centerOfArea, false);
        }

        /// <summary>
        /// Gets the area from this instance.
        /// </summary>
        /// <returns>The area of this instance.</returns>
        public double GetSurfaceArea()
        {
            return TriangularMesh3DHelper.GetSurfaceArea(this);
        }
    }
}
