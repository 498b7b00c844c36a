/*
 * Builds a stiffness matrix, as formatted text rows, for each foundation node that is not both
 * fixed and without a spring. A node with a spring gets that spring's matrix. Any other kept node
 * gets a zero matrix sized by its degrees of freedom. Run sends the list of matrices to
 * NotifyCompleteEvent subscribers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GALDALOR.Sesam.Commons.IO;
using GALDALOR.Sesam.Commons.ElementModel;

namespace OBBEBEX.Belvara.ValviVex.BladedProjectFile
{
    public class GetFOUNDSTIFF : Concurrent
    {
        public delegate void NotifyComplete(List<List<string>> elstnsList);
        private readonly SuperElement superElement;
        public event NotifyComplete NotifyCompleteEvent;
        public GetFOUNDSTIFF(SuperElement superElement)
        {
            this.superElement = superElement;
        }
        protected override void Run()
        {
            var result = ParseXml();
            NotifyCompleteEvent?.Invoke(result); 
        }
        private List<List<string>> ParseXml()
        {
            try
            {
                var linkedNodes = Helper.ListOfNodesWithSprings(this.superElement);
                var result = new List<List<string>>();
                // With no GroundSprings at all, an empty list is returned before any node is
                // checked.
                if (this.superElement.GroundSprings == null)
                    return result;
                Console.WriteLine($"Found {this.superElement.GroundSprings.LongCount()} Ground Springs");

                foreach (var node in this.superElement.BoundaryConditonNodes)
                {
                    var IsFixed = Helper.IsFixed(node);
                    Console.WriteLine($"->>>>>>>>>>>>>>> Is Fixed {node.NodeNumber} == {IsFixed}");
                    // This is the same skip rule as in GetFOUNDDOFS, so the two outputs stay in
                    // step for each node.
                    if (!linkedNodes.Contains(node.NodeNumber)&IsFixed)
                    {
                        Console.WriteLine($"| Node {node.NodeNumber} is fixed.");
                    }
                    else
                    {
                        var spring = Helper.GetSpringOfThisNode(node, this.superElement);
                        var list = new List<string>();
                        if (spring == null)
                        {
                            // With no spring, the node gets a square zero matrix. For example, 6
                            // degrees of freedom gives 6 rows of six zero entries.
                            for (int i = 1; i <= node.DegreesOfFreedom; i++)
                            {
                                var line = string.Empty;
                                for (int j = 1; j <= node.DegreesOfFreedom; j++)
                                {
                                    // The zero entries use the same field layout as spring values,
                                    // so every row has the same column widths.
                                    line += string.Format(CultureInfo.InvariantCulture, "{0:0.00000000E+00}", 0.0).PadLeft(15);
                                    line += " ";
                                }
                                Console.WriteLine(line);
                                list.Add(line);
                            }
                        }
                        else
                        {
                            Console.WriteLine($"Spring #{spring.ElementNumber} ext#{spring.ExternalElementNumber} type:{spring.ElementTypeName}");
                            // The spring matrix is copied row by row, using its own dimensions
                            // rather than the node's degrees of freedom.
                            for (int i = 0; i < spring.StiffnessMatrix.StiffnessMatrix.GetLength(0); i++)
                            {
                                var line = string.Empty;
                                for (int j = 0; j < spring.StiffnessMatrix.StiffnessMatrix.GetLength(1); j++)
                                {
                                    // The format keeps one leading digit and eight decimals. 1500
                                    // becomes "1.50000000E+03", which is 14 characters, so PadLeft
                                    // adds one space. A negative value fills all 15 characters.
                                    line += string.Format(CultureInfo.InvariantCulture, "{0:0.00000000E+00}", spring.StiffnessMatrix.StiffnessMatrix[i, j]).PadLeft(15);
                                    line += " ";
                                }
                                Console.WriteLine(line);
                                list.Add(line);
                            }
                        }
                        result.Add(list);
                        Console.WriteLine("^^^^^^^^^^ Stiffness");
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                Console.WriteLine($@"Exception in:ParseXml (GetFOUNDSTIFF) => {CallStack.Remove(ex)}");
                // The error result holds one empty matrix, unlike the fully empty list returned
                // when there are no GroundSprings.
                return new List<List<string>>() { new List<string>() };
            }
        }
    }
}
