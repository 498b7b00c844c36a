using System;
using System.Collections.Generic;
using System.Linq;
using MELVENIX.Sesam.SifApi.Core;

namespace MELVENIX.Sesam.Wind.Helpers.FEMFile
{
    /// <summary>
    /// Node data of a FEM file: GNODE (external number, internal number, ...), GCOORD (internal
    /// number, x, y, z) and BNBCD (internal number, number of degrees of freedom, fix codes).
    /// </summary>
    public static class Nodes
    {
        /// <summary>
        /// BNBCD fix code of a prescribed degree of freedom.
        /// </summary>
        private const int PrescribedFixCode = 2;

        public static int GetNumberOfNodesInModel(string femFile)
        {
            return Cards.GetCardsWithName(Cards.ReadCardsFromFile(femFile), "GNODE").Count;
        }

        /// <summary>
        /// Lowest and highest z of the GCOORD cards; (0, 0) for a file without nodes.
        /// </summary>
        public static (double minZ, double maxZ) GetMinAndMaxZ(string femFile)
        {
            var z = Cards.GetCardsWithName(Cards.ReadCardsFromFile(femFile), "GCOORD").Select(c => c[3]).ToList();
            return z.Any() ? (z.Min(), z.Max()) : (0.0, 0.0);
        }

        /// <summary>
        /// 0 when no GNODE card has the internal number.
        /// </summary>
        public static int GetExternalNodeNumberBasedOnInternalNodeNumber(string femFile, int internalNodeNumber)
        {
            ISifData gnode = Cards.GetCardsWithName(Cards.ReadCardsFromFile(femFile), "GNODE")
                .FirstOrDefault(c => Cards.SifCardEntriesAreEqual(c[1], internalNodeNumber));
            return gnode == null ? 0 : Convert.ToInt32(gnode[0]);
        }

        /// <summary>
        /// 0 when no GNODE card has the external number.
        /// </summary>
        public static int GetInternalNodeNumberBasedOnExternalNodeNumber(string femFile, int externalNodeNumber)
        {
            ISifData gnode = Cards.GetCardsWithName(Cards.ReadCardsFromFile(femFile), "GNODE")
                .FirstOrDefault(c => Cards.SifCardEntriesAreEqual(c[0], externalNodeNumber));
            return gnode == null ? 0 : Convert.ToInt32(gnode[1]);
        }

        /// <summary>
        /// The internal number of the node nearest to (x, y, z); 0 for a file without nodes.
        /// </summary>
        public static int FindInternalNodeClosestToThisCoordinate(string femFile, double x, double y, double z)
        {
            ISifData closest = Cards.GetCardsWithName(Cards.ReadCardsFromFile(femFile), "GCOORD")
                .OrderBy(c => System.Math.Pow(c[1] - x, 2) + System.Math.Pow(c[2] - y, 2) + System.Math.Pow(c[3] - z, 2))
                .FirstOrDefault();
            return closest == null ? 0 : Convert.ToInt32(closest[0]);
        }

        /// <summary>
        /// The internal numbers of the nodes with a prescribed degree of freedom in their BNBCD
        /// card, where seismic motion is applied.
        /// </summary>
        public static List<int> GetIdsOfNodesWithRelevantBoundaryConditions(string femFile)
        {
            return Cards.GetBnbcdCards(Cards.ReadCardsFromFile(femFile), PrescribedFixCode)
                .Select(c => Convert.ToInt32(c[0]))
                .Distinct()
                .ToList();
        }
    }
}
