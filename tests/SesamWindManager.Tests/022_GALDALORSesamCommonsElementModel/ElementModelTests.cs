namespace SesamWindManager.Tests.ElementModel
{
	using System.IO;
	using System.Linq;
	using GALDALOR.Sesam.Commons;
	using GALDALOR.Sesam.Commons.ElementModel;
	using GALDALOR.Sesam.Commons.Geometry.Evaluation;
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

		/// <summary>
		/// A closed box x 0..2, y 0..3, z -2..2 of six quad shells (FQUS) numbered with outward normals,
		/// each carrying an inward (negative) hydrostatic pressure in load case 1.
		/// </summary>
		private static string WriteBoxModel(string dir)
		{
			string path = FemHelper.CreatePath(dir, "Box", 1);
			double[][] nodes = { new double[] { 0, 0, -2 }, new double[] { 2, 0, -2 }, new double[] { 2, 3, -2 }, new double[] { 0, 3, -2 }, new double[] { 0, 0, 2 }, new double[] { 2, 0, 2 }, new double[] { 2, 3, 2 }, new double[] { 0, 3, 2 } };
			int[][] faces = { new[] { 1, 4, 3, 2 }, new[] { 5, 6, 7, 8 }, new[] { 1, 2, 6, 5 }, new[] { 4, 8, 7, 3 }, new[] { 1, 5, 8, 4 }, new[] { 2, 3, 7, 6 } };
			using (var writer = new SifWriter(File.Create(path)))
			{
				writer.WriteCard(Card("IDENT", 1, 1, 3));
				for (int i = 0; i < nodes.Length; i++)
				{
					writer.WriteCard(Card("GNODE", i + 1, i + 1, 6, 123456));
					writer.WriteCard(Card("GCOORD", i + 1, nodes[i][0], nodes[i][1], nodes[i][2]));
				}

				for (int e = 1; e <= faces.Length; e++)
				{
					int[] f = faces[e - 1];
					writer.WriteCard(Card("GELMNT1", e, e, 24, 0, f[0], f[1], f[2], f[3]));
					writer.WriteCard(Card("GELREF1", e, 1, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
					writer.WriteCard(Card("BEUSLO", 1, 3, 0, 0, e, 4, 0, 1, -1, -1, -1, -1));
				}

				writer.WriteCard(Card("GELTH", 1, 0.01, 5));
				writer.WriteCard(Card("MISOSEL", 1, 2.1e11, 0.3, 7850, 0, 0));
				writer.WriteCard(Card("IEND", 0));
			}

			return path;
		}

		[Fact]
		public void TriangulatedBoxGivesVolumeAndWaterplaneArea()
		{
			string dir = Directory.CreateTempSubdirectory().FullName;
			try
			{
				SuperElementModel model = SuperElementModel.Load(new SuperElementProvider(WriteBoxModel(dir)), throwExceptionOnError: true);
				TriangulatedModel triangulated = model.Triangulate();
				Assert.Equal(24, triangulated.GetVolume(), 9);

				// Below z = 0: 2 x 3 x 2 = 12 centred at (1, 1.5, -1); the waterplane is 2 x 3 = 6 centred at (1, 1.5, 0).
				double volume = triangulated.GetPartVolumeAndArea(new Plane(new Point3D(0, 0, 0), Vector3D.UnitZ), out Point3D centre, out double area, out Point3D centreOfArea);
				Assert.Equal(12, volume, 9);
				Assert.Equal(6, area, 9);
				Assert.Equal(-1, centre.Z, 9);
				Assert.Equal(1.5, centre.Y, 9);
				Assert.Equal(new Point3D(1, 1.5, 0), new Point3D(System.Math.Round(centreOfArea.X, 9), System.Math.Round(centreOfArea.Y, 9), System.Math.Round(centreOfArea.Z, 9)));
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void TriangulatedModelCutsAPlacedSuperElementWhereItStands()
		{
			string dir = Directory.CreateTempSubdirectory().FullName;
			try
			{
				// Top level 2 places the box, super element 1, one up (parent z = local z + 1), so it spans z -1..3.
				WriteBoxModel(dir);
				Matrix3D h = Matrix3D.Translation(0, 0, -1);
				string top = FemHelper.CreatePath(dir, "Box", 2);
				using (var writer = new SifWriter(File.Create(top)))
				{
					writer.WriteCard(Card("IDENT", 1, 2, 3));
					writer.WriteCard(Card("HSUPTRAN", 1, 1, h.M11, h.M12, h.M13, h.M14, h.M21, h.M22, h.M23, h.M24, h.M31, h.M32, h.M33, h.M34, h.OffsetX, h.OffsetY, h.OffsetZ, h.M44));
					writer.WriteCard(Card("HIERARCH", 1, 1, 2, 0, 0, 0, 0));
					writer.WriteCard(Card("HIERARCH", 1, 2, 1, 0, 0, 1, 1));
					writer.WriteCard(Card("IEND", 0));
				}

				// Below z = 0: 2 x 3 x 1 = 6 centred at z = -0.5; the waterplane 2 x 3 lies at z = 0.
				TriangulatedModel triangulated = SuperElementModel.Load(new SuperElementProvider(top), throwExceptionOnError: true).Triangulate();
				double volume = triangulated.GetPartVolumeAndArea(new Plane(new Point3D(0, 0, 0), Vector3D.UnitZ), out Point3D centre, out double area, out Point3D centreOfArea);
				Assert.Equal(6, volume, 9);
				Assert.Equal(6, area, 9);
				Assert.Equal(-0.5, centre.Z, 9);
				Assert.Equal(0, centreOfArea.Z, 9);
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void UtilitiesMeshBoxPanelsPipeBeamsCompartmentsAndSphere()
		{
			string dir = Directory.CreateTempSubdirectory().FullName;
			try
			{
				SuperElementModel box = SuperElementModel.Load(new SuperElementProvider(WriteBoxModel(dir)), throwExceptionOnError: true);
				// All panels (load case 0): surface 2 (6 + 8 + 12) = 52; mirrored about XZ a second box is added.
				TriangularMesh3D complete = SuperElementModelUtilities.GetCompleteMesh(box, new SuperElementModelUtilities.ModelOptions { SymmetryXZ = true });
				Assert.Equal(104, complete.GetSurfaceArea(), 9);
				Assert.Equal(48, complete.GetVolume(), 9);
				// A single super element is its own compartment.
				Assert.Equal(24, SuperElementModelUtilities.CreateCompartmentGeometries(box, 1).GetVolume(), 9);

				// Four divisions make the pipe of outer radius 0.5 a square prism: area 2 * 0.5^2 = 0.5, length 10.
				SuperElementModel pipe = SuperElementModel.Load(new SuperElementProvider(WritePipeModel(dir)), throwExceptionOnError: true);
				TriangularMesh3D beams = SuperElementModelUtilities.GetBeamMesh(pipe, new SuperElementModelUtilities.ModelOptions { NumberOfDivisions = 4 });
				Assert.Equal(5, beams.GetVolume(), 9);

				// Eight octants of sixteen triangles, every vertex on the enlarged radius.
				TriangularMesh3D sphere = SuperElementModelUtilities.CreateSphereMesh(new Point3D(1, 2, 3), 2);
				Assert.Equal(128 * 3, sphere.TriangleIndices.Length);
				Assert.All(sphere.Positions, p => Assert.Equal(2 * 1.0314016312731030, (p - new Point3D(1, 2, 3)).Length, 9));
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void TransformationHelperDraftsAndDecompositionInvertTheTransform()
		{
			// Trim sin = 0.02 over AP 10 .. FP 110, baseline 2: draft = x sin - 2 cos + zwl.
			double trim = System.Math.Asin(0.02) * TransformationHelper.RadToDeg, cos = System.Math.Sqrt(1 - 0.0004);
			TransformationHelper.CalculateDrafts(10, 110, 2, 0, trim, 0, 6, out double drafta, out double draftf);
			Assert.Equal(0.2 - 2 * cos + 6, drafta, 9);
			Assert.Equal(2.2 - 2 * cos + 6, draftf, 9);
			TransformationHelper.CalculateTrimZwl(10, 110, 2, 0, 0, drafta, draftf, out double trimBack, out double zwl);
			Assert.Equal(trim, trimBack, 9);
			Assert.Equal(6, zwl, 9);

			Matrix3D t = TransformationHelper.CreateInputToGlobalTransform(10, 5, 20, 7);
			SpatialConfiguration c = t.GetTransformationDecomposition();
			Assert.Equal((10.0, 5.0, 20.0, 7.0), (System.Math.Round(c.Heel, 9), System.Math.Round(c.Trim, 9), System.Math.Round(c.Yaw, 9), System.Math.Round(c.Z, 9)));

			// 30 degrees round z about the origin gives back axis z and 30 degrees.
			AxisAngle axisAngle = TransformationHelper.ToAxisAngle(Matrix3D.Rotation(new Quaternion(Vector3D.UnitZ, 30)));
			Assert.Equal(30, axisAngle.Angle, 9);
			Assert.Equal(1, axisAngle.Axis.Z, 9);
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
		public void ElementLoadingHandlerRedirectsThePath()
		{
			string dir = Directory.CreateTempSubdirectory().FullName;
			try
			{
				// The provider names the pipe; the handler sends the load to the box file instead.
				string box = WriteBoxModel(dir);
				SuperElementModel model = SuperElementModel.Load(new SuperElementProvider(WritePipeModel(dir)), elementLoading: (s, e) => e.Path = box, throwExceptionOnError: true);
				Assert.Equal(8, model.TopLevelSuperElement.Nodes.Count());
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
		public void BeamOfThreeNodesMeshesBothSegments()
		{
			string dir = Directory.CreateTempSubdirectory().FullName;
			try
			{
				// The pipe of WritePipeModel as one three-noded beam, segments z 0..2 and 2..10.
				string path = FemHelper.CreatePath(dir, "Pile", 1);
				using (var writer = new SifWriter(File.Create(path)))
				{
					writer.WriteCard(Card("IDENT", 1, 1, 3));
					for (int i = 1; i <= 3; i++)
						writer.WriteCard(Card("GNODE", i, i, 6, 123456));
					writer.WriteCard(Card("GCOORD", 1, 0, 0, 0));
					writer.WriteCard(Card("GCOORD", 2, 0, 0, 2));
					writer.WriteCard(Card("GCOORD", 3, 0, 0, 10));
					writer.WriteCard(Card("GELMNT1", 1, 1, 23, 0, 1, 2, 3));
					writer.WriteCard(Card("GELREF1", 1, 1, 0, 0, 0, 0, 0, 0, 1, 0, 0, 1));
					writer.WriteCard(Card("GPIPE", 1, 0.8, 1.0, 0.1, 1, 1));
					writer.WriteCard(Card("GBEAMG", 1, 0, 0.09 * System.Math.PI, 1, 1, 1, 0, 1, 1, 1, 1, 1, 0, 0, 0, 0));
					writer.WriteCard(Card("GUNIVEC", 1, 1, 0, 0));
					writer.WriteCard(Card("MISOSEL", 1, 2.1e11, 0.3, 7850, 0, 0));
					writer.WriteCard(Card("IEND", 0));
				}

				// Square prism of area 0.5 over the whole length 10.
				SuperElementModel pipe = SuperElementModel.Load(new SuperElementProvider(path), throwExceptionOnError: true);
				TriangularMesh3D beams = SuperElementModelUtilities.GetBeamMesh(pipe, new SuperElementModelUtilities.ModelOptions { NumberOfDivisions = 4 });
				Assert.Equal(5, beams.GetVolume(), 9);
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void TransformModelMovesRotatedSubElementsWithTheNodes()
		{
			string dir = Directory.CreateTempSubdirectory().FullName;
			try
			{
				// Top level 2 has a node at the origin and places the pipe, super element 1, turned
				// 90 degrees round z and shifted by 5 along x.
				WritePipeModel(dir);
				Matrix3D h = Matrix3D.Rotation(new Quaternion(Vector3D.UnitZ, 90)) * Matrix3D.Translation(5, 0, 0);
				string top = FemHelper.CreatePath(dir, "Pile", 2);
				using (var writer = new SifWriter(File.Create(top)))
				{
					writer.WriteCard(Card("IDENT", 1, 2, 3));
					writer.WriteCard(Card("HSUPTRAN", 1, 1, h.M11, h.M12, h.M13, h.M14, h.M21, h.M22, h.M23, h.M24, h.M31, h.M32, h.M33, h.M34, h.OffsetX, h.OffsetY, h.OffsetZ, h.M44));
					writer.WriteCard(Card("HIERARCH", 1, 1, 2, 0, 0, 0, 0));
					writer.WriteCard(Card("HIERARCH", 1, 2, 1, 0, 0, 1, 1));
					writer.WriteCard(Card("GNODE", 1, 1, 6, 123456));
					writer.WriteCard(Card("GCOORD", 1, 0, 0, 0));
					writer.WriteCard(Card("IEND", 0));
				}

				// The transformed top level is written next to a copy of the pipe under prefix "Moved".
				Matrix3D t = Matrix3D.Rotation(new Quaternion(Vector3D.UnitX, 90)) * Matrix3D.Translation(0, 0, 10);
				File.Copy(FemHelper.CreatePath(dir, "Pile", 1), FemHelper.CreatePath(dir, "Moved", 1));
				SuperElementModelHelper.TransformModel(File.OpenRead(top), 2, t, File.Create(FemHelper.CreatePath(dir, "Moved", 2)));

				Point3D Round(Point3D p) => new Point3D(System.Math.Round(p.X, 9), System.Math.Round(p.Y, 9), System.Math.Round(p.Z, 9));
				Point3D[] Points(string prefix, Matrix3D move) => SuperElementModel.Load(new SuperElementProvider(FemHelper.CreatePath(dir, prefix, 2)), throwExceptionOnError: true)
					.GetAllPoints().Select(p => Round(move.Transform(p))).ToArray();
				Assert.Equal(Points("Pile", t), Points("Moved", Matrix3D.Identity));
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void PlnSectionModelWithoutPatchesRoundTrips()
		{
			// No patches: the writer leaves the orientation line empty.
			var model = new SectionModel("Hull", -5, 5, true);
			var stream = new MemoryStream();
			using (var writer = new PlnFileWriter(stream))
			{
				writer.WritePln(model);
			}

			Assert.Equal(model, SectionModel.Load(new MemoryStream(stream.ToArray())));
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
			var named = new Section("Frame12");
			named.AddPoint(new Point3D(1, 1, 0));
			patch.AddSection(named);
			model.AddSectionPatch(patch);

			var stream = new MemoryStream();
			using (var writer = new PlnFileWriter(stream))
			{
				writer.WritePln(model);
			}

			SectionModel loaded = SectionModel.Load(new MemoryStream(stream.ToArray()));
			Assert.Equal(model, loaded);
			// Assert.Equal goes by CompareTo, which looks at the name alone; Equals compares the sections too.
			Assert.True(model.Equals(loaded));
			Rect3D box = loaded.GetBoundingBox();
			Assert.Equal(new Point3D(1, 0, -2), box.P1);
			Assert.Equal(new Point3D(1, 3, 4), box.P2);
		}
	}
}
