/*
 * Tests the mergers that add interface wind loads or seismic accelerations to structural load
 * files, plus the reader that finds a file's load-case range. Each test writes minimal card files
 * with SifWriter into its own temporary folder and runs one merger or generator through Execute.
 * It then reads the written cards back with the Cards helper and checks single fields.
 * Configuration writes a fresh structure file on every call, so each run sees interface node 10
 * and a prescribed node 1. Mergers report failure through a success flag and error text rather
 * than exceptions, and the tests assert on that text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GALDALOR.Sesam.Commons.IO;
using MELVENIX.Sesam.SifApi.Core;
using MELVENIX.Sesam.Wind.Helpers.FEMFile;
using MELVENIX.Sesam.Wind.NewDataMerger.Seismic;
using MELVENIX.Sesam.Wind.NewDataMerger.Wind;
using Xunit;

namespace SesamWindManager.Tests.SesamWindConverters
{
    public class MergerTests : IDisposable
    {
        private readonly string folder = Directory.CreateTempSubdirectory("t027merge_").FullName;

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Writes the cards in the given order and always closes with IEND; with no cards the file
        /// holds only IEND.
        /// </summary>
        private string WriteFem(string name, params (string id, double[] values)[] cards)
        {
            string path = Path.Combine(folder, name);
            using (var writer = new SifWriter(File.Create(path)))
            {
                foreach ((string id, double[] values) in cards)
                {
                    writer.WriteCard(id, values);
                }

                writer.WriteCard("IEND", 0.0, 0.0, 0.0, 0.0);
            }

            return path;
        }

        // Structure with interface node external 10 = internal 2 at z 20, and a prescribed node 1 at z 0.
        private string WriteStructure()
        {
            // GNODE maps external ids 5 and 10 to internal nodes 1 and 2; the BNBCD cards give
            // node 1 code 2 and node 2 code 4 in all six degrees of freedom.
            return WriteFem("jacket_T1.FEM",
                ("GNODE", new double[] { 5, 1, 6, 123456 }), ("GNODE", new double[] { 10, 2, 6, 123456 }),
                ("GCOORD", new double[] { 1, 0, 0, 0 }), ("GCOORD", new double[] { 2, 0, 0, 20 }),
                ("BNBCD", new double[] { 1, 6, 2, 2, 2, 2, 2, 2 }), ("BNBCD", new double[] { 2, 6, 4, 4, 4, 4, 4, 4 }));
        }

        /// <summary>
        /// Reads the whole file and keeps only the cards named ident.
        /// </summary>
        private static List<ISifData> Cards(string file, string ident) => MELVENIX.Sesam.Wind.Helpers.FEMFile.Cards.GetCardsWithName(MELVENIX.Sesam.Wind.Helpers.FEMFile.Cards.ReadCardsFromFile(file), ident);

        /// <summary>
        /// Increment 0.5 over SimulationLength 1 gives time steps 0, 0.5 and 1, and Prefix names
        /// the wave-load file the merge starts from.
        /// </summary>
        private WindOperatorConfiguration Configuration(string windFile) => new WindOperatorConfiguration
        {
            Prefix = "jacket_withWave_L1.FEM",
            WorkingDirectory = folder,
            ExternalNodeId = 10,
            WindDataFile = windFile,
            Increment = 0.5,
            WindDirection = 90,
            SimulationLength = 1,
            StructureFilePath = WriteStructure(),
            CheckBnbcdForInterfacePoints = true
        };

        [Fact]
        public void WindMergeInterpolatesRotatesAndAddsTheWindToTheWajacLoads()
        {
            // An existing wave load in load case 1 on node 1 (field 4), which the merge must keep.
            WriteFem("jacket_withWave_L1.FEM", ("BNLOAD", new double[] { 1, 0, 0, 0, 1, 6, 7, 0, 0, 0, 0, 0 }));
            string wind = Path.Combine(folder, "site.interface");
            // Each row is a time followed by six components; Fz stays -5, so the rotation leaves
            // it unchanged.
            File.WriteAllText(wind, "# time Fx Fy Fz Mx My Mz\n0 100 0 -5 0 10 0\n1 200 0 -5 0 20 0\n");

            var (success, sestraInputFile, errorInfo) = new WindMerger(Configuration(wind)).Execute();

            Assert.True(success, errorInfo);
            // The output name inserts "new_" in front of the L-number of the prefix.
            Assert.Equal("jacket_withWave_new_L1.FEM", sestraInputFile);
            List<ISifData> loads = Cards(Path.Combine(folder, sestraInputFile), "BNLOAD");
            // Four cards: the wave card on node 1, plus a wind card on node 2 for each of the
            // three time steps.
            Assert.Equal(4, loads.Count);
            // Load case 2 is the middle step, t = 0.5, halfway between the rows at 0 and 1.
            ISifData middle = loads.Single(c => c[0] == 2 && c[4] == 2);
            // t = 0.5: Fx 150 and My 15 turned by 90 degrees become Fy 150 and Mx -15.
            Assert.Equal(new[] { 0.0, 150.0, -5.0, -15.0, 0.0, 0.0 }, middle.Data.Skip(6).Take(6).Select(v => Math.Round(v, 6)).ToArray());
        }

        [Fact]
        public void WindMergeRejectsMalformedAndTooShortWindFiles()
        {
            string wind = Path.Combine(folder, "bad.interface");
            File.WriteAllText(wind, "0 1 2 3 4 5 6\n0.5 1 2 3 4 5\n0.4 1 2 3 4 5 x\n");
            var result = new WindMerger(Configuration(wind)).Execute();
            Assert.False(result.success);
            Assert.Contains("bad.interface, line 2: Expected 7 values", result.errorInfo);
            Assert.Contains("line 3: 'x' is not a number", result.errorInfo);

            // A well-formed file that ends at time 0.5, short of SimulationLength 1.
            File.WriteAllText(wind, "0 1 2 3 4 5 6\n0.5 1 2 3 4 5 6\n");
            result = new WindMerger(Configuration(wind)).Execute();
            Assert.False(result.success);
            Assert.Contains("needs the time 1", result.errorInfo);
        }

        [Fact]
        public void StaticAndMultipleFileModesWriteEveryLineAndASeparateFile()
        {
            string wind = Path.Combine(folder, "nodes.wind");
            // Each line holds node id 2, a time, then six values: 1 at time 0 and 2 at time 7.
            File.WriteAllText(wind, "2 0 1 0 0 0 0 0\n2 7 2 0 0 0 0 0\n");
            WindOperatorConfiguration configuration = Configuration(wind);
            configuration.LcNodeIdsInWindFile = true;
            configuration.WindDirection = 0;
            // In displacement-controlled mode the tests read BNDISPL cards instead of loads.
            configuration.IsDisplacementControlled = true;

            var staticResult = new StaticLoadsMerger(configuration).Execute();
            Assert.True(staticResult.success, staticResult.errorInfo);
            // Static mode writes one card per line, so both 1 and 2 appear.
            Assert.Equal(new[] { 1.0, 2.0 }, Cards(Path.Combine(folder, staticResult.sestraInputFile), "BNDISPL").Select(c => c[6]).ToArray());

            configuration.SimulationLength = 7;
            configuration.Increment = 3.5;
            // Steps 0, 3.5 and 7 interpolate 1 to 2, giving 1, 1.5 and 2. The cards go to a
            // separate interface file, while the returned input name stays the prefix.
            var generated = new InterfaceLoadsGenerator(configuration).Execute();
            Assert.Equal("jacket_withWave_L1.FEM", generated.sestraInputFile);
            Assert.Equal(new[] { 1.0, 1.5, 2.0 }, Cards(Path.Combine(folder, "jacket_interface_L1.FEM"), "BNDISPL").Select(c => c[6]).ToArray());
        }

        [Fact]
        public void SeismicMergeAddsAccelerationsOfTheNearestZLevelToTheLoadsFile()
        {
            string structure = WriteStructure();
            string lFile = WriteFem("jacket_withWave_new_L1.FEM", ("BNLOAD", new double[] { 1, 0, 0, 0, 2, 6, 1, 0, 0, 0, 0, 0 }));
            string acc = Path.Combine(folder, "site.quakeAcc");
            // Each row is z, time, ax, ay, az; node 1 sits at z 0, nearer to level -1 than to
            // level 30.
            File.WriteAllText(acc, "# z time ax ay az\n-1 0 0.5 0 0\n-1 2 1.5 0 0\n30 0 9 9 9\n30 2 9 9 9\n");
            var configuration = new SeismicDataConfiguration
            {
                SeismicAccelerationDataFile = acc,
                InternalNodeNumbersToApplySeismicLoadsTo = new List<int> { 1 },
                Increment = 1,
                SimulationLength = 2,
                LFileToUpdate = lFile,
                LoadCaseWorkingDirectory = folder,
                StructureFilePath = structure,
                ZLevelsInInSeismicFile = true,
                WindMergeFilePrefix = "jacket_withWave_new_",
                WindMergeFemFileNumber = 1
            };

            var (successful, message) = new SeismicMerger(configuration).Execute();

            Assert.True(successful, message);
            // The existing BNLOAD card stays the only one; accelerations are added as separate
            // BNACCLO cards.
            Assert.Single(Cards(lFile, "BNLOAD"));
            // Times 0, 1 and 2 interpolate ax from 0.5 at time 0 to 1.5 at time 2, giving 0.5, 1.0
            // and 1.5.
            Assert.Equal(new[] { 0.5, 1.0, 1.5 }, Cards(lFile, "BNACCLO").Select(c => c[6]).ToArray());

            (successful, _) = new SeismicDataGenerator(configuration).Execute();
            Assert.True(successful);
            // The generator writes the same three cards into a new file named with "seismic_"
            // after the merge prefix.
            Assert.Equal(3, Cards(Path.Combine(folder, "jacket_withWave_new_seismic_L1.FEM"), "BNACCLO").Count);
        }

        [Fact]
        public void SeismicDataForANodeWithoutPrescribedBoundaryIsRejected()
        {
            string acc = Path.Combine(folder, "nodes.quakeAcc");
            // With NodeIdsInSeismicFile, each row starts with the node id (2), then a time and
            // three accelerations.
            File.WriteAllText(acc, "2 0 1 1 1\n2 1 1 1 1\n");
            var configuration = new SeismicDataConfiguration
            {
                SeismicAccelerationDataFile = acc,
                NodeIdsInSeismicFile = true,
                InternalNodeNumbersToApplySeismicLoadsTo = new List<int> { 1 },
                Increment = 1,
                SimulationLength = 1,
                LFileToUpdate = WriteFem("x_L1.FEM")
            };

            var (successful, message) = new SeismicMerger(configuration).Execute();

            Assert.False(successful);
            Assert.Contains("node 2, which has no prescribed boundary condition", message);
        }

        [Fact]
        public void DiscretizationIsTheRangeOfLoadCasesInTheFile()
        {
            string file = WriteFem("jacket_withWave_S1.FEM", ("BNLOAD", new double[] { 3, 0, 0, 0, 1, 6, 0, 0, 0, 0, 0, 0 }), ("BNLOAD", new double[] { 9, 0, 0, 0, 1, 6, 0, 0, 0, 0, 0, 0 }));
            Discretization discretization = DiscretizationReader.Read(file);
            // Index runs from the lowest to the highest load-case number in the file, 3 to 9, not
            // the card count of 2.
            Assert.Equal((3, 9), (discretization.Index.Start, discretization.Index.End));
        }
    }
}
