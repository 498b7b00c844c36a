/*
 * Writes the material name of each pipe-section beam in single quotes and hands the list to
 * NotifyCompleteEvent subscribers. An exception gives an empty list.
 */
using System;
using System.Collections.Generic;
using GALDALOR.Sesam.Commons.ElementModel;
using System.Linq;
using GALDALOR.Sesam.Commons.IO;

namespace OBBEBEX.Belvara.ValviVex.BladedProjectFile
{
    public class GetMATERIAL : Concurrent
    {
        public delegate void NotifyComplete(List<string> elstnsList);
        private readonly SuperElement superElement;
        public event NotifyComplete NotifyCompleteEvent;
        public GetMATERIAL(SuperElement superElement)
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
                foreach (var beam in this.superElement.Beams.Where(x => x.Section.GetType() == typeof(PipeSection)))
                {                    
                    // Each beam adds two identical lines, so the list has twice as many entries as
                    // pipe beams. A material named M1 gives 'M1' twice.
                    result.Add($"'{beam.Material.Name}'");
                    result.Add($"'{beam.Material.Name}'");
                }
                return result;
            }
            catch (Exception ex)
            {
                Console.WriteLine($@"Exception in:ParseXml (GetMATERIAL) => {CallStack.Remove(ex)}");
                return new List<string>();
            }
        }
    }
}
