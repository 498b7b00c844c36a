/*
 * Lists the one-based position of each non-null node-mass entry, in NodeMasses order. The skip
 * rule matches GetMTPM, so line k here names the node whose averaged mass is line k there. Run
 * parses the model and then passes the list to NotifyCompleteEvent. A failure yields an empty
 * list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GALDALOR.Sesam.Commons.ElementModel;

namespace OBBEBEX.Belvara.ValviVex.BladedProjectFile
{
    public class GetSTPM : Concurrent
    {
        public delegate void NotifyComplete(List<string> elstnsList);

        public event NotifyComplete NotifyCompleteEvent;

        private readonly SuperElement superElement;

        public GetSTPM(SuperElement superElement) { this.superElement = superElement; }

        protected override void Run()
        {
            var stpmList = ParseXml();
            NotifyCompleteEvent?.Invoke(stpmList);
        }

        private List<string> ParseXml()
        {
            try
            {
                var lineToAdd = new List<string>();

                if (superElement.NodeMasses != null)
                {
                    Console.WriteLine("Node Masses: {0}", superElement.NodeMasses.ToList().Count);
                    for (int i = 0; i < superElement.NodeMasses.Count; i++)
                    {
                        // For example, with entries {m, null, m}, the lines are "1" and "3".
                        if (superElement.NodeMasses[i] != null) lineToAdd.Add(string.Format(CultureInfo.InvariantCulture, "{0}", i + 1));
                    }
                }
                else
                {
                    Console.WriteLine("superElement.NodeMasses == null");
                }

                return lineToAdd;
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in:" + nameof(ParseXml) + " (GetSTPM) => " + CallStack.Remove(e));
                return new List<string>();
            }
        }
    }
}
