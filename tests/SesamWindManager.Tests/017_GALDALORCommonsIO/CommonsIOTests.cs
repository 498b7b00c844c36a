/*
 * Tests the Commons IO readers and writers against small inputs held in memory: semicolon and
 * comma CSV reading, CSV export with formatted columns, whitespace splitting and command-line
 * switch parsing. Each test builds its input with Text or a MemoryStream and checks the parsed
 * values directly.
 */
namespace SesamWindManager.Tests.CommonsIO
{
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Text;
	using GALDALOR.Commons.IO;
	using Xunit;

	public class CommonsIOTests
	{
		/// <summary>
		/// The stream starts at position 0, so a reader sees the text from its first byte.
		/// </summary>
		private static Stream Text(string text)
		{
			return new MemoryStream(Encoding.UTF8.GetBytes(text));
		}

		[Fact]
		public void CsvReaderTakesTheFirstLineAsHeaderAndCountsDataLines()
		{
			using (var reader = new CsvReader(Text("a;b\n1;2\n3;4\n"), ';'))
			{
				Assert.Equal(new[] { "a", "b" }, reader.Header);
				Assert.Equal(new[] { "1", "2" }, reader.ReadRecord());
				Assert.Equal(new[] { "3", "4" }, reader.ReadRecord());
				// The count includes the header, so two data records bring it to 3.
				Assert.Equal(3, reader.CurrentLineNumber);
				// A null record marks the end of the input; there is no exception.
				Assert.Null(reader.ReadRecord());
			}
		}

		[Fact]
		public void CsvResultReaderGivesNaNForValuesThatDoNotParse()
		{
			// No separator is passed and the input uses commas. The header row yields no values. A
			// cell that does not parse, such as "abc", becomes NaN instead of failing the whole
			// row.
			using (var reader = new CsvResultReader(Text("x,y\n1.5,abc\n2,3\n")))
			{
				var rows = reader.ReadAll().ToList();
				Assert.Equal(2, rows.Count);
				Assert.Equal(1.5, rows[0][0]);
				Assert.True(double.IsNaN(rows[0][1]));
				Assert.Equal(new[] { 2.0, 3.0 }, rows[1]);
			}
		}

		[Fact]
		public void CsvWriterWritesHeaderAndFormattedRowsAndSkipsNulls()
		{
			var stream = new MemoryStream();
			using (var writer = new CsvWriter<string>(stream) { FormatProvider = CultureInfo.InvariantCulture })
			{
				writer.AddColumn("Name", s => s);
				// Under the invariant culture with format F2, "ab" gives 2 * 1.5 = 3 → "3.00" and
				// "abcd" gives 6 → "6.00".
				writer.AddColumn("Length", s => s.Length * 1.5, "F2");
				writer.Export(new[] { "ab", null, "abcd" });
				// Dropping CR and a leading UTF-8 byte order mark makes the check independent of
				// line endings and preamble. The expected text has no row for the null item.
				var text = Encoding.UTF8.GetString(stream.ToArray()).Replace("\r", string.Empty).TrimStart('\uFEFF');
				Assert.Equal("Name;Length\nab;3.00\nabcd;6.00\n", text);
			}
		}

		[Fact]
		public void WhitespaceParserSplitsOnAnyWhitespaceAndRejectsText()
		{
			Assert.Equal(new[] { "a", "b", "c" }, WhitespaceParser.Parse("  a \t b\n c "));
			Assert.Equal(new[] { 1.0, -2.5e3 }, WhitespaceParser.ParseToDouble(" 1   -2.5E3"));
			Assert.Throws<System.FormatException>(() => WhitespaceParser.ParseToDouble("1 x"));
		}

		private enum Mode { Fast, Slow }

		[Fact]
		public void CommandLineReadsSwitchesValuesAndFlags()
		{
			// The switches mix the prefixes -, / and -- with the separators = and :. "-in" takes
			// the next argument as its value without the quotes. "-verbose" is followed by another
			// switch and "-last" ends the list, so both read as true flags.
			var line = new CommandLine(new[] { "-in", "\"a b.txt\"", "/n=3", "--mode:slow", "-verbose", "-x=1", "-x=2", "-last" });
			Assert.Equal("a b.txt", line["in"]);
			Assert.Equal(3, line.GetValue("n", 0));
			Assert.Equal(Mode.Slow, line.GetValue("mode", Mode.Fast));
			Assert.True(line.GetValue("verbose", false));
			// "-x" is given twice and the first value wins.
			Assert.Equal("1", line["x"]);
			Assert.True(line.GetValue("last", false));
			Assert.Equal(2.5, line.GetValue("missing", 2.5));
			Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => line["missing"]);
		}
	}
}
