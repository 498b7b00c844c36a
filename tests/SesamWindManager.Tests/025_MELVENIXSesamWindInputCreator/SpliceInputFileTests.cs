/*
 * Tests SpliceInputFile, which reads and rewrites the MODEL prefix and the LVEC load vector count
 * in a splice input file. Each instance works on its own temporary file, and Dispose deletes it.
 */
using System;
using System.IO;
using MELVENIX.Sesam.Wind.InputCreator;
using Xunit;

namespace SesamWindManager.Tests.SesamWindInputCreator
{
    public class SpliceInputFileTests : IDisposable
    {
        private readonly string file = Path.Combine(Path.GetTempPath(), "t025_splice_" + Guid.NewGuid().ToString("N") + ".inp");

        public void Dispose()
        {
            File.Delete(file);
        }

        [Fact]
        public void SpliceInputFollowsTheStructurePrefixAndTheNumberOfLoadCases()
        {
            File.WriteAllLines(file, new[] { "% splice", "SUPE    1", "MODEL   Old", "LOAD    Loads", "END" });

            Assert.Equal("Old", SpliceInputFile.FindPrefixFromSpliceInputFile(file));
            // The file has no LVEC line, so the count reads as 0.
            Assert.Equal(0, SpliceInputFile.GetNumberOfLoadVectors(file));

            SpliceInputFile.ReplacePrefixInSpliceInputFile(file, "Jacket");
            SpliceInputFile.UpdateNumberOfLoadVectorsSpliceInp(file, 12);

            Assert.Equal("Jacket", SpliceInputFile.FindPrefixFromSpliceInputFile(file));
            Assert.Equal(12, SpliceInputFile.GetNumberOfLoadVectors(file));
            // The prefix is replaced in place. The missing LVEC line is inserted after LOAD and
            // before END, padded to the same 8-character keyword column.
            Assert.Equal(new[] { "% splice", "SUPE    1", "MODEL   Jacket", "LOAD    Loads", "LVEC    12", "END" }, File.ReadAllLines(file));
        }
    }
}
