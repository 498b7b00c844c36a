/*
 * Writes one line per pipe-section beam holding two five-decimal diameter values, in Beams order.
 * It uses the same filter as GetWALLTHICK and GetTZORNT, so their lines align beam by beam. Run
 * passes the list to NotifyCompleteEvent. A failure yields an empty list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GALDALOR.Sesam.Commons.ElementModel;

namespace OBBEBEX.Belvara.ValviVex.BladedProjectFile
{
    public class GetTDIAM : Concurrent
    {
        public delegate void NotifyComplete(List<string> piepDiameterList);

        public event NotifyComplete NotifyCompleteEvent;

        private readonly SuperElement superElement;

        public GetTDIAM(SuperElement superElement) { this.superElement = superElement; }

        protected override void Run()
        {
            var tdiamList = ParseXml();
            NotifyCompleteEvent?.Invoke(tdiamList);
        }

        private List<string> ParseXml()
        {
            try
            {
                var tdlist = new List<string>();
                // Beams whose section is a subclass of PipeSection are excluded by the exact type
                // comparison.
                foreach (Beam beam in superElement.Beams.Where(x => x.Section.GetType() == typeof(PipeSection)))
                {
                    var pipesection = (PipeSection)beam.Section;
                    if (pipesection != null)
                    {
                        double od = Helper.GetDoubleInBladedFormat(pipesection.OuterDiameter);
                        double ot = Helper.GetDoubleInBladedFormat(pipesection.OuterDiameter);

                        // For example, an outer diameter of 0.5 is written as "0.50000".
                        tdlist.Add(string.Format(CultureInfo.InvariantCulture, "{0:0.00000} {1:0.00000}", od, ot));
                    }
                }

                return tdlist;
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in:" + nameof(ParseXml) + " (GetTDIAM) => " + CallStack.Remove(e));
                return new List<string>();
            }
        }
    }
}
