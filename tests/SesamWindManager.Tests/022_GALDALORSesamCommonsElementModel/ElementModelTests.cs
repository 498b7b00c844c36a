namespace SesamWindManager.Tests.ElementModel
{
	using System.IO;
	using System.Linq;
	using GALDALOR.Sesam.Commons;
	using GALDALOR.Sesam.Commons.ElementModel;
	using GALDALOR.Sesam.Commons.IO;
	using GALDALOR.Sesam.Commons.IO.NET;
	using OBBEBEX.One.Geometry;
	using Xunit;

	public class ElementModelTests
	{
		private static SifCard Card(string id, params double[] data)
		{
			var card = new SifCard(id);
			card.SetData(data);
			return card;
		}

		/// <summary>
		/// A vertical pipe of 10 m: nodes at z = 0 and z = 10, outer diameter 1, wall 0.1, steel
		/// of density 7850. Area = pi / 4 * (1 - 0.64) = 0.09 pi (8 digits in the file), so mass = 7850 * 0.9 pi.
		/// </summary>
		private static string WritePipeModel(string dir)
		{
			string path = FemHelper.CreatePath(dir, "Pile", 1);
			using (var writer = new SifWriter(File.Create(path)))
			{
				writer.WriteCard(Card("IDENT", 1, 1, 3));
				writer.WriteCard(Card("GNODE", 1, 1, 6, 123456));
				writer.WriteCard(Card("GNODE", 2, 2, 6, 123456));
				writer.WriteCard(Card("GCOORD", 1, 0, 0, 0));
				writer.WriteCard(Card("GCOORD", 2, 0, 0, 10));
				writer.WriteCard(Card("GELMNT1", 1, 1, 15, 0, 1, 2));
				writer.WriteCard(Card("GELREF1", 1, 1, 0, 0, 0, 0, 0, 0, 1, 0, 0, 1));
				writer.WriteCard(Card("GPIPE", 1, 0.8, 1.0, 0.1, 1, 1));
				writer.WriteCard(Card("GBEAMG", 1, 0, 0.09 * System.Math.PI, 1, 1, 1, 0, 1, 1, 1, 1, 1, 0, 0, 0, 0));
				writer.WriteCard(Card("GUNIVEC", 1, 1, 0, 0));
				writer.WriteCard(Card("MISOSEL", 1, 2.1e11, 0.3, 7850, 0, 0));
				writer.WriteCard(Card("IEND", 0));
			}

			return path;
		}

		[Fact]
		public void PipeModelLoadsWithMassBoundsAndMesh()
		{
			string dir = Directory.CreateTempSubdirectory().FullName;
			try
			{
				SuperElementModel model = SuperElementModel.Load(new SuperElementProvider(WritePipeModel(dir)), throwExceptionOnError: true);
				MassMatrix mass = model.GetMassMatrix();
				Assert.Equal(7850 * 0.9 * System.Math.PI, mass.Mass, 2);
				Assert.Equal(5, mass.CenterOfGravity.Z, 9);

				// The pipe mesh reaches the outer radius 0.5 round the axis and spans z 0..10.
				Rect3D bounds = model.GetBoundingBox();
				Assert.Equal(0.5, bounds.P2.X, 9);
				Assert.Equal(10, bounds.P2.Z, 9);

				// Below the plane z = 4 only 4 m of the pipe count.
				MassMatrix lower = model.GetMassMatrix(new Plane(new Point3D(0, 0, 4), Vector3D.UnitZ));
				Assert.Equal(7850 * 0.9 * System.Math.PI * 0.4, lower.Mass, 2);
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void TransformModelMovesNodesAndRenumbers()
		{
			string dir = Directory.CreateTempSubdirectory().FullName;
			try
			{
				string source = WritePipeModel(dir);
				string target = FemHelper.CreatePath(dir, "Pile", 2);
				SuperElementModelHelper.TransformModel(File.OpenRead(source), 1, Matrix3D.Translation(0, 0, -20), File.Create(target), 2);
				SifFile sif = SifFile.Load(File.OpenRead(target));
				Assert.Equal(2, sif.GetCards("IDENT").Single()[1]);
				Assert.Equal(new[] { -20.0, -10.0 }, sif.GetCards("GCOORD").Select(c => c[3]));
				Assert.Single(sif.GetCards("DATE"));
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void PlnSectionModelRoundTrips()
		{
			var model = new SectionModel("Hull", -5, 5, false);
			var patch = new SectionPatch("Side", SectionOrientation.PartiallyWetPortSide);
			var section = new Section(null);
			section.AddPoint(new Point3D(1, 0, -2));
			section.AddPoint(new Point3D(1, 3, 4));
			patch.AddSection(section);
			model.AddSectionPatch(patch);

			var stream = new MemoryStream();
			using (var writer = new PlnFileWriter(stream))
			{
				writer.WritePln(model);
			}

			SectionModel loaded = SectionModel.Load(new MemoryStream(stream.ToArray()));
			Assert.Equal(model, loaded);
			Rect3D box = loaded.GetBoundingBox();
			Assert.Equal(new Point3D(1, 0, -2), box.P1);
			Assert.Equal(new Point3D(1, 3, 4), box.P2);
		}
	}
}
