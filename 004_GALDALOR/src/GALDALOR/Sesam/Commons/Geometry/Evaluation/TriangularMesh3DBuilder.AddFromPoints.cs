/*
 * Adds triangles and quads from explicit corner points, appending new vertices every time so that
 * nothing is shared with geometry already in the builder. Thickness values are recorded only when
 * a thickness list exists.
 */
using OBBEBEX.One.Geometry;

namespace GALDALOR.Sesam.Commons.Geometry.Evaluation
{
	public partial class TriangularMesh3DBuilder
	{
		#region Methods

		public void Add(Point3D p1, Point3D p2, Point3D p3, double th1 = 0.0, double th2 = 0.0, double th3 = 0.0)
		{
			// New indices start at the current vertex count, so they point at the points appended
			// just below.
			var idx = Positions.Count;

			positions.Add(p1);
			positions.Add(p2);
			positions.Add(p3);

			triangleIndices.Add(idx);
			triangleIndices.Add(idx + 1);
			triangleIndices.Add(idx + 2);

			if (nodeThickness != null)
			{
				nodeThickness.Add(th1);
				nodeThickness.Add(th2);
				nodeThickness.Add(th3);
			}
		}

		public void AddQuad(Point3D p1, Point3D p2, Point3D p3, Point3D p4, double th1 = 0.0, double th2 = 0.0, double th3 = 0.0,
			double th4 = 0.0)
		{
			var idx = Positions.Count;

			positions.Add(p1);
			positions.Add(p2);
			positions.Add(p3);
			positions.Add(p4);

			triangleIndices.Add(idx);
			triangleIndices.Add(idx + 1);
			triangleIndices.Add(idx + 2);

			// The quad is split along the p1–p3 diagonal into (p1,p2,p3) and (p3,p4,p1).
			triangleIndices.Add(idx + 2);
			triangleIndices.Add(idx + 3);
			triangleIndices.Add(idx);

			if (NodeThickness != null)
			{
				NodeThickness.Add(th1);
				NodeThickness.Add(th2);
				NodeThickness.Add(th3);

				// Six thickness values are added, one per triangle index rather than one per
				// point, repeating th3 and th1 on the shared diagonal.
				NodeThickness.Add(th3);
				NodeThickness.Add(th4);
				NodeThickness.Add(th1);
			}
		}

		#endregion
	}
}
