/*
 * Covers merging of SIN result files, wave height readers, checks for unfinished result files, and
 * the job description tables. WriteSif and ReadSif write and read SIF cards in a per-instance temp
 * folder. The merger is created for that folder and is given bare file names. Merge results are
 * checked through their return codes and by reading the output cards back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GALDALOR.Sesam.Commons.IO;
using MELVENIX.Sesam.Sif.FatigueResultMapper;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.WaveHeights;
using Xunit;

namespace SesamWindManager.Tests.SesamWindCommon.Helpers
{
    public class ResultFilesTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "t024results_" + Guid.NewGuid().ToString("N"));

        public ResultFilesTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// IEND is optional so that a test can produce a permanent results file that was never
        /// finished.
        /// </summary>
        private void WriteSif(string name, bool withEnd, params (string ident, double[] data)[] cards)
        {
            // The using declaration disposes the writer when the method ends, after IEND is
            // written, so the file is complete before anything reads it.
            using var writer = new SifWriter(File.Create(Path.Combine(folder, name)));
            foreach (var (ident, data) in cards)
            {
                writer.WriteCard(ident, data);
            }

            if (withEnd)
            {
                writer.WriteCard("IEND", 0);
            }
        }

        private List<SifCard> ReadSif(string name)
        {
            var cards = new List<SifCard>();
            using var reader = new SifReader(File.OpenRead(Path.Combine(folder, name)));
            SifCard card;
            // ReadCard returns null at end of stream, which ends the loop.
            while ((card = reader.ReadCard()) != null)
            {
                cards.Add(card);
            }

            return cards;
        }

        [Fact]
        public void SinMergeKeepsThePermanentResultsAsLoadCasesAfterTheTimeSteps()
        {
            WriteSif("dynR1.SIN", true, ("GCOORD", new[] { 1d, 0, 0, -10 }), ("RVFORCES", new[] { 1d, 7, 1, 2, 3 }),
                ("RVFORCES", new[] { 2d, 7, 4, 5, 6 }));
            WriteSif("StaticLoadsFile_R1.SIN", true, ("GCOORD", new[] { 1d, 0, 0, -10 }), ("RVFORCES", new[] { 1d, 7, 10, 20, 30 }),
                ("RVFORCES", new[] { 2d, 7, 40, 50, 60 }));

            // The file names are relative to the folder given to the factory; 0 means the merge
            // succeeded.
            int result = FatigueResultMergerFactory.Create(folder).Merge("dynR1.SIN", "StaticLoadsFile_R1.SIN", "DynamicAndPerm_R1.SIN");

            Assert.Equal(0, result);
            var merged = ReadSif("DynamicAndPerm_R1.SIN");
            // The output holds the header card, the two dynamic time steps, the two permanent
            // results and IEND; the static file's GCOORD is not repeated.
            Assert.Equal(new[] { "GCOORD", "RVFORCES", "RVFORCES", "RVFORCES", "RVFORCES", "IEND" }, merged.Select(c => c.Ident));
            // The dynamic steps keep their own numbers and values.
            Assert.Equal(new[] { 2d, 7, 4, 5, 6 }, merged[2].Data.Take(5));
            // Gravity and buoyancy follow the two time steps as load cases 3 and 4.
            Assert.Equal(new[] { 3d, 7, 10, 20, 30 }, merged[3].Data.Take(5));
            // The permanent cases are renumbered after the dynamic ones: 1 becomes 3 and 2 becomes
            // 4.
            Assert.Equal(new[] { 4d, 7, 40, 50, 60 }, merged[4].Data.Take(5));
        }

        [Fact]
        public void SinMergeTellsMissingAndIncompleteInput()
        {
            WriteSif("dynR1.SIN", true, ("RVFORCES", new[] { 1d, 7, 1, 2, 3 }));
            WriteSif("perm.SIN", false, ("RVFORCES", new[] { 1d, 7, 1, 2, 3 }));
            var merger = FatigueResultMergerFactory.Create(folder);

            // A missing permanent file gives -1 and a permanent file without IEND gives -2; in
            // neither case is an output file created.
            Assert.Equal(-1, merger.Merge("dynR1.SIN", "none.SIN", "out.SIN"));
            Assert.Equal(-2, merger.Merge("dynR1.SIN", "perm.SIN", "out.SIN"));
            Assert.False(File.Exists(Path.Combine(folder, "out.SIN")));
        }

        [Fact]
        public void WaveHeightsAreReadFromTheWajacListingAndTheSeriesFile()
        {
            string lis = Path.Combine(folder, "WAJAC.LIS");
            File.WriteAllLines(lis, new[]
            {
                "Regular wave: height 50 m, period 10 s, depth 20 m, 3 time steps of 1 s",
                "Load case 1: time 0 s, surface elevation 1.5 m",
                "Load case 2: time 1 s, surface elevation -0.25 m",
                "Load case 3: time 2 s, surface elevation -25 m"
            });
            string ser = Path.Combine(folder, "withWave_PostProcessing.SER");
            File.WriteAllLines(ser, new[] { "# time elevation", "0.0 0.5", "0.5\t-1E-1" });

            // One elevation is read per load case; -25 lies below the 20 m depth passed in and is
            // limited to -20.
            Assert.Equal(new[] { 1.5, -0.25, -20 }, LisWaveHeightReader.GetListOfWaveHeights(lis, 20));
            // The comment line is skipped, the second column is read, and tab separators and
            // exponent notation are accepted ("-1E-1" gives -0.1).
            Assert.Equal(new[] { 0.5, -0.1 }, SerWaveHeightReader.GetListOfWaveHeights(ser));
            // A listing file is not in the time series layout, so reading it as a series file
            // throws.
            Assert.Throws<InvalidDataException>(() => SerWaveHeightReader.GetListOfWaveHeights(lis));
        }

        [Fact]
        public void ResultFilesThatWereNotFinishedAreCorrupt()
        {
            string sin = Path.Combine(folder, "R1.SIN");
            // The file ends in five null bytes preceded by non-null bytes.
            File.WriteAllBytes(sin, new byte[] { 65, 66, 0, 0, 0, 0, 0 });
            string sum = Path.Combine(folder, "F1.SIF");
            File.WriteAllLines(sum, new[] { "IDENT 1", "DATA 2", "IEND 0", "" });

            // True only when the last N bytes are all null: 5 holds, but 6 includes a non-null
            // byte.
            Assert.True(CorruptFiles.FileEndsWithNullCharacters(sin, 5));
            Assert.False(CorruptFiles.FileEndsWithNullCharacters(sin, 6));
            // An "IEND" line near the end makes the file count as finished, despite the trailing
            // blank line; once it is removed the check reports the file as incomplete.
            Assert.False(CorruptFiles.FileDoesNotHaveIdentInLastTwoLines(sum));
            File.WriteAllLines(sum, new[] { "IDENT 1", "DATA 2" });
            Assert.True(CorruptFiles.FileDoesNotHaveIdentInLastTwoLines(sum));
        }

        [Fact]
        public void CloudJobDescriptionsTellSuperelementJobsFromAnalyses()
        {
            // The keys are enum member names: the Bladed format is included, while None and the
            // structural analysis tag are not; that tag is found in the analysis table instead.
            var superelementJobs = CommonConstants.GetSuperelementJobDescriptions();

            Assert.Contains(nameof(SuperelementFormatType.Bladed), superelementJobs.Keys);
            Assert.DoesNotContain(nameof(SuperelementFormatType.None), superelementJobs.Keys);
            Assert.DoesNotContain(nameof(JobDescriptionTag.StructuralAnalysis), superelementJobs.Keys);
            Assert.Contains(nameof(JobDescriptionTag.StructuralAnalysis), CommonConstants.GetAnalysisJobDescriptions().Keys);
            // The prefix is followed by the type name and a trailing space; None contributes no
            // name and gives a single space.
            Assert.Equal(" for superelement Bladed ", CommonConstants.GetTypeInfo(SuperelementFormatType.Bladed, " for superelement "));
            Assert.Equal(" ", CommonConstants.GetTypeInfo(SuperelementFormatType.None, " for superelement "));
        }
    }
}
