/*
 * Lists the node number of every boundary-condition node, one per line, and hands the list to
 * NotifyCompleteEvent subscribers. An exception gives an empty list.
 */
using System;
using System.Collections.Generic;
using GALDALOR.Sesam.Commons.IO;
using GALDALOR.Sesam.Commons.ElementModel;

namespace OBBEBEX.Belvara.ValviVex.BladedProjectFile
{
    public class GetFOUNDS : Concurrent
    {
        public delegate void NotifyComplete(List<string> elstnsList);
        private readonly SuperElement superElement;
        public event NotifyComplete NotifyCompleteEvent;
        public GetFOUNDS(SuperElement superElement)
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
                var result = new List<string>();
                foreach (var node in this.superElement.BoundaryConditonNodes)
                {
                    // No node is filtered out here, so this list can be longer than the lines from
                    // GetFOUNDDOFS or GetFOUNDSTIFF, which skip fixed nodes without springs.
                    result.Add($"{node.NodeNumber}");
                }
                return result;
            }
            catch (Exception ex)
            {
                Console.WriteLine($@"Exception in:ParseXml (GetFOUNDS) => {CallStack.Remove(ex)}");
                return new List<string>();
            }
        }
    }
}
