/*
 * Gives marine growth values at the two end heights of a beam. The constructor turns the MEMGRW
 * records into a map from beam number to imem group, once. Each query then reads that group's MGRW
 * records, either from a band that contains the height or by interpolating a height profile. Beams
 * with no group use group 0 when any record has it, and get zero growth otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace OBBEBEX.Belvara.ValviVex.WajacInpReader
{
    public class GetMarineGrowthFor
    {
        private readonly Dictionary<int, int> _beamImemDictionary;

        private readonly List<(double z1, double z2, double hmgrw, double hrough, double opt, int imem, double grwf)> _mgrw;

        public GetMarineGrowthFor(
            List<(double z1, double z2, double hmgrw, double hrough, double opt, int imem, double grwf)> mgrw,
            List<(int memNr, int memoNr, int memNinc, int ninc1, int ninc2, int imem)> memgrw)
        {
            _mgrw = mgrw;
            _beamImemDictionary = CreateBeamImemDictionary(memgrw);
        }

        public Tuple<double, double> TwoNodedBeam(int beamNumber, double startNodeZcoord, double endNodeZcoord)
        {

            double growthForStart;
            if (!_beamImemDictionary.ContainsKey(beamNumber))
            {
                if (_mgrw.Any(x => x.imem == 0))
                {
                    growthForStart = GetGrowthForImemAtCoordinate(0, startNodeZcoord, _mgrw);
                    var defaultGrowthForEnd = GetGrowthForImemAtCoordinate(0, endNodeZcoord, _mgrw);
                    return new Tuple<double, double>(growthForStart, defaultGrowthForEnd);
                }
                else
                {
                    return new Tuple<double, double>(0, 0);
                }

            }

            growthForStart = GetGrowthForImemAtCoordinate(_beamImemDictionary[beamNumber], startNodeZcoord, _mgrw);
            var growthForEnd = GetGrowthForImemAtCoordinate(_beamImemDictionary[beamNumber], endNodeZcoord, _mgrw);
            return new Tuple<double, double>(growthForStart, growthForEnd);
        }

        public static Dictionary<int, int> CreateBeamImemDictionary(
            List<(int MemNr, int MemoNr, int MemInc, int Ninc1, int Ninc2, int Imem)> memgrw)
        {
            var dictionary = new Dictionary<int, int>();
            try
            {
                foreach (var item in memgrw)
                {
                    int memNr = item.MemNr;
                    int memoNr = item.MemoNr;
                    int memInc = item.MemInc;
                    int imem = item.Imem;

                    // A zero memoNr means the record names one beam. Otherwise it covers memNr to
                    // memoNr in steps of memInc: (10, 16, 3) gives beams 10, 13 and 16. A record
                    // with a nonzero memoNr and a step of zero or less adds nothing, and the first
                    // record that names a beam wins over later ones.
                    if (memoNr == 0)
                    {
                        if (!dictionary.ContainsKey(memNr))
                        {
                            dictionary.Add(memNr, imem);
                        }

                    }
                    else if (memInc > 0)
                    {

                        for (int i = memNr; i <= memoNr; i += memInc)
                        {
                            if (!dictionary.ContainsKey(i))
                            {
                                dictionary.Add(i, imem);
                            }
                        }
                    }
                }

            }
            catch (Exception exception)
            {
                // A null list is caught here and gives an empty map, so every beam falls back to
                // group 0.
                Console.WriteLine("Exception in:CreateBeamImemDictionary => " + CallStack.Remove(exception));

            }

            return dictionary;
        }

        public static double GetGrowthForImemAtCoordinate(int imem, double zCoord,
            List<(double z1, double z2, double hmgrw, double hrough, double opt, int imem, double grwf)> mgrw)
        {
            try
            {
                var mgrwForImem = mgrw.Where(x => x.imem == imem);

                foreach (var growth in mgrwForImem)
                {
                    double z1 = growth.z1;
                    double z2 = growth.z2;
                    double hmgrw = growth.hmgrw;

                    // Records with z1 of zero or more are bands: the first one in list order with
                    // z1 <= zCoord <= z2 gives its hmgrw directly. Records with a negative z1
                    // never match here and form the profile below.
                    if (z1 >= 0 && z1 <= zCoord && zCoord <= z2)
                    {
                        Console.WriteLine("{0} <= {2} <= {1}: {3}", z1, z2, zCoord, hmgrw);
                        return hmgrw;
                    }
                }

                // The profile maps z2 to hmgrw in ascending z2. A height equal to a key returns
                // that value unchanged.
                var sortedGrowths = SortedGrowthByHeightList(imem, mgrw);
                if (sortedGrowths.ContainsKey(zCoord))
                {
                    return sortedGrowths[zCoord];
                }

                // An empty profile makes First throw, and the catch turns that into 0. Below the
                // lowest key, the first pair forms both ends of the interpolation and yields 0.
                // Above the highest key the loop ends and 0 is returned.
                var lastGrowth = sortedGrowths.First();

                // lastGrowth trails the largest key below zCoord, and the first key at or above
                // zCoord closes the span. Keys -20 with 0.1 and -5 with 0.05 at zCoord -10 give
                // 0.1 - 0.05 × 10/15 ≈ 0.067.
                foreach (var nextGrowth in sortedGrowths)
                {
                    if (zCoord > nextGrowth.Key)
                    {
                        lastGrowth = nextGrowth;
                        continue;
                    }
                    return Interpolate(lastGrowth, zCoord, nextGrowth);
                }

            }
            catch (Exception exception)
            {
                Console.WriteLine("Exception in:GetGrowthForImemAtCoordinate => " + CallStack.Remove(exception));
            }

            return 0;
        }

        private static double Interpolate(KeyValuePair<double, double> lastGrowth, double zCoord, KeyValuePair<double, double> nextGrowth)
        {
            var interpolate = lastGrowth.Value + (nextGrowth.Value - lastGrowth.Value) * ((zCoord - lastGrowth.Key) / (nextGrowth.Key - lastGrowth.Key));
            // A zero-width span gives NaN, which becomes 0 here.
            return double.IsNaN(interpolate) ? 0 : interpolate;
        }

        private static SortedList<double, double> SortedGrowthByHeightList(int imem,
            List<(double z1, double z2, double hmgrw, double hrough, double opt, int imem, double grwf)> mgrw)
        {
            var sorted = new SortedList<double, double>();
            foreach (var growth in mgrw.Where(x => x.imem == imem).Where(x => x.z1 < 0))
            {
                var z2 = growth.z2;
                var hmgrw = growth.hmgrw;

                // Add throws on a repeated z2 within one group, and the caller's catch then
                // returns 0 for the whole lookup.
                sorted.Add(z2, hmgrw);
            }

            return sorted;
        }
    }
}
