namespace SesamWindManager.Tests.Geometry
{
	using OBBEBEX.One.Geometry;
	using Xunit;

	public class GeometryTests
	{
		[Fact]
		public void Matrix3DUsesRowVectorsAndAppliesTheLeftFactorFirst()
		{
			// 90 degrees about Z turns X into Y; then the translation moves it by (10, 0, 0).
			Matrix3D m = Matrix3D.Rotation(new Quaternion(Vector3D.UnitZ, 90)) * Matrix3D.Translation(10, 0, 0);
			Point3D p = m.Transform(new Point3D(1, 0, 0));
			Assert.Equal(10, p.X, 12);
			Assert.Equal(1, p.Y, 12);
			Assert.Equal(10, m.OffsetX, 12);
			Vector3D v = m.Transform(Vector3D.UnitX);
			Assert.Equal(0, v.X, 12);
			Assert.Equal(1, v.Y, 12);
			Point3D back = m.Inverse().Transform(p);
			Assert.Equal(1, back.X, 12);
			Assert.Equal(0, back.Y, 12);
			Assert.Equal(-1, Matrix3D.Scaling(-1, 1, 1).Determinant);

			// A box from (0,0,0) to (1,2,3) rotated 90 degrees about Z spans x -2..0, y 0..1.
			Rect3D box = Rect3D.Transform(Rect3D.Union(new[] { Point3D.Origin, new Point3D(1, 2, 3) }), Matrix3D.Rotation(new Quaternion(Vector3D.UnitZ, 90)));
			Assert.Equal(-2, box.P1.X, 12);
			Assert.Equal(1, box.P2.Y, 12);
			Assert.Equal(3, box.SizeZ, 12);
		}

		[Fact]
		public void PlaneSidesAndIntersections()
		{
			var plane = new Plane(new Point3D(0, 0, 2), Vector3D.UnitZ);
			Assert.True(plane.GetPointSide(Point3D.Origin) < 0);
			Assert.True(plane.IsPointInPlane(new Point3D(5, 5, 2), 1e-9));
			Assert.Equal(new Point3D(0, 0, 2), plane.LineIntersection(Point3D.Origin, new Point3D(0, 0, 1)));
			Assert.True(Point3D.IsUndefined(plane.LineIntersection(Point3D.Origin, new Point3D(1, 0, 0))));
			// The planes z = 2 and x = 3 meet in the line x = 3, z = 2.
			Point3D p = plane.GetPlaneIntersectionPoint(new Plane(new Point3D(3, 0, 0), Vector3D.UnitX));
			Assert.Equal(3, p.X, 12);
			Assert.Equal(2, p.Z, 12);
		}
	}
}
