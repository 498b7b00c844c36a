using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using GALDALOR.Sesam.Commons.IO;

namespace MELVENIX.Sesam.Sif.FatigueResultMapper
{
    /// <summary>
    /// Joins the results of the permanent loads (gravity, buoyancy) to the results of the dynamic
    /// analysis as their own load cases after the time steps. Both files are SIF
    /// results files of the same structure; a result card (ident starting with 'R') holds the
    /// load case and the element number in its first two fields and the values after them.
    /// </summary>
    public class FatigueResultMerger
    {
        public const int Success = 0;
        public const int MissingInput = -1;
        public const int InvalidInput = -2;

        private const string EndIdent = "IEND";

        private readonly string workingDirectory;

        public FatigueResultMerger(string workingDirectory)
        {
            this.workingDirectory = workingDirectory ?? string.Empty;
        }

        /// <summary>
        /// Writes the dynamic results file with the permanent results after it into outputFile:
        /// permanent load case n becomes load case (highest dynamic load case) + n, so Framework
        /// combines the time steps with the permanent cases. Relative names are taken in the
        /// working directory.
        /// Returns 0, -1 when an input file is missing and -2 when one cannot be read as a
        /// complete results file (the output is then not written).
        /// </summary>
        public int Merge(string dynamicResultsFile, string permanentResultsFile, string outputFile)
        {
            string dynamicPath = Path.Combine(workingDirectory, dynamicResultsFile ?? string.Empty);
            string permanentPath = Path.Combine(workingDirectory, permanentResultsFile ?? string.Empty);
            if (string.IsNullOrEmpty(dynamicResultsFile) || string.IsNullOrEmpty(permanentResultsFile) ||
                !File.Exists(dynamicPath) || !File.Exists(permanentPath))
            {
                return MissingInput;
            }

            List<SifCard> dynamicCards;
            List<SifCard> permanentCards;
            try
            {
                dynamicCards = ReadCards(dynamicPath);
                permanentCards = ReadCards(permanentPath);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentOutOfRangeException || e is InvalidDataException)
            {
                return InvalidInput;
            }

            double lastDynamicLoadCase = dynamicCards.Where(IsResultCard).Select(c => c[0]).DefaultIfEmpty(0).Max();
            using (var writer = new SifWriter(File.Create(Path.Combine(workingDirectory, outputFile))))
            {
                foreach (SifCard card in dynamicCards.Take(dynamicCards.Count - 1))
                {
                    writer.WriteCard(card);
                }

                foreach (SifCard card in permanentCards.Where(IsResultCard))
                {
                    double[] permanent = card.Data.ToArray();
                    permanent[0] += lastDynamicLoadCase;
                    writer.WriteCard(card.Ident, permanent);
                }

                writer.WriteCard(dynamicCards[dynamicCards.Count - 1]);
            }

            return Success;
        }

        private static bool IsResultCard(SifCard card)
        {
            return card.Ident.StartsWith("R", StringComparison.Ordinal) && card.Length >= 2;
        }

        private static List<SifCard> ReadCards(string path)
        {
            var cards = new List<SifCard>();
            using (var reader = new SifReader(File.OpenRead(path)))
            {
                SifCard card;
                while ((card = reader.ReadCard()) != null)
                {
                    cards.Add(card);
                }
            }

            if (cards.Count == 0 || cards[cards.Count - 1].Ident != EndIdent)
            {
                throw new InvalidDataException(string.Format(CultureInfo.InvariantCulture, "{0} does not end with {1}", path, EndIdent));
            }

            return cards;
        }
    }
}
