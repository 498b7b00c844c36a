/*
 * Exercises reading and writing FEM models built from SIF cards, plus load case classification,
 * runtime prediction and wave height resampling. WriteModel writes a small model of three nodes
 * and two beams, followed by any extra cards and a closing IEND, to a fixed file name in a
 * per-instance temp folder, and returns the path. Tests then pass that path, or the cards read
 * back from it, to the helpers under test. The constructor creates the folder and Dispose deletes
 * it recursively, so each test starts empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GALDALOR.Sesam.Commons.IO;
using MELVENIX.Sesam.Sif.Decoder;
using MELVENIX.Sesam.SifApi.Core;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.DesignLoadCase;
using MELVENIX.Sesam.Wind.Helpers.FEMFile;
using MELVENIX.Sesam.Wind.Helpers.SestraWajacInpFile;
using MELVENIX.Sesam.Wind.Helpers.WaveHeights;
using MELVENIX.Sesam.Wind.Prediction;
using SesamWindModel;
using Xunit;

namespace SesamWindManager.Tests.SesamWindCommon.FemSif
{
    public class FemSifTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "femsif_" + Guid.NewGuid().ToString("N"));

        public FemSifTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// A pile-to-tower model in SI units: three nodes on a vertical line (z = -40, -20, 10),
        /// two beams, the bottom node fixed, superelement type 1.
        /// </summary>
        private string WriteModel(params SifCard[] extra)
        {
            // Because the name is fixed, a later call overwrites the file an earlier call
            // returned; the nodes and beams stay the same and only the extra cards change.
            string file = Path.Combine(folder, "Model_T1.FEM");
            // GNODE maps external nodes 101 to 103 onto internal nodes 1 to 3, as the node lookups
            // below expect; GCOORD places internal nodes 1 to 3 at z -40, -20 and 10.
            var cards = new List<SifCard>
            {
                Card("IDENT", 1, 1, 3),
                Card("UNITS", 0, 1, 1, 1, 1),
                Card("GNODE", 101, 1, 6, 123456), Card("GNODE", 102, 2, 6, 123456), Card("GNODE", 103, 3, 6, 123456),
                Card("GCOORD", 1, 0, 0, -40), Card("GCOORD", 2, 0, 0, -20), Card("GCOORD", 3, 0, 0, 10),
                Card("GELMNT1", 11, 1, 15, 0, 1, 2), Card("GELMNT1", 12, 2, 15, 0, 2, 3),
                Card("BNBCD", 1, 6, 1, 1, 1, 1, 1, 1),
            };
            // Extra cards go after the base model and before IEND, so a second IDENT (as in the
            // result file test) starts a new superelement after the first.
            cards.AddRange(extra);
            using (var writer = new SifWriter(System.IO.File.Create(file)))
            {
                cards.ForEach(writer.WriteCard);
                writer.WriteCard("IEND", 0, 0, 0, 0);
            }

            return file;
        }

        /// <summary>
        /// Card fields are stored in the order given, so indexers such as c[0] read the first value
        /// passed here.
        /// </summary>
        private static SifCard Card(string id, params double[] data)
        {
            var card = new SifCard(id);
            card.SetData(data);
            return card;
        }

        [Fact]
        public void ModelCardsAreReadAndChecked()
        {
            // The BGRAV card is added so that HasCards has exactly one of its two names to find.
            string file = WriteModel(Card("BGRAV", 1, 0, 0, 0, 0, 0, -9.81));
            List<ISifData> cards = Cards.ReadCardsFromFile(file);

            // Idents come back padded with spaces to eight characters, so comparisons must include
            // the padding.
            Assert.Equal("GCOORD  ", Cards.GetCardsWithName(cards, "GCOORD").First().Ident);
            Assert.True(Cards.IdentCardMatchesSuperelementTypeNumber(cards, 1));
            Assert.False(Cards.IdentCardMatchesSuperelementTypeNumber(cards, 2));
            Assert.True(Cards.UnitsCardMatchesInternationalUnitsSystem(cards));
            // BNLOAD is absent and BGRAV present, so the result is found = true with only the
            // names actually present.
            var (found, cardIds) = Cards.HasCards(cards, new List<string> { "BNLOAD", "BGRAV" });
            Assert.True(found);
            Assert.Equal(new List<string> { "BGRAV" }, cardIds);
            Assert.Equal(3, Nodes.GetInternalNodeNumberBasedOnExternalNodeNumber(file, 103));
            Assert.Equal(102, Nodes.GetExternalNodeNumberBasedOnInternalNodeNumber(file, 2));
            // Node 2 at (0,0,-20) is about 2.24 from (1,0,-18); node 3 at z 10 is about 28 away,
            // so 2 is the closest.
            Assert.Equal(2, Nodes.FindInternalNodeClosestToThisCoordinate(file, 1, 0, -18));
            Assert.Equal((-40.0, 10.0), Nodes.GetMinAndMaxZ(file));
            // Node 2 carries codes 2 and is listed; node 1, fully fixed with codes 1, is not.
            Assert.Equal(new List<int> { 2 }, Nodes.GetIdsOfNodesWithRelevantBoundaryConditions(WriteModel(Card("BNBCD", 2, 6, 2, 2, 2, 0, 0, 0))));
            // Water depth 30: node 1 (z -40) is below the mud line, so both beams reach into the water.
            Assert.Equal(2, Beams.GetNumberOfElementsBetweenSeaLevelAndMudLine(file, 10, 30));
            // With depth 15 the mud line is at -15, so beam 11 (z -40 to -20) lies wholly below it
            // and only beam 12 counts.
            Assert.Equal(1, Beams.GetNumberOfElementsBetweenSeaLevelAndMudLine(file, 10, 15));
        }

        [Fact]
        public void InterfaceNodeBecomesSuperelementNodeAndFileIsWrittenBack()
        {
            string source = WriteModel();
            string target = Path.Combine(folder, "Out_T1.FEM");
            List<int> ids = null;

            // Node 3 is passed as the interface node; ids comes back holding it first and then
            // node 1, the node already fixed in the source.
            ModelFile.AddBnbcdAndBndofCards(source, 3, -9.81, target, SuperelementFormatType.None, true, true, true, ref ids);

            List<ISifData> cards = Cards.ReadCardsFromFile(target);
            Assert.Equal(new List<int> { 3, 1 }, ids);
            // Both nodes end with code 4 on all six degrees of freedom; node 1 had code 1 before
            // the rewrite.
            Assert.Equal(new double[] { 3, 6, 4, 4, 4, 4, 4, 4 }, Cards.GetCardsWithName(cards, "BNBCD").Single(c => c[0] == 3).Data);
            Assert.Equal(new double[] { 1, 6, 4, 4, 4, 4, 4, 4 }, Cards.GetCardsWithName(cards, "BNBCD").Single(c => c[0] == 1).Data);
            // Filtering BNBCD cards by code 4 finds exactly the two rewritten cards.
            Assert.Equal(2, Cards.GetBnbcdCards(cards, 4).Count);
            Assert.Equal(-9.81, Cards.GetCardsWithName(cards, "BGRAV").Single()[6], 10);
            // There are as many BNTRCOS cards as nodes returned in ids.
            Assert.Equal(2, Cards.GetCardsWithName(cards, "BNTRCOS").Count);
            // The lookup goes by coordinate: z 10 is node 3, whose card is returned; z -20 is node
            // 2, which has no code-4 card, so the result is null.
            Assert.Equal(3, Cards.GetBnbcdForPoint(cards, Cards.GetBnbcdCards(cards, 4), 0, 0, 10)[0]);
            Assert.Null(Cards.GetBnbcdForPoint(cards, Cards.GetBnbcdCards(cards, 4), 0, 0, -20));
        }

        [Fact]
        public void CardsAppendedBeforeIendAreReadBack()
        {
            string file = WriteModel();
            // IEND is removed first so the appended lines land before a new one; appending without
            // this would leave them after the end card.
            FileModification.RemoveLastIendFromFemFile(file);
            System.IO.File.AppendAllLines(file, new[] { ModelFile.GetGravityFirstLine(5), ModelFile.GetGravitySecondLine(-9.80665) });
            var tdload = ModelFile.GetLoadCaseNameTdload(5, "Gravity");
            System.IO.File.AppendAllLines(file, new[] { tdload.Item1, tdload.Item2 });
            FileModification.AppendIendCardToEndOfFile(file);

            List<ISifData> cards = Cards.ReadCardsFromFile(file);
            // Load case 5 comes first, the acceleration is field 6, and every other field is zero.
            Assert.Equal(new double[] { 5, 0, 0, 0, 0, 0, -9.80665, 0 }, Cards.GetCardsWithName(cards, "BGRAV").Single().Data);
            Assert.Equal("Gravity", ((SifTextCard)((SifData)Cards.GetCardsWithName(cards, "TDLOAD").Single()).Card).Text);
            // 107 becomes a 15-character field: a leading blank for the sign, an eight-decimal
            // mantissa and a two-digit exponent.
            Assert.Equal(" 1.07000000E+02", ConvertDoubleToString.ToFitInSinFormat(107));
            Assert.Equal("IEND", System.IO.File.ReadAllLines(file).Last().Substring(0, 4));
            // After the remove-and-append cycle the file contains exactly one IEND line.
            Assert.Single(System.IO.File.ReadAllLines(file), l => l.StartsWith("IEND"));
        }

        [Fact]
        public void ResultFileIsSplitIntoSuperelements()
        {
            // Adds a result card, a second IDENT that starts superelement 2, and one node for it.
            string file = WriteModel(Card("RVNODDIS", 1, 1, 0, 0), Card("IDENT", 1, 2, 3), Card("GCOORD", 1, 5, 5, 5));

            // The file is split at each IDENT; with the first argument false, result cards (idents
            // starting with R) are left out, and with true they are kept (see below).
            List<List<ISifData>> superElements = new ResultFileReader(file).Read(false, false);

            Assert.Equal(2, superElements.Count);
            Assert.DoesNotContain(superElements[0], c => c.Ident.StartsWith("R"));
            // The second list begins with its IDENT card, whose field 1 is 2.
            Assert.Equal(2.0, superElements[1][0][1]);
            Assert.Contains(new ResultFileReader(file).Read(true, false)[0], c => c.Ident == "RVNODDIS");
        }

        [Fact]
        public void DesignLoadCaseIsClassifiedFromCombinationAndWajacInput()
        {
            var staticCase = new SesamWindExtensionSetUpWaveWindCombination { SeastatsSimulationLength = 0 };
            var dynamicCase = new SesamWindExtensionSetUpWaveWindCombination { SeastatsSimulationLength = 600, Selected = true, SeismicAccelerationInputFile = "acc.txt" };
            // Only a ULS combination with zero simulation length counts as static; the same
            // combination under FLS does not.
            Assert.True(Utils.IsThisAnUlsStaticLoadCase(staticCase, WorkspaceType.ULS));
            Assert.False(Utils.IsThisAnUlsStaticLoadCase(dynamicCase, WorkspaceType.ULS));
            Assert.False(Utils.IsThisAnUlsStaticLoadCase(staticCase, WorkspaceType.FLS));
            // Only the first flag differs between these calls, and setting it to true turns the
            // check off.
            Assert.True(Utils.NeedToCheckForOpt15(false, false, true));
            Assert.False(Utils.NeedToCheckForOpt15(true, false, true));

            var model = new SesamWindExtensionSetUp { ProjectSettings = new SesamWindExtensionSetUpProjectSettings(), WaveWindCombination = new[] { dynamicCase } };
            // The result depends on the format type: None gives true and SpatialConvergence gives
            // false for the same model.
            Assert.True(Utils.CheckIfTheSestraInpDoesNotHaveToBeCheckedForFrspScorr(model, true, SuperelementFormatType.None));
            Assert.False(Utils.CheckIfTheSestraInpDoesNotHaveToBeCheckedForFrspScorr(model, true, SuperelementFormatType.SpatialConvergence));

            string wajac = Path.Combine(folder, "WAJAC.INP");
            // The WCGEN line gives Constrained; the second value is true for this file, which has
            // a SLAP line, and false for the file below, which has none.
            System.IO.File.WriteAllLines(wajac, new[] { "% SLAM is off", "WCGEN   #RDREADING#", "SLAP 1.0" });
            Assert.Equal((WajacWaveType.Constrained, true), WajacUtils.GetWajacInputSpecification(wajac));
            System.IO.File.WriteAllLines(wajac, new[] { "SEA  #......HS# #......TZ#" });
            Assert.Equal((WajacWaveType.Regular, false), WajacUtils.GetWajacInputSpecification(wajac));
        }

        [Fact]
        public void RuntimeIsPredictedFromModelSizeAndTimeSteps()
        {
            var input = new Predictor.PredictorInput
            {
                FemFile = WriteModel(),
                WaterDepth = 30,
                WaveTimeIncrement = 0.1,
                TimeIncrement = 0.1,
                SimLength = 600,
                Applications = (true, true, true, true),
            };

            // The returned CPU figure is in milliseconds, matching the per-element and per-node
            // constants used for the expected value.
            var (cpu, cores, memory) = Predictor.EstimateRuntimePerLoadCase(input);

            // 6000 steps: Wajac 2 wet elements, merge and Sestra 3 nodes, Framework 2 elements.
            double expected = 6000 * (2 * Predictor.WajacMillisecondsPerElementAndStep + 3 * Predictor.MergerMillisecondsPerNodeAndStep
                                      + 3 * Predictor.SestraMillisecondsPerNodeAndStep + 2 * Predictor.FrameworkMillisecondsPerElementAndStep);
            // The estimate is rounded to the nearest whole millisecond.
            Assert.Equal((long)Math.Round(expected), cpu);
            Assert.Equal(Predictor.CoresPerRun, cores);
            Assert.True(memory > 0);
            // 1,800,000 ms is half an hour; with these inputs the credit estimate equals the rate
            // of 3.75.
            Assert.Equal(3.75, Predictor.EstimatedAmountOfCredits(2, 1800000, 3.75), 10);
            // A FEM file that does not exist gives zeros for all three values rather than an
            // exception.
            Assert.Equal((0L, 0L, 0L), Predictor.EstimateRuntimePerLoadCase(new Predictor.PredictorInput { FemFile = Path.Combine(folder, "missing.FEM") }));
        }

        [Fact]
        public void WaveHeightsAreResampledLinearly()
        {
            // With samples at x 0, 1, 2 and heights 0, 2, -2: x 0.5 gives 1 and x 1.5 gives 0; x
            // -1 and x 3 lie outside the samples and take the nearest end value, 0 and -2.
            var heights = WaveHeightInterpolator.InterpolateWaveHeights(new List<double> { 0, 1, 2 }, new List<double> { 0, 2, -2 }, new List<double> { -1, 0.5, 1.5, 3 });
            Assert.Equal(new List<double> { 0, 1, 0, -2 }, heights);
        }
    }
}
