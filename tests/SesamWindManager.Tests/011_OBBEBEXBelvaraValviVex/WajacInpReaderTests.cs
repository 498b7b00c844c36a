/*
 * Checks readers that take values from a fixed-width input file, where each card is a 10-character
 * name followed by fields of 10, 5 or 3 characters. Each reader runs from Start as a task and
 * hands its result to NotifyCompleteEvent. Handlers are therefore attached before Start, and
 * Task.WaitAll waits for every reader before the asserts. Further tests cover defaults for missing
 * cards, skipping of lines too short to read, and the marine growth lookup built from MGRW and
 * MEMGRW rows. Each test writes its files in its own temporary folder, which Dispose deletes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBBEBEX.Belvara.ValviVex.WajacInpReader;
using Xunit;

namespace SesamWindManager.Tests.BelvaraValviVex
{
    public class WajacInpReaderTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder, and
        /// Dispose removes it with all its files.
        /// </summary>
        private readonly string folder = Directory.CreateTempSubdirectory("wajacinp_").FullName;

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private string Write(params string[] lines)
        {
            // A GUID name keeps each written file separate from any other file in the folder.
            string file = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".INP");
            File.WriteAllLines(file, lines);
            return file;
        }

        [Fact]
        public void EachReaderTakesItsFixedWidthFields()
        {
            // Interpolation pads each field to its width. A negative width left-aligns the card
            // name, and a positive one right-aligns a number.
            string file = Write(
                "% Wajac input",
                $"{"DPTH",-10}{"35.5",10}",
                $"{"CONS",-10}{"9.81",10}{"1.225",10}{"1030.",10}",
                $"{"MUDP",-10}{"-35.5",10}",
                $"{"MGRW",-10}{"0.",10}{"25.",10}{"0.1",10}{"0.02",10}{"1.",10}{"2",5}{"0.5",10}",
                $"{"MGRW",-10}{"25.",10}{"40.",10}{"0.3",10}{"0.",10}{"0.",10}{"2",5}{"-1.",10}",
                $"{"MGRW",-10}{"-1.",10}{"-20.",10}{"0.05",10}{"0.",10}{"0.",10}{"3.",5}{"0",3}",
                $"{"MEMGRW",-10}{"10.",10}{"20.",10}{"5.",10}{"1",5}{"2",5}{"3",5}");
            double depth = -1, rho = -1, mudline = -1;
            List<(double z1, double z2, double hmgrw, double hrough, double opt, int imem, double grwf)> mgrw = null;
            List<(int MemNr, int MemoNr, int MemInc, int Ninc1, int Ninc2, int Imem)> memgrw = null;

            var getDepth = new GetDepth(file);
            getDepth.NotifyCompleteEvent += d => depth = d;
            var getRho = new GetRHO(file);
            getRho.NotifyCompleteEvent += r => rho = r;
            var getMudline = new GetMudline(file);
            getMudline.NotifyCompleteEvent += m => mudline = m;
            var getMgrw = new GetMGRW(file);
            getMgrw.NotifyCompleteEvent += m => mgrw = m;
            var getMemgrw = new GetMEMGRW(file);
            getMemgrw.NotifyCompleteEvent += m => memgrw = m;
            System.Threading.Tasks.Task.WaitAll(getDepth.Start(), getRho.Start(), getMudline.Start(), getMgrw.Start(), getMemgrw.Start());

            // DPTH gives the depth, the third CONS field gives rho, and MUDP gives the mudline.
            Assert.Equal(35.5, depth);
            Assert.Equal(1030, rho);
            Assert.Equal(-35.5, mudline);
            // The grwf -1 row is left out; a short last field is read to the end of the line.
            Assert.Equal(new List<(double, double, double, double, double, int, double)> { (0, 25, 0.1, 0.02, 1, 2, 0.5), (-1, -20, 0.05, 0, 0, 3, 0) }, mgrw);
            // The one MEMGRW line gives MemNr 10, MemoNr 20 and MemInc 5, followed by 1, 2 and 3.
            Assert.Equal((10, 20, 5, 1, 2, 3), Assert.Single(memgrw));
        }

        [Fact]
        public void MissingCardsGiveDefaults()
        {
            // Without DPTH or CONS cards, the readers still complete, with depth 0 and rho 1025.
            // An MGRW line holding only two fields yields no rows.
            string file = Write("% nothing here", $"{"MGRW",-10}{"0.",10}{"25.",10}");
            double depth = -1, rho = -1;
            List<(double z1, double z2, double hmgrw, double hrough, double opt, int imem, double grwf)> mgrw = null;
            var getDepth = new GetDepth(file);
            getDepth.NotifyCompleteEvent += d => depth = d;
            var getRho = new GetRHO(file);
            getRho.NotifyCompleteEvent += r => rho = r;
            var getMgrw = new GetMGRW(file);
            getMgrw.NotifyCompleteEvent += m => mgrw = m;
            System.Threading.Tasks.Task.WaitAll(getDepth.Start(), getRho.Start(), getMgrw.Start());

            Assert.Equal(0, depth);
            Assert.Equal(1025, rho);
            Assert.Empty(mgrw);
        }

        [Fact]
        public void ALineThatCannotBeReadIsSkipped()
        {
            // Each card has one short line and one full line. Only the full lines come through,
            // and a short line does not stop the reader from reading the lines after it.
            string file = Write(
                $"{"MGRW",-10}{"0.",10}{"25.",10}",
                $"{"MGRW",-10}{"25.",10}{"40.",10}{"0.3",10}{"0.",10}{"0.",10}{"2",5}{"1.",10}",
                $"{"MEMGRW",-10}{"10.",10}",
                $"{"MEMGRW",-10}{"30.",10}{"0.",10}{"0.",10}{"0",5}{"0",5}{"2",5}");
            List<(double z1, double z2, double hmgrw, double hrough, double opt, int imem, double grwf)> mgrw = null;
            List<(int MemNr, int MemoNr, int MemInc, int Ninc1, int Ninc2, int Imem)> memgrw = null;
            var getMgrw = new GetMGRW(file);
            getMgrw.NotifyCompleteEvent += m => mgrw = m;
            var getMemgrw = new GetMEMGRW(file);
            getMemgrw.NotifyCompleteEvent += m => memgrw = m;
            System.Threading.Tasks.Task.WaitAll(getMgrw.Start(), getMemgrw.Start());

            Assert.Equal((25, 40, 0.3, 0, 0, 2, 1), Assert.Single(mgrw));
            Assert.Equal((30, 0, 0, 0, 0, 2), Assert.Single(memgrw));
        }

        [Fact]
        public void MarineGrowthIsLookedUpByZoneOrInterpolated()
        {
            // The first row gives imem 1 a zone from 0 to 25. Rows two and three belong to imem 2,
            // with second fields -20 and -10. The last row gives imem 0 a zone from 0 to 50.
            var mgrw = new List<(double z1, double z2, double hmgrw, double hrough, double opt, int imem, double grwf)>
            {
                (0, 25, 0.1, 0, 0, 1, 1),
                (-1, -20, 0.1, 0, 0, 2, 1),
                (-1, -10, 0.05, 0, 0, 2, 1),
                (0, 50, 0.02, 0, 0, 0, 1),
            };
            // Members 10 to 20 in steps of 5 get imem 1, and the single entries 15 and 30 get imem
            // 2.
            var memgrw = new List<(int, int, int, int, int, int)> { (10, 20, 5, 0, 0, 1), (15, 0, 0, 0, 0, 2), (30, 0, 0, 0, 0, 2) };

            // The range maps 10, 15 and 20; the later single entry for 15 does not override it.
            Assert.Equal(new Dictionary<int, int> { { 10, 1 }, { 15, 1 }, { 20, 1 }, { 30, 2 } }, GetMarineGrowthFor.CreateBeamImemDictionary(memgrw));
            // A range with MemInc 0 is left out instead of looping for ever.
            var zeroIncrement = System.Threading.Tasks.Task.Run(() => GetMarineGrowthFor.CreateBeamImemDictionary(new List<(int, int, int, int, int, int)> { (40, 50, 0, 0, 0, 3) }));
            Assert.True(zeroIncrement.Wait(TimeSpan.FromSeconds(10)));
            Assert.Empty(zeroIncrement.Result);
            // Between the imem 2 points at -20 (0.1) and -10 (0.05), -15 lies midway and gives
            // 0.075. -5 lies outside both points and gives 0.
            Assert.Equal(0.075, GetMarineGrowthFor.GetGrowthForImemAtCoordinate(2, -15, mgrw), 10);
            Assert.Equal(0, GetMarineGrowthFor.GetGrowthForImemAtCoordinate(2, -5, mgrw));

            var growth = new GetMarineGrowthFor(mgrw, memgrw);
            // Beam 15 has imem 1 through the range, so its end at 10 falls in the 0 to 25 zone and
            // gets 0.1, while its end at 30 gets 0. Beam 30 has imem 2, giving 0.1 at -20 and 0.05
            // at -10.
            Assert.Equal(Tuple.Create(0.1, 0.0), growth.TwoNodedBeam(15, 10, 30));
            Assert.Equal(Tuple.Create(0.1, 0.05), growth.TwoNodedBeam(30, -20, -10));
            // A beam without MEMGRW takes the imem 0 rows.
            Assert.Equal(Tuple.Create(0.02, 0.02), growth.TwoNodedBeam(99, 1, 2));
            // Removing the imem 0 row leaves beam 99 with no matching row, so both of its ends get
            // 0.
            mgrw.RemoveAt(3);
            Assert.Equal(Tuple.Create(0.0, 0.0), new GetMarineGrowthFor(mgrw, memgrw).TwoNodedBeam(99, 1, 2));
        }
    }
}
