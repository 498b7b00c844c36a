namespace SesamWindManager.Tests.SesamCommonsIO
{
	using System;
	using System.IO;
	using System.Text;
	using GALDALOR.Sesam.Commons.IO;
	using GALDALOR.Sesam.Commons.IO.Hydro;
	using OBBEBEX.One.Geometry;
	using Xunit;

	public class HydroAndTextFilesTests
	{
		private static MemoryStream Text(string text)
		{
			return new MemoryStream(Encoding.ASCII.GetBytes(text));
		}

		[Fact]
		public void MotionFileSavesFixedColumnsAndLoadsThemBack()
		{
			var motion = new MotionFile { Title = "run 1" };
			motion.Records.Add(new MotionFile.TimeRecord(new[] { 0.5, 1.25, 0, -2, 0, 0, 0, 0.1 }));
			var stream = new MemoryStream();
			motion.Save(stream);
			string[] lines = Encoding.UTF8.GetString(stream.ToArray()).Replace("\r\n", "\n").Split('\n');
			Assert.Equal("title=\"run 1\"", lines[0]);
			// Every column is 14 characters wide. Time is written in fixed notation and the other
			// values in exponent notation. This is the first data line, after the title and two
			// more header lines.
			Assert.Equal("      0.500000  1.250000E+00  0.000000E+00 -2.000000E+00  0.000000E+00  0.000000E+00  0.000000E+00  1.000000E-01", lines[3]);

			var loaded = new MotionFile();
			loaded.Load(new MemoryStream(stream.ToArray()));
			Assert.Equal(("run 1", "t,d1,d2,d3,d4,d5,d6,wav"), (loaded.Title, loaded.Variables));
			MotionFile.TimeRecord record = Assert.Single(loaded.Records);
			// Value 1 is Surge, value 3 Heave and value 7 WaveElevation.
			Assert.Equal((0.5, 1.25, -2.0, 0.1), (record.Time, record.Surge, record.Heave, record.WaveElevation));
		}

		[Fact]
		public void GeoFileReadsQuadsAndTrianglesZeroBased()
		{
			// One part, five nodes; a zero fourth node makes a triangle, a negative one still a quad.
			var geo = new GeoFile();
			geo.Load(Text("1 5 2 2\n0 2\n0 0 0\n1 0 0\n1 1 0\n0 1 0\n2 2 0\n1 2 3 -4\n3 5 4 0\n"));
			Assert.Equal(new Point3D(2, 2, 0), geo.Nodes[4]);
			GeoFile.GeoPart part = Assert.Single(geo.Parts);
			// File node numbers are one-based. 1 2 3 -4 becomes 0 1 2 3, and 3 5 4 0 becomes the
			// triangle 2 4 3.
			Assert.Equal(new[] { 0, 1, 2, 3 }, part.QuadIndices);
			Assert.Equal(new[] { 2, 4, 3 }, part.TriangleIndices);
		}

		[Fact]
		public void SsgFileReadsHeaderOfBothVersionsAndSheetPointsColumnByColumn()
		{
			var ssg = new SsgFile();
			ssg.Load(Text("version 2\nHull\n1 'free'\n1 10 0 -5 2 3 90 T\n1 1 2 1\n0 0 0 x\n0 0 -1\n1 0 0\n1 0 -1\n"));
			Assert.Equal((2.0, "Hull", 1, "free"), (ssg.Version, ssg.Title, ssg.SymmetryFlag, ssg.FreesurfaceType));
			Assert.Equal((new Vector3D(10, 0, -5), 2.0, 3.0, 90.0, true), (ssg.Translation, ssg.Heel, ssg.Trim, ssg.RotationZ, ssg.RotateFirst));
			SsgFile.Sheet sheet = Assert.Single(ssg.Sheets);
			// Highest indices 1 and 1 give 2 x 2 points; the second point read is row 1 of column 0.
			Assert.Equal((2, 2), (sheet.Rows, sheet.Columns));
			Assert.Equal(new Point3D(0, 0, -1), sheet.Positions[1, 0]);
			Assert.Equal(new Point3D(1, 0, 0), sheet.Positions[0, 1]);
			Assert.Null(sheet.Validate());

			// Version 1 with a free surface lists z translation, trim and x translation.
			var old = new SsgFile();
			old.Load(Text("Old hull\n0 'fs'\n0 -4 1.5 20\n"));
			Assert.Equal((1.0, new Vector3D(20, 0, -4), 1.5), (old.Version, old.Translation, old.Trim));
		}

		[Fact]
		public void TableWritesPaddedTextAndCsv()
		{
			var table = new Table<(string Name, double Mass)>(new[] { ("pile", 1234.4), ("tp", -0.2) });
			table.AddColumn("Name", "Part name", x => x.Name, alignment: Alignment.Left);
			table.AddColumn("Mass", "Part mass", x => x.Mass, "t", "0");
			// Widths 4 and 4; a unit of one character centres with the odd space on the right; -0 prints as 0.
			Assert.Equal("Name | Mass\n     |  t  \n-----+-----\npile | 1234\ntp   |    0\n\nName: Part name\nMass: Part mass\n", table.ToString().Replace("\r\n", "\n"));

			var stream = new MemoryStream();
			table.WriteCsv(stream);
			using (var reader = new StreamReader(new MemoryStream(stream.ToArray())))
			{
				// The CSV form puts the unit in the header after a space and separates fields with
				// semicolons.
				Assert.Equal("Name;Mass t\npile;1234\ntp;0\n", reader.ReadToEnd().Replace("\r\n", "\n"));
			}
		}

		[Fact]
		public void ParsingReaderReadsFieldsAcrossLinesAndNamesTheLineOnError()
		{
			using (var reader = new ParsingReader(Text("3 4.5e1 .T. skipped\n7 8\n1.5  abc\n")))
			{
				Assert.Equal((3, 45.0, true), (reader.ReadInt(), reader.ReadDouble(), reader.ReadBool()));
				reader.NextLine();
				Assert.Equal(7, reader.ReadInt());
				// ReadFields takes the whole next line, dropping the 8 left on line 2.
				Assert.Equal(new[] { "1.5", "abc" }, reader.ReadFields());
				Assert.Equal(3, reader.LineNumber);
				var error = Assert.Throws<FormatException>(() => reader.ReadDouble());
				Assert.Contains("line 3", error.Message);
			}
		}

		[Fact]
		public void ParsingReaderSkipsBlankLinesBetweenFields()
		{
			using (var reader = new ParsingReader(Text("1 2\n\n   \n3\n")))
			{
				Assert.Equal((1, 2, 3), (reader.ReadInt(), reader.ReadInt(), reader.ReadInt()));
				Assert.Equal(4, reader.LineNumber);
			}
		}
	}
}
