/*
 * Turns the boundary-condition codes of each foundation node into a line of 0/1 flags. A node that
 * is fixed and has no spring is only logged and gets no line. Run delivers the lines to
 * NotifyCompleteEvent subscribers, and an exception gives an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALDALOR.Sesam.Commons.ElementModel;
using GALDALOR.Sesam.Commons.IO;

namespace OBBEBEX.Belvara.ValviVex.BladedProjectFile
{
    public class GetFOUNDDOFS : Concurrent
    {
        public delegate void NotifyComplete(List<string> elstnsList);
        private readonly SuperElement superElement;
        public event NotifyComplete NotifyCompleteEvent;
        public GetFOUNDDOFS(SuperElement superElement)
        {
            this.superElement = superElement;
        }
        protected override void Run()
        {
            var result = ParseXml();
            NotifyCompleteEvent?.Invoke(result);
        }
        private List<string> ParseXml()
        {
            try
            {
                var linkedNodes = Helper.ListOfNodesWithSprings(this.superElement);
                var result = new List<string>();
                foreach(var boundaryConditionNode in this.superElement.BoundaryConditonNodes)
                {
                    // The same skip rule is used by GetFOUNDSTIFF, so its matrices should line up
                    // with these lines node by node.
                    if(!linkedNodes.Contains(boundaryConditionNode.NodeNumber)&&Helper.IsFixed(boundaryConditionNode))
                    {
                        Console.WriteLine($"> Node {boundaryConditionNode.NodeNumber} is fixed.");
                    }
                    else
                    {
                        var add = string.Empty;
                        foreach(var boundaryConditionKode in boundaryConditionNode.NodeBoundaryConditonCodes)
                        {
                            // The flags are inverted from the codes: a code of 1 writes 0, and any
                            // other code writes 1. Codes [1,1,1,0,0,0] give "0 0 0 1 1 1 ".
                            if(boundaryConditionKode==1)
                            {
                                add=$"{add}0 ";
                            }
                            else
                            {
                                add=$"{add}1 ";
                            }
                        }
                        Console.WriteLine($"> For {boundaryConditionNode.NodeNumber} Add line: {add}");
                        // Every flag, including the last one, is followed by a space, so each line
                        // ends with a trailing space.
                        result.Add(add);
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                Console.WriteLine($@"Exception in:ParseXml (GetFOUNDOFS) => {CallStack.Remove(ex)}");
                return new List<string>();
            }
        }
    }
}
