using System.Collections.Generic;
using System.Linq;
using MELVENIX.Sesam.SifApi.Core;

namespace MELVENIX.Sesam.Wind.Helpers.FEMFile
{
    /// <summary>
    /// Element data of a FEM file: GELMNT1 (external number, internal number, element type,
    /// type addition, then the internal numbers of the element's nodes).
    /// </summary>
    public static class Beams
    {
        public static int GetNumberOfElementsInModel(string femFile)
        {
            return Cards.GetCardsWithName(Cards.ReadCardsFromFile(femFile), "GELMNT1").Count;
        }

        /// <summary>
        /// Elements that reach into the water column: the z range of their nodes overlaps the part
        /// from the mud line (z = -waterDepth) to sea level (z = 0). The model reaches
        /// <paramref name="belowMud"/> below the mud line; elements wholly in that pile part are
        /// not counted.
        /// </summary>
        public static int GetNumberOfElementsBetweenSeaLevelAndMudLine(string femFile, double belowMud, double waterDepth)
        {
            List<ISifData> cards = Cards.ReadCardsFromFile(femFile);
            Dictionary<int, double> zOfNode = new Dictionary<int, double>();
            foreach (ISifData gcoord in Cards.GetCardsWithName(cards, "GCOORD"))
            {
                zOfNode[(int)gcoord[0]] = gcoord[3];
            }

            double mudLine = -waterDepth;
            return Cards.GetCardsWithName(cards, "GELMNT1").Count(element =>
            {
                var z = element.Data.Skip(4)
                    .Where(node => zOfNode.ContainsKey((int)node))
                    .Select(node => zOfNode[(int)node])
                    .ToList();
                return z.Any() && z.Min() <= 0.0 && z.Max() >= mudLine;
            });
        }
    }
}
