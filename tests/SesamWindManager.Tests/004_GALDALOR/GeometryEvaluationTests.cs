namespace SesamWindManager.Tests.GeometryEvaluation
{
	using System.Collections.Generic;
	using System.Linq;
	using GALDALOR.Sesam.Commons.Geometry.Evaluation;
	using OBBEBEX.One.Geometry;
	using Xunit;

	public class GeometryEvaluationTests
	{
		// A 2 x 3 x 4 box centred at the origin.
		private static TriangularMesh3D Box() => TriangularMesh3DHelper.CreateBox(Point3D.Origin, 2, 3, 4);

		[Fact]
		public void BoxMeshHasVolumeAreaCentreAndIsClosed()
		{
			TriangularMesh3D box = Box();
			Assert.Equal(24, box.GetVolume(), 9);
			Assert.Equal(2 * (6 + 8 + 12), box.GetSurfaceArea(), 9);
			Assert.Equal(0, box.GetCenterOfVolume().Z, 9);
			Assert.Equal(-2, box.GetBounds().P1.Z, 12);
			Assert.True(TriangularMesh3DHelper.IsClosed(box, new List<int>(), new List<int>()));
			// Subdividing keeps the volume; a cut leaves an open mesh with a border.
			Assert.Equal(24, TriangularMesh3DHelper.SubdivideSides(box).GetVolume(), 9);
			TriangularMesh3D cut = TriangularMesh3DHelper.Cut(box, new Plane(Point3D.Origin, Vector3D.UnitZ));
			Assert.NotEmpty(TriangularMesh3DHelper.FindBorderEdges(cut));
			// Cylinder of 64 sides: the inscribed polygon's area times the length.
			TriangularMesh3D cylinder = TriangularMesh3DHelper.CreateCylinder(Point3D.Origin, new Point3D(0, 0, 2), 1, 64);
			Assert.Equal(2 * 32 * System.Math.Sin(2 * System.Math.PI / 64), cylinder.GetVolume(), 9);
		}

		[Fact]
		public void IntegratorGivesHydrostaticsAndMassBelowTheWaterplane()
		{
			// Waterplane at z = 0.5: draught 2.5, so 2 * 3 * 2.5 = 15 below; centre of buoyancy at
			// z = -0.75; waterplane 2 x 3 with second moments 2 * 3^3 / 12 and 3 * 2^3 / 12.
			var integrator = new VolumeIntegrator(Box());
			var options = new VolumeIntegrationOptions { CalculateArea = true, CalculateSecondMoment = true, CalculateMass = true, Density = 2 };
			VolumeIntegrationResult r = integrator.Integrate(new OrientedPlane(new Point3D(0, 0, 0.5), Vector3D.UnitZ), options);
			Assert.Equal(15, r.Volume, 9);
			Assert.Equal(-0.75, r.CenterOfVolume.Z, 9);
			Assert.Equal(6, r.Area, 9);
			Assert.Equal(0.5, r.CenterOfArea.Z, 9);
			Assert.Equal(4.5, r.SecondMomentOfAreaX, 9);
			Assert.Equal(2, r.SecondMomentOfAreaY, 9);
			// Mass 30; Ixx about the origin = 2 * (integral of y^2 + z^2) = 2 * (11.25 + 16.25).
			Assert.Equal(30, r.Mass, 9);
			Assert.Equal(55, r.Ix, 9);
		}

		[Fact]
		public void MomentsOfInertiaAreAboutTheCentreOfIntegration()
		{
			// The box at (10, -4, 3), density 2, mass 48, about its own centre: Ix = 48 * (3^2 + 4^2) / 12.
			var centre = new Point3D(10, -4, 3);
			var options = new VolumeIntegrationOptions { CalculateMass = true, Density = 2, CenterOfIntegration = centre };
			VolumeIntegrationResult r = new VolumeIntegrator(TriangularMesh3DHelper.CreateBox(centre, 2, 3, 4)).Integrate(null, options);
			Assert.Equal(new[] { 100, 80, 52, 0.0 }, new[] { r.Ix, r.Iy, r.Iz, r.Ixy }.Select(i => System.Math.Round(i, 9)));
		}

		[Fact]
		public void SimplifyMergesEveryDuplicateOfATriangleSoup()
		{
			// One position per triangle corner; all 36 lie at the same distance from the origin.
			TriangularMesh3D box = Box();
			var soup = new TriangularMesh3D(box.TriangleIndices.Select(i => box.Positions[i]), Enumerable.Range(0, 36));
			TriangularMesh3D simple = TriangularMesh3DHelper.Simplify(soup, 1e-6);
			Assert.Equal(8, simple.Positions.Length);
			Assert.Equal(24, simple.GetVolume(), 9);
		}

		[Fact]
		public void TransformedIntegratorMovesTheModelBeforeCutting()
		{
			// Moved down by 1 and along x by 10: 3 of the 4 metres are below z = 0.
			var integrator = new TransformedVolumeIntegrator(new VolumeIntegrator(Box(), true), Matrix3D.Translation(10, 0, -1));
			VolumeIntegrationResult r = integrator.Integrate(new OrientedPlane(Point3D.Origin, Vector3D.UnitZ), new VolumeIntegrationOptions { CalculateArea = true });
			Assert.Equal(18, r.Volume, 9);
			Assert.Equal(6, r.Area, 9);
			Assert.Equal(10, r.CenterOfVolume.X, 9);
			Assert.Equal(-1.5, r.CenterOfVolume.Z, 9);
			Assert.Equal(-3, integrator.GetBounds().P1.Z, 9);
		}

		[Fact]
		public void PolygonHelperFindsCentreNormalAndTriangles()
		{
			var square = new[] { new Point3D(0, 0, 1), new Point3D(2, 0, 1), new Point3D(2, 2, 1), new Point3D(0, 2, 1) };
			Assert.Equal(new Point3D(1, 1, 1), square.GetCenter());
			Assert.Equal(Vector3D.UnitZ, square.GetNormal());
			var triangles = new List<int>();
			new List<int> { 0, 1, 2, 3 }.TriangulatePolygon(triangles, false);
			Assert.Equal(6, triangles.Count);
			Assert.Equal(new[] { 0, 1, 2, 3 }, triangles.Distinct().OrderBy(i => i));
		}
	}
}
