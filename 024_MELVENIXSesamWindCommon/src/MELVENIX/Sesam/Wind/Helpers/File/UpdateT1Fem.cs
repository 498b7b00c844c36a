using System.Collections.Generic;
using System.Linq;
using GALDALOR.Sesam.Commons.IO;
using MELVENIX.Sesam.SifApi.Core;
using MELVENIX.Sesam.Wind.Helpers.FEMFile;

namespace MELVENIX.Sesam.Wind.Helpers.File
{
    /// <summary>
    /// Links the wave load cases of the first level structure file (T1.FEM) to Sestra.
    /// </summary>
    public static class UpdateT1Fem
    {
        /// <summary>
        /// Writes <paramref name="targetFile"/> (which may be the source) with the cards of
        /// <paramref name="sourceFile"/>, its BSELL cards replaced by one per load case from
        /// <paramref name="start"/> to <paramref name="end"/>: load case, subload 1, the same load
        /// case of the subload, factor 1.
        /// </summary>
        public static void AddBSellCards(string sourceFile, string targetFile, int start, int end)
        {
            List<SifCard> cards = Cards.ReadCardsFromFile(sourceFile)
                .Select(c => ((SifData)c).Card)
                .Where(c => c.Ident != "BSELL")
                .ToList();
            for (int loadCase = start; loadCase <= end; loadCase++)
            {
                var bsell = new SifCard("BSELL");
                bsell.SetData(loadCase, 1.0, loadCase, 1.0);
                cards.Add(bsell);
            }

            using (var writer = new SifWriter(System.IO.File.Create(targetFile)))
            {
                foreach (SifCard card in cards)
                {
                    writer.WriteCard(card);
                }

                writer.WriteCard("IEND", 0.0, 0.0, 0.0, 0.0);
            }
        }
    }
}
