namespace SesamWindManager.Tests.GeometryEvaluation
{
	using System.Linq;
	using GALDALOR.Sesam.Commons.Geometry.Evaluation;
	using OBBEBEX.One.Geometry;
	using Xunit;
	using Xunit.Abstractions;

	public class GeometryEvaluationTests
	{
		private readonly ITestOutputHelper o;
		public GeometryEvaluationTests(ITestOutputHelper o) { this.o = o; }

		[Fact]
		public void Explore()
		{
			var box = TriangularMesh3DHelper.CreateBox(new Point3D(0, 0, 0), 2, 3, 4);
			o.WriteLine($"V={box.GetVolume()} A={box.GetSurfaceArea()} C={box.GetCenterOfVolume()} B={box.GetBounds().P1} {box.GetBounds().P2}");
			var vi = new VolumeIntegrator(box);
			var r = vi.Integrate(new OrientedPlane(new Point3D(0, 0, 0.5), new Vector3D(0, 0, 1)), new VolumeIntegrationOptions { CalculateArea = true, CalculateMass = true, Density = 2, CalculateSecondMoment = true });
			o.WriteLine($"V={r.Volume} A={r.Area} CV={r.CenterOfVolume} CA={r.CenterOfArea} M={r.Mass} Ix={r.Ix} Iy={r.Iy} Iz={r.Iz} Sx={r.SecondMomentOfAreaX} Sy={r.SecondMomentOfAreaY}");
			var t = new TransformedVolumeIntegrator(vi, Matrix3D.Translation(10, 0, -1));
			var r2 = t.Integrate(new OrientedPlane(new Point3D(0, 0, 0), new Vector3D(0, 0, 1)), new VolumeIntegrationOptions { CalculateArea = true });
			o.WriteLine($"V={r2.Volume} A={r2.Area} CV={r2.CenterOfVolume} CA={r2.CenterOfArea} B={t.GetBounds().P1}");
			var cut = TriangularMesh3DHelper.Cut(box, new Plane(new Point3D(0,0,0), new Vector3D(0,0,1)));
			o.WriteLine($"cut V={cut.GetVolume()} closed={TriangularMesh3DHelper.IsClosed(cut, new System.Collections.Generic.List<int>(), new System.Collections.Generic.List<int>())}");
			var cyl = TriangularMesh3DHelper.CreateCylinder(new Point3D(0,0,0), new Point3D(0,0,1), 1, 64);
			o.WriteLine($"cyl V={cyl.GetVolume()} sphere V={TriangularMesh3DHelper.CreateSphere(Point3D.Origin, 1, 4).GetVolume()} pyr={TriangularMesh3DHelper.CreatePyramid(Point3D.Origin, 2, 3).GetVolume()}");
			TriangularMesh3DHelper.Split(box, new Plane(new Point3D(0,0,1), new Vector3D(0,0,1)), out var above, out var below);
			o.WriteLine($"above={above.GetVolume()} below={below.GetVolume()} sub={TriangularMesh3DHelper.SubdivideSides(box).GetVolume()} {TriangularMesh3DHelper.SubdivideCenter(box).GetVolume()} simp={TriangularMesh3DHelper.Simplify(TriangularMesh3DHelper.SubdivideSides(box), 1e-9).Positions.Length}");
		}
	}
}
