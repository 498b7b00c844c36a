namespace SesamWindManager.Tests.SesamCommonsIO
{
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using GALDALOR.Sesam.Commons.IO;
	using GALDALOR.Sesam.Commons.IO.Hydro;
	using OBBEBEX.One.Geometry;
	using Xunit;

	public class SifFileTests
	{
		/// <summary>
		/// The writer is flushed before the bytes are copied. The copy is a fresh stream, so
		/// loading starts at position 0.
		/// </summary>
		private static MemoryStream Write(params SifCard[] cards)
		{
			var stream = new MemoryStream();
			var writer = new SifWriter(stream);
			foreach (var card in cards)
			{
				writer.WriteCard(card);
			}

			writer.Flush();
			return new MemoryStream(stream.ToArray());
		}

		private static SifCard Card(string id, params double[] data)
		{
			var card = new SifCard(id);
			card.SetData(data);
			return card;
		}

		[Fact]
		public void WrittenCardsReadBackWithContinuationLinesAndText()
		{
			var text = new SifTextCard("TDSECT") { Text = "PIPE1" };
			text.SetData(4, 7, 104, 0);
			SifFile sif = SifFile.Load(Write(Card("GCOORD", 1, 0.5, -2, 3), Card("GCOORD", 2, 1, 1, 1), Card("GELMNT1", 10, 20, 15, 0, 1, 2), text));

			Assert.Equal(4, sif.Cards.Count);
			SifCard gelmnt = sif.GetCards("GELMNT1").Single();
			// Six values run over two lines; the second line is padded with zeros.
			Assert.Equal(new double[] { 10, 20, 15, 0, 1, 2, 0, 0 }, gelmnt.Data);
			Assert.Equal(3, gelmnt.LineNumber);
			var tdsect = Assert.IsType<SifTextCard>(sif.GetCards("TDSECT").Single());
			Assert.Equal("PIPE1", tdsect.Text);
			// The indexer reads data values by zero-based position.
			Assert.Equal(7, tdsect[1]);
			// The dictionary is keyed by data value 0, the node number; nodes[1][2] is the third
			// value of the first GCOORD.
			Dictionary<int, SifCard> nodes = sif.GetCardDictionary("GCOORD", 0);
			Assert.Equal(-2, nodes[1][2]);
			Assert.Equal(1, nodes[2][3]);
		}

		[Fact]
		public void HierarchyPlacesChildSuperElementsWithTheirTransforms()
		{
			// Top level 10 holds super element 1 (index 2) moved by (5, 0, 0) through HSUPTRAN 1.
			SifFile sif = SifFile.Load(Write(
				Card("IDENT", 1, 10, 3),
				Card("HIERARCH", 1, 1, 10, 0, 0, 0, 0),
				Card("HIERARCH", 1, 2, 1, 0, 0, 1, 1),
				Card("HSUPTRAN", 1, 1, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 5, 0, 0, 1)));
			SifHierarchy top = SifHierarchy.Load(sif);
			Assert.Equal(10, top.SuperElementType);
			SifHierarchy child = top.Children.Single();
			Assert.Equal(1, child.SuperElementType);
			// The 16 HSUPTRAN values form a 4 x 4 matrix column by column. The identity rotation
			// is followed by the column (5, 0, 0, 1), so (0, 1, 0) maps to (5, 1, 0).
			Assert.Equal(new Point3D(5, 1, 0), child.Transform.Transform(new Point3D(0, 1, 0)));
			// The unique list includes the top level 10 as well as child 1.
			Assert.Equal(new[] { 10, 1 }, top.GetUniqueChildSuperElements().OrderByDescending(i => i));
		}

		[Fact]
		public void HydrodynamicResultsPlaceMotionsAndMatricesByDirectionAndFrequency()
		{
			var identity = new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };
			var cards = new List<SifCard>
			{
				Card("WGLOBDEF", 1, 9.81, 1025, 1, 50),
				Card("WBODY", new double[] { 1, 1, 100, 5e6, 800, 400, 4875, 0, 0, -2, 0, 0, -5, 0, 0, 0 }.Concat(identity).ToArray()),
				Card("WBODCON", 1, 1, 7, 1, 1, 1, 2.5),
			};

			// Result references (direction, frequency): 1 = (0, 0.5), 2 = (0, 1.0), 3 = (1.5, 0.5); heave of each as complex.
			var refs = new[] { (0.0, 0.5, 0.25, -0.5), (0.0, 1.0, 1.0, 0.0), (1.5, 0.5, 2.0, 2.0) };
			for (int i = 0; i < refs.Length; i++)
			{
				cards.Add(Card("WDRESREF", 1, i + 1, 1, 2, 1, 1, refs[i].Item1, 2, 1, refs[i].Item2));
				cards.Add(Card("W1MOTION", 1, 1, i + 1, 1, 0, 0, 0, 0, refs[i].Item3, refs[i].Item4, 0, 0, 0, 0, 0, 0));
			}

			// Matrices run column by column: value 6 + 1 is [1, 0], value 6 + 14 is [2, 2].
			double[] added = new double[36], restoring = new double[36];
			added[1] = 3;
			added[14] = 4;
			restoring[14] = 4e6;
			cards.Add(Card("W1MATRIX", new double[] { 1, 1, 1, 1, 2, 12 }.Concat(added).ToArray()));
			cards.Add(Card("W1MATRIX", new double[] { 1, 1, 1, 1, 0, 31 }.Concat(restoring).ToArray()));

			var hrf = HydrodynamicResultsFile.Load(Write(cards.ToArray()));
			Assert.Equal((9.81, 1025.0, 50.0), (hrf.Gravity, hrf.FluidDensity, hrf.Depth));
			var body = hrf.BodyConditions.Single();
			Assert.Equal((7, 4875.0, new Point3D(0, 0, -2)), (body.ExternalConditionReferenceNumber, body.SubmergedVolume, body.CenterOfGravity));
			Assert.Equal(2.5, body.ReferenceConditions.Single(c => c.ConditionType == HydrodynamicResultsFile.ConditionType.Speed).ConditionValue);
			// WaveDirections stays in radians, while GetDirections gives degrees, so 1.5 rad is
			// about 85.9 degrees.
			Assert.Equal(new[] { 0, 1.5 }, hrf.WaveDirections);
			Assert.Equal(new[] { 0.5, 1.0 }, hrf.WaveFrequencies);
			Assert.Equal(1.5 * 180 / System.Math.PI, hrf.GetDirections().Last(), 12);

			var heaveHeadOn = hrf.GetMotionResponse(0, 0.0, HydrodynamicResultsFile.Component.Heave);
			Assert.Equal(new[] { new System.Numerics.Complex(0.25, -0.5), new System.Numerics.Complex(1, 0) }, heaveHeadOn.Select(r => r.Response));
			// The period is 2 pi / 0.5 = 4 pi.
			Assert.Equal(4 * System.Math.PI, heaveHeadOn[0].WavePeriod, 12);
			// Direction 1.5 has no result at frequency 1.0, which stays zero.
			Assert.Equal(new[] { new System.Numerics.Complex(2, 2), System.Numerics.Complex.Zero }, hrf.GetMotionResponse(0, 1.5, HydrodynamicResultsFile.Component.Heave).Select(r => r.Response));
			// A direction with no results gives null rather than zeros.
			Assert.Null(hrf.GetMotionResponse(0, 3.0, HydrodynamicResultsFile.Component.Heave));

			// No matrix is stored at [0, 0].
			Assert.Null(hrf.AddedMassMatrix[0, 0]);
			Assert.Equal((3.0, 4.0), (hrf.AddedMassMatrix[0, 1].Matrix[1, 0], hrf.AddedMassMatrix[0, 1].Matrix[2, 2]));
			Assert.Equal(4e6, hrf.RestoringMatrix.Matrix[2, 2]);
		}

		[Fact]
		public void NamelistReadsKeysAndValuesAndWriterFormatsParameters()
		{
			var namelist = new Namelist();
			// The name is read without an ampersand, and text after ! is dropped.
			namelist.Load(new MemoryStream(System.Text.Encoding.ASCII.GetBytes("RUN ! comment\n DEPTH = 30.5\n COUNT = 3\n TITLE = 'monopile'\n WAVES = 1.5 2.5\n/\n")));
			Assert.Equal("RUN", namelist.Name);
			// Keys are stored lower-case, as the Content check further down shows, so "depth"
			// finds DEPTH.
			Assert.Equal(30.5, namelist.GetDouble("depth", 0));
			Assert.Equal(3, namelist.GetInt("count", 0));
			Assert.Equal(new[] { 1.5, 2.5 }, namelist.GetDoubles("waves", null));
			Assert.Equal(-1, namelist.GetInt("missing", -1));

			var stream = new MemoryStream();
			using (var writer = new NamelistWriter(stream, "RUN"))
			{
				writer.Write("DEPTH", 30.5);
				writer.Write("TITLE", "monopile");
				writer.Write("SHALLOW", true);
				// Disposing after Close must not write a second terminator; the output holds one
				// "/".
				writer.Close();
			}

			// Text is written in single quotes and true as T.
			Assert.Equal("&RUN\nDEPTH = 30.5\nTITLE = 'monopile'\nSHALLOW = T\n/\n", System.Text.Encoding.UTF8.GetString(stream.ToArray()).Replace("\r\n", "\n"));
		}

		[Fact]
		public void NamelistSavesEachValueAndReadsItsOwnOutputBack()
		{
			var namelist = new Namelist { Name = "WAMIT" };
			namelist.Set("depth", 30.5);
			namelist.Set("title", "monopile");
			var stream = new MemoryStream();
			namelist.Save(stream);

			var loaded = new Namelist();
			loaded.Load(new MemoryStream(stream.ToArray()));
			Assert.Equal(("WAMIT", 30.5, "monopile"), (loaded.Name, loaded.GetDouble("depth", 0), loaded.GetString("title", null)));
		}

		[Fact]
		public void NamelistLoadedAgainTakesTheNewNameAndValues()
		{
			var namelist = new Namelist();
			namelist.Load(new MemoryStream(System.Text.Encoding.ASCII.GetBytes("&RUN\nDEPTH = 30.5\n/\n")));
			// A second Load replaces the name and all values rather than merging them.
			namelist.Load(new MemoryStream(System.Text.Encoding.ASCII.GetBytes("&WAMIT\nCOUNT = 3\n/\n")));
			Assert.Equal("WAMIT", namelist.Name);
			Assert.Equal(new[] { "count" }, namelist.Content.Select(pair => pair.Key));
		}

		[Fact]
		public void PanelOrientationFollowsTheWindingInXY()
		{
			var nodes = new Dictionary<int, Point3D> { [1] = new Point3D(0, 0, 0), [2] = new Point3D(1, 0, 0), [3] = new Point3D(1, 1, 0) };
			var calculator = new PanelOrientationCalculator();
			// Counterclockwise gives 1; clockwise, with a repeated node dropped, gives -1.
			Assert.Equal(1, calculator.CalculatePanelOrientation(new[] { 1, 2, 3 }, nodes));
			Assert.Equal(-1, calculator.CalculatePanelOrientation(new[] { 3, 2, 1, 1 }, nodes));
		}
	}
}
