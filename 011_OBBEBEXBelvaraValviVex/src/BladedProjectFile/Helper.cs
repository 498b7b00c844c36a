/*
 * Holds the shared numeric formatting and spring/boundary lookups used by the line generators.
 * Helper treats ground-spring node indices as zero-based and boundary NodeNumber as one-based,
 * converting between them with ±1.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GALDALOR.Sesam.Commons.ElementModel;

namespace OBBEBEX.Belvara.ValviVex.BladedProjectFile
{
    public static class Helper
    {
        /// <summary>
        /// Magnitudes below 1e-10 become a literal 0, which also turns negative zero into plain 0.
        /// </summary>
        public static double GetDoubleInBladedFormat(double d) => Math.Abs(d) < 1e-10 ? 0 : d;

        /// <summary>
        /// Converts double value to string in format "0.00000000E+00"
        /// </summary>
        public static string DoubleInSinFormatString(double d) { return String.Format(CultureInfo.InvariantCulture, "{0:0.00000000E+00}", d).PadLeft(15); }

        /// <summary>
        /// Returns distinct one-based node numbers in first-seen order; for example, indices {0, 4,
        /// 0} give {1, 5}. An element with no springs yields an empty list.
        /// </summary>
        public static List<int> ListOfNodesWithSprings(SuperElement superElement)
        {
            var nodesWithSprings = new List<int>();
            foreach (GroundSpring groundSpring in superElement.GroundSprings)
            {
                foreach (int id in groundSpring.NodeIndices)
                {
                    if (!nodesWithSprings.Contains(id + 1)) nodesWithSprings.Add(id + 1);
                }
            }

            return nodesWithSprings;
        }

        /// <summary>
        /// A node counts as fixed when any code is nonzero. A node with no codes, or all codes
        /// zero, is not fixed.
        /// </summary>
        public static bool IsFixed(NodeBoundaryCondition boundaryConditionNode) { return boundaryConditionNode.NodeBoundaryConditonCodes.Any(x => x != 0); }

        /// <summary>
        /// Subtracts one from NodeNumber to match zero-based spring indices, returns the first
        /// spring containing that node, and returns null when none does.
        /// </summary>
        public static GroundSpring GetSpringOfThisNode(NodeBoundaryCondition boundaryConditionNode, SuperElement superElement)
        {
            foreach (GroundSpring groundSpring in superElement.GroundSprings)
            {
                //If present nodeboundery condition node is in a ground spring node list
                if (groundSpring.NodeIndices.Contains(boundaryConditionNode.NodeNumber - 1))
                    //return that ground spring
                    return groundSpring;
            }

            return null;
        }
    }
}
