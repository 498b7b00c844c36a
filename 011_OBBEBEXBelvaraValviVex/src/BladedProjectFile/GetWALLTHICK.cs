/*
 * Writes one line per pipe-section beam holding its wall thickness twice, to five decimals. Order
 * and filtering match GetTDIAM, so the lines align beam by beam. Run passes the list to
 * NotifyCompleteEvent. A failure yields an empty list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GALDALOR.Sesam.Commons.ElementModel;

namespace OBBEBEX.Belvara.ValviVex.BladedProjectFile
{
    public class GetWALLTHICK : Concurrent
    {
        public delegate void NotifyComplete(List<string> wallthickList);

        public event NotifyComplete NotifyCompleteEvent;

        private readonly SuperElement superElement;

        public GetWALLTHICK(SuperElement superElement) { this.superElement = superElement; }

        protected override void Run()
        {
            var wallTmpList = ParseXml();
            NotifyCompleteEvent?.Invoke(wallTmpList);
        }

        private List<string> ParseXml()
        {
            try
            {
                var wtlist = new List<string>();
                foreach (Beam beam in superElement.Beams.Where(x => x.Section.GetType() == typeof(PipeSection)))
                {
                    var pipesection = (PipeSection)beam.Section;
                    if (pipesection != null)
                    {
                        // Thickness is half the diameter difference; for example, outer 1.0 and
                        // inner 0.9 give 0.05, written as "0.05000 0.05000". Math.Abs keeps the
                        // value positive even if the two diameters are swapped.
                        double thick = Helper.GetDoubleInBladedFormat(Math.Abs(pipesection.OuterDiameter - pipesection.InnerDiameter) / 2);
                        wtlist.Add(string.Format(CultureInfo.InvariantCulture, "{0:0.00000} {1:0.00000}", thick, thick));
                    }
                }

                return wtlist;
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in:" + nameof(ParseXml) + " (GetWALLTHICK) => " + CallStack.Remove(e));
                return new List<string>();
            }
        }
    }
}
