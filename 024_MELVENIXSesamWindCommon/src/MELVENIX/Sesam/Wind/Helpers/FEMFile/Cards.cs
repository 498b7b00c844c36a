using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GALDALOR.Sesam.Commons.IO;
using MELVENIX.Sesam.SifApi.Core;

namespace MELVENIX.Sesam.Wind.Helpers.FEMFile
{
    /// <summary>
    /// Reads the cards of a FEM file and picks cards out of them.
    /// </summary>
    public static class Cards
    {
        /// <summary>
        /// BNBCD fix code of a degree of freedom retained as a superelement degree of freedom.
        /// </summary>
        public const int SuperelementFixCode = 4;

        private const double Tolerance = 1e-6;

        /// <summary>
        /// All cards of the file in file order, IEND left out.
        /// </summary>
        public static List<ISifData> ReadCardsFromFile(string femFile)
        {
            var cards = new List<ISifData>();
            using (var reader = new SifReader(System.IO.File.OpenRead(femFile)))
            {
                SifCard card;
                while ((card = reader.ReadCard()) != null)
                {
                    if (card.Ident != "IEND")
                    {
                        cards.Add(new SifData(card));
                    }
                }
            }

            return cards;
        }

        /// <summary>
        /// The cards whose ident is the given name; the name may carry the trailing spaces of the
        /// ident columns.
        /// </summary>
        public static List<ISifData> GetCardsWithName(List<ISifData> cards, string cardName)
        {
            string name = cardName.Trim();
            return cards.Where(c => c.Ident.Trim() == name).ToList();
        }

        /// <summary>
        /// The BNBCD cards where at least one degree of freedom has the given fix code (BNBCD:
        /// node, number of degrees of freedom, then one code per degree of freedom).
        /// </summary>
        public static List<ISifData> GetBnbcdCards(List<ISifData> cards, int fixCode)
        {
            return GetCardsWithName(cards, "BNBCD")
                .Where(c => c.Data.Skip(2).Any(code => SifCardEntriesAreEqual(code, fixCode)))
                .ToList();
        }

        /// <summary>
        /// The card of <paramref name="bnbcdCards"/> whose node has the coordinates x, y, z in a
        /// GCOORD card of <paramref name="cards"/>; null when none has.
        /// </summary>
        public static ISifData GetBnbcdForPoint(List<ISifData> cards, List<ISifData> bnbcdCards, double x, double y, double z)
        {
            var nodes = GetCardsWithName(cards, "GCOORD")
                .Where(g => SifCardEntriesAreEqual(g[1], x) && SifCardEntriesAreEqual(g[2], y) && SifCardEntriesAreEqual(g[3], z))
                .Select(g => g[0])
                .ToList();
            return bnbcdCards.FirstOrDefault(b => nodes.Any(n => SifCardEntriesAreEqual(n, b[0])));
        }

        /// <summary>
        /// Field values as read from a file are equal when they differ by less than 1e-6 relative
        /// to their size (absolute below 1).
        /// </summary>
        public static bool SifCardEntriesAreEqual(double first, double second)
        {
            return System.Math.Abs(first - second) <= Tolerance * System.Math.Max(1.0, System.Math.Max(System.Math.Abs(first), System.Math.Abs(second)));
        }

        /// <summary>
        /// The IDENT card gives the superelement level, the superelement type number and the
        /// model dimension; false when there is no IDENT card.
        /// </summary>
        public static bool IdentCardMatchesSuperelementTypeNumber(List<ISifData> cards, int superelementNumber)
        {
            ISifData ident = GetCardsWithName(cards, "IDENT").FirstOrDefault();
            return ident != null && ident.Data.Length > 1 && SifCardEntriesAreEqual(ident[1], superelementNumber);
        }

        /// <summary>
        /// Which of the card names occur in the cards, in the order of <paramref name="cardNames"/>.
        /// </summary>
        public static (bool found, List<string> cardIDs) HasCards(List<ISifData> cards, List<string> cardNames)
        {
            var idents = new HashSet<string>(cards.Select(c => c.Ident.Trim()));
            var found = cardNames.Where(n => idents.Contains(n.Trim())).ToList();
            return (found.Any(), found);
        }

        /// <summary>
        /// The UNITS card gives the factors of time, length, force and temperature (fields 1 to 4)
        /// to SI units; all must be 1. A model without UNITS card states no units and passes.
        /// </summary>
        public static bool UnitsCardMatchesInternationalUnitsSystem(List<ISifData> cards)
        {
            ISifData units = GetCardsWithName(cards, "UNITS").FirstOrDefault();
            if (units == null)
            {
                return true;
            }

            return units.Data.Skip(1).Take(4).All(factor => SifCardEntriesAreEqual(factor, 1.0));
        }
    }
}
