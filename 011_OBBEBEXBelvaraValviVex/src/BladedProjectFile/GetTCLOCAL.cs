/*
 * Writes one line per node with its X, Y and Z position, separated by spaces, in Nodes order. Run
 * passes the result to NotifyCompleteEvent. A failure yields an empty list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GALDALOR.Sesam.Commons.ElementModel;

namespace OBBEBEX.Belvara.ValviVex.BladedProjectFile
{
    public class GetTCLOCAL : Concurrent
    {
        public delegate void NotifyComplete(List<string> elstnsList);

        public event NotifyComplete NotifyCompleteEvent;

        private readonly SuperElement superElement;

        public GetTCLOCAL(SuperElement superElement) { this.superElement = superElement; }

        protected override void Run()
        {
            var tclocalList = ParseXml();
            NotifyCompleteEvent?.Invoke(tclocalList);
        }

        private List<string> ParseXml()
        {
            try
            {
                var lineToAdd = new List<string>();
                foreach (Node node in superElement.Nodes)
                {
                    // Components below 1e-10 in magnitude become 0, so (1e-12, 2.5, -3) is written
                    // as "0 2.5 -3" in invariant culture.
                    lineToAdd.Add(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", Helper.GetDoubleInBladedFormat(node.Position.X), Helper.GetDoubleInBladedFormat(node.Position.Y), Helper.GetDoubleInBladedFormat(node.Position.Z)));
                }

                return lineToAdd;
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in:" + nameof(ParseXml) + " (GetTCLOCAL) => " + CallStack.Remove(e));
                return new List<string>();
            }
        }
    }
}
