/*
 * Builds a triangle mesh from a position list and a flat index list, where each run of three
 * indices is one triangle, plus an optional thickness list. Every method that adds points first
 * reads the current position count and offsets its new indices by it. This lets separate pieces be
 * stacked into one builder. ToMesh passes the current lists to the TriangularMesh3D constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using OBBEBEX.One.Geometry;

namespace GALDALOR.Sesam.Commons.Geometry.Evaluation
{
	public partial class TriangularMesh3DBuilder
	{
		internal IList<Point3D> positions;
		internal IList<int> triangleIndices;
		/// <summary>
		/// Null means thickness is not tracked. Most index-adding methods add one value per index,
		/// while fan and strip add one per point.
		/// </summary>
		internal IList<double> nodeThickness;

		public TriangularMesh3DBuilder(bool addNodeThickness = false)
		{
			positions = new List<Point3D>();
			triangleIndices = new List<int>();
			if (addNodeThickness)
				this.nodeThickness = new List<double>();
		}

		public IList<Point3D> Positions { get => positions; set => positions = value; }
		public IList<int> TriangleIndices { get => triangleIndices; set => triangleIndices = value; }
		public IList<double> NodeThickness { get => this.nodeThickness; set => this.nodeThickness = value; }

		#region Methods

		public TriangularMesh3D ToMesh()
		{
			return new TriangularMesh3D(positions, triangleIndices, nodeThickness);
		}

		public void Append(TriangularMesh3D mesh)
		{
			// Incoming indices are shifted by this count. If the builder already holds 10
			// positions, mesh index 2 is stored as 12.
			int originalPosCount = positions.Count;

			foreach (var pt in mesh.Positions)
				positions.Add(pt);

			foreach (var i in mesh.TriangleIndices)
				triangleIndices.Add(originalPosCount + i);

			if (mesh.NodeThickness != null)
			{
				if (this.nodeThickness == null)
					this.nodeThickness = new List<double>();

				foreach (var v in mesh.NodeThickness)
					this.nodeThickness.Add(v);
			}
		}

		public void Append(TriangularMesh3D mesh, Matrix3D transform, bool reverse = false)
		{
			int originalPosCount = positions.Count;

			foreach (var pt in mesh.Positions)
				positions.Add(transform.Transform(pt));

			if (mesh.NodeThickness != null)
			{
				if (nodeThickness == null)
					nodeThickness = new List<double>();

				// Thickness is reversed the same way as the indices below, so the two sequences
				// stay in matching order.
				if (reverse)
				{
					foreach (var v in mesh.NodeThickness.Reverse())
						nodeThickness.Add(v);
				}
				else
				{
					foreach (var v in mesh.NodeThickness)
						nodeThickness.Add(v);
				}
			}

			// Reversing the whole index sequence flips each triangle's winding and the triangle
			// order. For example, (0,1,2,3,4,5) becomes (5,4,3),(2,1,0).
			if (reverse)
			{
				foreach (var i in mesh.TriangleIndices.Reverse())
					triangleIndices.Add(originalPosCount + i);
			}
			else
			{
				foreach (var i in mesh.TriangleIndices)
					triangleIndices.Add(originalPosCount + i);
			}
		}

		public void AddTriangleFan(Point3D[] points)
		{
			// With fewer than three points the points are still added, but the loop below adds no
			// triangles.
			int originalPosCount = positions.Count;

			foreach (var pt in points)
			{
				positions.Add(pt);
				nodeThickness?.Add(0.0);
			}

			// Each triangle joins corner 0 with two neighbouring corners.
			// With 5 points this gives (0,1,2), (0,2,3), (0,3,4).
			for (int i = 2; i < points.Length; i++)
			{
				triangleIndices.Add(originalPosCount + 0);
				triangleIndices.Add(originalPosCount + i - 1);
				triangleIndices.Add(originalPosCount + i % points.Length);
			}
		}

		public void AddTriangleStrip(Point3D[] pts)
		{
			int originalPosCount = positions.Count;

			for (int i = 0; i < pts.Length; i++)
			{
				positions.Add(pts[i]);
				if (nodeThickness != null)
					nodeThickness.Add(0.0);
			}

			int n;
			{
				n = positions.Count;
				// Indices here are absolute, starting at originalPosCount. With five points this
				// adds (0,1,2), (1,3,2) and (2,3,4). The second triangle of each pair swaps order
				// to keep the same winding.
				for (int i = originalPosCount; i + 2 < n; i += 2)
				{
					triangleIndices.Add(i);
					triangleIndices.Add(i + 1);
					triangleIndices.Add(i + 2);

					if (i + 3 < n)
					{
						triangleIndices.Add(i + 1);
						triangleIndices.Add(i + 3);
						triangleIndices.Add(i + 2);
					}
				}
			}
		}

		public void AppendRegularMesh(Point3D[,] pts, bool closed0, bool closed1)
		{
			// Both values are element counts. Points are stored row by row, so point [i,j] sits at
			// originalPosCount + i*ub1 + j.
			var ub0 = pts.GetUpperBound(0) + 1;
			var ub1 = pts.GetUpperBound(1) + 1;

			int originalPosCount = this.positions.Count;
			for (int i = 0; i < ub0; i++)
				for (int j = 0; j < ub1; j++)
					this.positions.Add(pts[i, j]);

			int u0 = ub0 - 1;
			int u1 = ub1 - 1;

			// A closed direction gets one extra band of cells that wraps back to the first row or
			// column through the modulo below. For example, with ub1 = 4 and j = 3, idx01 uses
			// column 0.
			if (closed0)
				u0++;
			if (closed1)
				u1++;

			for (int i0 = 0; i0 < u0; i0++)
			{
				for (int j = 0; j < u1; j++)
				{
					int idx00 = originalPosCount + i0 * ub1 + j;
					int idx01 = originalPosCount + i0 * ub1 + (j + 1) % ub1;
					int idx10 = originalPosCount + (i0 + 1) % ub0 * ub1 + j;
					int idx11 = originalPosCount + (i0 + 1) % ub0 * ub1 + (j + 1) % ub1;

					// Each grid cell is split along the idx00–idx11 diagonal into two triangles.
					this.triangleIndices.Add(idx00);
					this.triangleIndices.Add(idx01);
					this.triangleIndices.Add(idx11);

					this.triangleIndices.Add(idx11);
					this.triangleIndices.Add(idx10);
					this.triangleIndices.Add(idx00);

					if (this.nodeThickness != null)
					{
						for (int i = 0; i < 6; i++)
							this.nodeThickness.Add(0);
					}
				}
			}
		}

		/// <summary>
		/// Indices are used as given, without any offset, so they must refer to absolute positions
		/// already in the builder.
		/// </summary>
		public void Add(int index0, int index1, int index2)
		{
			triangleIndices.Add(index0);
			triangleIndices.Add(index1);
			triangleIndices.Add(index2);
			if (nodeThickness != null)
			{
				for (int i = 0; i < 3; i++)
					nodeThickness.Add(0d);
			}
		}

		/// <summary>
		/// Uses the same diagonal split as the point-based AddQuad: (0,1,2) and (2,3,0).
		/// </summary>
		public void AddQuad(int index0, int index1, int index2, int index3)
		{
			triangleIndices.Add(index0);
			triangleIndices.Add(index1);
			triangleIndices.Add(index2);
			triangleIndices.Add(index2);
			triangleIndices.Add(index3);
			triangleIndices.Add(index0);
			if (nodeThickness != null)
			{
				for (int i = 0; i < 6; i++)
					nodeThickness.Add(0d);
			}
		}


		#endregion
	}
}
