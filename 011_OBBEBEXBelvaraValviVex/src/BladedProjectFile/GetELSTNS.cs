/*
 * Writes, for each pipe-section beam, a line holding its first and last node indices shifted up by
 * one. Run hands the list to NotifyCompleteEvent subscribers, and any exception gives an empty
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using GALDALOR.Sesam.Commons.ElementModel;
using GALDALOR.Sesam.Commons.IO;

namespace OBBEBEX.Belvara.ValviVex.BladedProjectFile
{
    public class GetELSTNS : Concurrent
    {
        public delegate void NotifyComplete(List<string> elstnsList);
        private readonly SuperElement superElement;
        public event NotifyComplete NotifyCompleteEvent;
        public GetELSTNS(SuperElement superElement)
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
                // The exact-type PipeSection filter keeps the line order the same as the other
                // per-beam builders.
                foreach (var beam in this.superElement.Beams.Where(x => x.Section.GetType() == typeof(PipeSection)))
                {
                    if(beam.Section is PipeSection section)
                    {
                        // Only the end nodes are written, each plus one. NodeIndices [0, 5] gives
                        // "1 6".
                        result.Add(string.Format(CultureInfo.InvariantCulture, $"{beam.NodeIndices.First()+1} {beam.NodeIndices.Last()+1}"));
                        Console.WriteLine($"Beam Int:{beam.ElementNumber} Ext {beam.ExternalElementNumber}");
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                Console.WriteLine($@"Exception in:ParseXml (GetELSTNS) => {CallStack.Remove(ex)}");
                return new List<string>();
            }
        }
    }
}
