/*
 * Turns the super element's node masses into text lines, one per non-null entry, each holding the
 * mean of the entry's first three components. Run, the Concurrent override, calls ParseXml and
 * then raises NotifyCompleteEvent with the list. A handler must be attached before Run executes,
 * or the list is dropped. Lines follow NodeMasses order and skip the same null entries that
 * GetSTPM skips, so the two lists pair up entry by entry.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GALDALOR.Sesam.Commons.ElementModel;

namespace OBBEBEX.Belvara.ValviVex.BladedProjectFile
{
    public class GetMTPM : Concurrent
    {
        public delegate void NotifyComplete(List<string> elstnsList);

        public event NotifyComplete NotifyCompleteEvent;

        private readonly SuperElement superElement;

        public GetMTPM(SuperElement superElement) { this.superElement = superElement; }

        protected override void Run()
        {
            var mtpmList = ParseXml();
            NotifyCompleteEvent?.Invoke(mtpmList);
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
                        double[] nodemass = superElement.NodeMasses[i];
                        // For example, an entry starting {3, 6, 9} averages to 6 and is written as
                        // "6" using invariant culture.
                        if (nodemass != null) lineToAdd.Add(string.Format(CultureInfo.InvariantCulture, "{0}", (nodemass[0] + nodemass[1] + nodemass[2]) / 3));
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
                // Any failure is logged and yields an empty list, which Run still passes to the
                // event.
                Console.WriteLine("Exception in:" + nameof(ParseXml) + " (GetMTPM) => " + CallStack.Remove(e));
                return new List<string>();
            }
        }
    }
}
