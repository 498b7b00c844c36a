/*
 * Emits one line per boundary-condition node to classify foundation nodes. A node that is fixed
 * and has no ground spring is written as "0". Spring nodes and free nodes are written as their own
 * node number. It logs each node's codes and classification to the console. Run parses the model
 * and then passes the list to NotifyCompleteEvent. A failure yields an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALDALOR.Sesam.Commons.ElementModel;

namespace OBBEBEX.Belvara.ValviVex.BladedProjectFile
{
    public class GetSPRINGS : Concurrent
    {
        public delegate void NotifyComplete(List<string> elstnsList);

        public event NotifyComplete NotifyCompleteEvent;

        private readonly SuperElement superElement;

        public GetSPRINGS(SuperElement superElement) { this.superElement = superElement; }

        protected override void Run()
        {
            var springsList = ParseXml();
            NotifyCompleteEvent?.Invoke(springsList);
        }

        private List<string> ParseXml()
        {
            try
            {
                Console.WriteLine($"#groundsprings: {superElement.GroundSprings.LongCount()} #boundaryConditionNodes: {superElement.BoundaryConditonNodes.LongCount()}");

                // Helper converts the springs' zero-based node indices to one-based numbers, so
                // they compare directly with NodeNumber.
                var springNodeIdlist = Helper.ListOfNodesWithSprings(superElement);
                var foslist = new List<string>();

                foreach (NodeBoundaryCondition boundaryConditionNode in superElement.BoundaryConditonNodes)
                {
                    Console.Write($"FoundationNode: {boundaryConditionNode.NodeNumber} DOF:{boundaryConditionNode.DegreesOfFreedom} [");
                    foreach (int nbcCode in boundaryConditionNode.NodeBoundaryConditonCodes)
                    {
                        Console.Write($" {nbcCode}");
                    }

                    Console.Write(" ] ");

                    // A spring takes precedence: a node with both a spring and nonzero codes is
                    // written by number, not as fixed.
                    if (!springNodeIdlist.Contains(boundaryConditionNode.NodeNumber) && Helper.IsFixed(boundaryConditionNode))
                    {
                        // The interpolation of the constant 0 produces the text "0". For example,
                        // node 5 with codes {1,1,1,1,1,1} and no spring gives "0", while node 7
                        // with a spring gives "7".
                        foslist.Add($"{0}");
                        Console.WriteLine($" #{boundaryConditionNode.NodeNumber} is Fixed");
                    }
                    else
                    {
                        foslist.Add($"{boundaryConditionNode.NodeNumber}");
                        if (springNodeIdlist.Contains(boundaryConditionNode.NodeNumber))
                        {
                            Console.WriteLine($" #{boundaryConditionNode.NodeNumber} is Spring");
                        }
                        else
                        {
                            Console.WriteLine($" #{boundaryConditionNode.NodeNumber} is Free");
                        }
                    }
                }

                return foslist;
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in:" + nameof(ParseXml) + " (GetSPRINGS) => " + CallStack.Remove(e));
                return new List<string>();
            }
        }
    }
}
