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
        /// Elements with at least one node in the water column. Sea level is at z = 0 and the mud
        /// line at z = -waterDepth; the model reaches <paramref name="belowMud"/> below it, and
        /// elements wholly in that pile part are not counted.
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
                element.Data.Skip(4)
                    .Where(node => zOfNode.ContainsKey((int)node))
                    .Select(node => zOfNode[(int)node])
                    .Any(z => z <= 0.0 && z >= mudLine));
        }
    }
}
