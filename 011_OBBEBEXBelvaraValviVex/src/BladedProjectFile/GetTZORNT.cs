/*
 * Writes one line per pipe-section beam holding the X, Y and Z of the first vector in that beam's
 * LocalZ, in Beams order. Run passes the list to NotifyCompleteEvent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GALDALOR.Sesam.Commons.ElementModel;

namespace OBBEBEX.Belvara.ValviVex.BladedProjectFile
{
    public class GetTZORNT : Concurrent
    {
        public delegate void NotifyComplete(List<string> elstnsList);

        public event NotifyComplete NotifyCompleteEvent;

        private readonly SuperElement superElement;

        public GetTZORNT(SuperElement superElement) { this.superElement = superElement; }

        protected override void Run()
        {
            var tzornt = ParseXml();
            NotifyCompleteEvent?.Invoke(tzornt);
        }

        private List<string> ParseXml()
        {
            try
            {
                var lineToAdd = new List<string>();
                foreach (Beam beam in superElement.Beams.Where(x => x.Section.GetType() == typeof(PipeSection)))
                {
                    // If any beam has an empty LocalZ, First throws, and the catch returns an
                    // empty list for the whole model rather than skipping that beam. Near-zero
                    // components are snapped to 0.
                    lineToAdd.Add(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", Helper.GetDoubleInBladedFormat(beam.LocalZ.First().X), Helper.GetDoubleInBladedFormat(beam.LocalZ.First().Y), Helper.GetDoubleInBladedFormat(beam.LocalZ.First().Z)));
                }

                return lineToAdd;
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in:" + nameof(ParseXml) + " (GetTZORNT) => " + CallStack.Remove(e));
                return new List<string>();
            }
        }
    }
}
