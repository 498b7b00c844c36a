/*
 * Checks the Sesam file helpers on temporary directories. These cover FEM superelement path
 * building and splitting, and opening sibling superelements by number. They also cover writing a
 * listing file and reading its version back, plus Sesam name matching, SIF comparison that ignores
 * date lines, and glob-based file search. Each test that writes files makes its own temp
 * subdirectory and deletes it in a finally block.
 */
namespace SesamWindManager.Tests.SesamFiles
{
	using System.IO;
	using System.Linq;
	using GALDALOR.Sesam.Commons.IO;
	using GALDALOR.Sesam.Commons.IO.NET;
	using Xunit;

	public class SesamFilesTests
	{
		[Fact]
		public void SuperElementProviderOpensSiblingFemFilesByNumber()
		{
			string dir = Directory.CreateTempSubdirectory().FullName;
			try
			{
				// CreatePath builds a FEM path from a directory, prefix and number, and
				// SplitFemPath takes it apart again; a name without a number does not split.
				string top = FemHelper.CreatePath(dir, "Jacket", 3);
				File.WriteAllText(top, "top");
				File.WriteAllText(FemHelper.CreatePath(dir, "Jacket", 12), "leg");
				Assert.True(FemHelper.SplitFemPath(top, out string directory, out string prefix, out int number));
				Assert.Equal((dir, "Jacket", 3), (directory, prefix, number));
				Assert.False(FemHelper.SplitFemPath(Path.Combine(dir, "Jacket.FEM"), out _, out _, out _));

				// The provider takes the top-level number from the path and opens siblings in the
				// same directory by number. A number with no file, here 4, throws
				// FileNotFoundException.
				var provider = new SuperElementProvider(top);
				Assert.Equal(3, provider.TopLevelSuperElementNumber);
				using (var reader = new StreamReader(provider.OpenElement(12)))
				{
					Assert.Equal("leg", reader.ReadToEnd());
				}

				Assert.Throws<FileNotFoundException>(() => provider.OpenElement(4));
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void LisWriterWritesHeaderIndentedAndWrappedLinesThatLisHelperReadsBack()
		{
			string dir = Directory.CreateTempSubdirectory().FullName;
			try
			{
				// Only the base name of the input file is kept, in the working directory.
				string path = LisHelper.GetListingFile(dir, "/verbose /input=sub/model.inp");
				Assert.Equal(Path.Combine(dir, "model.lis"), path);
				var assembly = typeof(LisWriter).Assembly;
				using (var lis = new LisWriter(path))
				{
					lis.WriteSesamHeader(assembly, "Test run");
					// The listing is flushed as it goes, so the version can be read while it is open.
					Assert.Equal(assembly.GetSesamVersionString(), LisHelper.ReadVersion(path));
					// One Indent and two Unindents: the extra Unindent still leaves "flush left"
					// at column 0 without an error.
					lis.Indent();
					// From -0.2 with format "0", the test expects "x = 0 m" rather than "-0 m".
					lis.WriteLine("x = {0:0} m", -0.2);
					// A width of 10 splits "alpha beta gamma" into "alpha beta" and "gamma", both
					// kept at the four-space indent.
					lis.WriteWrappedLine(10, "alpha beta gamma");
					lis.Unindent();
					lis.Unindent();
					lis.WriteLine("flush left");
				}

				string[] lines = File.ReadAllLines(path);
				Assert.Matches(@"^[VD]\d+\.\d+-\d\d$", LisHelper.ReadVersion(path));
				// "Test run" centred in 30: 11 spaces each side.
				Assert.Contains("                        *           Test run           *", lines);
				// After the written lines, disposing adds a blank line, then "Time started" at x +
				// 5 and "Duration" at x + 7.
				int x = System.Array.IndexOf(lines, "    x = 0 m");
				Assert.Equal(new[] { "    alpha beta", "    gamma", "flush left", "" }, lines.Skip(x + 1).Take(4));
				Assert.StartsWith("Time started:  ", lines[x + 5]);
				Assert.Matches(@"^Duration:      \d+ ms$", lines[x + 7]);
				Assert.Null(LisHelper.ReadVersion(Path.Combine(dir, "missing.lis")));
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void FileHelperMatchesSesamNamesComparesSifIgnoringHeadersAndFindsFiles()
		{
			// The prefix and extension match regardless of case but need a number; 0 and a
			// trailing extra extension do not match.
			Assert.True(FileHelper.IsSesamFile("r12.sin", "R", ".SIN"));
			Assert.False(FileHelper.IsSesamFile("R0.SIN", "R", ".SIN"));
			Assert.False(FileHelper.IsSesamFile("R1.SIN.bak", "R", ".SIN"));

			string dir = Directory.CreateTempSubdirectory().FullName;
			try
			{
				string a = Path.Combine(dir, "a.FEM"), b = Path.Combine(dir, "b.FEM"), c = Path.Combine(dir, "c.FEM");
				File.WriteAllLines(a, new[] { "IDENT 1", "  DATE: 01-JAN-2020", "GCOORD 1 2 3" });
				File.WriteAllLines(b, new[] { "IDENT 1", "  DATE: 02-FEB-2021", "GCOORD 1 2 3" });
				File.WriteAllLines(c, new[] { "IDENT 1", "GCOORD 1 2 4" });
				// a and b differ only in their DATE lines and compare equal; a changed coordinate
				// makes a and c differ.
				Assert.True(FileHelper.AreSifFilesEqual(a, b));
				Assert.False(FileHelper.AreSifFilesEqual(a, c));

				Directory.CreateDirectory(Path.Combine(dir, "sub"));
				File.WriteAllText(Path.Combine(dir, "sub", "d.FEM"), "");
				File.WriteAllText(Path.Combine(dir, "sub", "d.LIS"), "");
				// With the default last argument only sub/d.FEM is returned; the top-level a and b
				// are left out as well as the excluded c. With false and no exclusions, all four
				// .FEM files are found, and d.LIS never is.
				var found = FileHelper.FindFiles(dir, new[] { "**/*.FEM" }, new[] { "**/c.FEM" });
				Assert.Equal(new[] { Path.Combine(dir, "sub", "d.FEM") }, found);
				Assert.Equal(4, FileHelper.FindFiles(dir, new[] { "**/*.FEM" }, new string[0], false).Count);
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}
	}
}
