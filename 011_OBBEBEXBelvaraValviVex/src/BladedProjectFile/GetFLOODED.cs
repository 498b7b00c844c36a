/*
 * Marks each pipe-section beam as flooded or not. GetListOfFloodedBeams collects the element
 * numbers of concepts whose flooding coefficient is about 1. ParseSuperElement writes "-1 -1" for
 * those beams and "0 0" for all others. Run passes the list to NotifyCompleteEvent subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using GALDALOR.Sesam.Commons.ElementModel;
using GALDALOR.Sesam.Commons.IO;

namespace OBBEBEX.Belvara.ValviVex.BladedProjectFile
{
    public class GetFLOODED : Concurrent
    {
        public delegate void NotifyComplete(List<string> floodedList);
        private readonly SuperElement superElement;
        public event NotifyComplete NotifyCompleteEvent;
        public GetFLOODED(SuperElement superElement)
        {
            this.superElement = superElement;
        }
        protected override void Run()
        {
            var result = ParseSuperElement();
            NotifyCompleteEvent?.Invoke(result);
        }
        private List<string> ParseSuperElement()
        {
            try
            {
                if(superElement.Concepts==null)
                {
                    Console.WriteLine("No concepts in model.");
                    return new List<string>();
                }
                var floodedList = GetListOfFloodedBeams(superElement);
                // When no element is flooded the result is an empty list, not a line of zeros for
                // each beam.
                if (floodedList == null || floodedList.Any() == false)
                {
                    Console.WriteLine("No flooded elements");
                    return new List<string>();
                }
                floodedList.Sort();
                var result = new List<string>();
                foreach (var beam in superElement.Beams.Where(x => x.Section.GetType() == typeof(PipeSection)))
                {
                    // Each pipe beam gets one line, with -1 meaning flooded and 0 meaning not
                    // flooded.
                    result.Add(string.Format(CultureInfo.InvariantCulture, "{0} {0}", floodedList.Contains(beam.ElementNumber) ? -1 : 0));
                }
                return result;
            }
            catch (Exception ex)
            {
                Console.WriteLine($@"Exception in FLOODED:ParseSuperElement => {CallStack.Remove(ex)}");
                return new List<string>();
            }
        }
        /// <summary>
        /// Adds every element of a qualifying concept without checking for duplicates. An element
        /// shared by two flooded concepts therefore appears twice, which does not change the
        /// Contains test.
        /// </summary>
        private List<int>? GetListOfFloodedBeams(SuperElement superElement)
        {
            try
            {
                var list = new List<int>();
                foreach (var concept in superElement.Concepts)
                {
                    try
                    {
                        var conceptId = concept.GetElements(superElement).Select(e => e.ElementNumber).ToArray();
                        if (concept.PropertyAttributes?.FirstOrDefault() is HydrodynamicConceptPropertyAttributes hydroproperty)
                        {
                            // The tolerance is 0.01, so a coefficient of 0.995 counts as flooded
                            // and 0.98 does not.
                            if (Math.Abs(hydroproperty.FloodingCoefficient - 1.0) < 0.01)
                            {
                                foreach (var id in conceptId)
                                {
                                    list.Add(id);
                                    Console.WriteLine($"Is     Flooded ConceptNumber: {concept.ConceptNumber} #: {id}");
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // The failing concept is logged and skipped, and the loop goes on with the
                        // rest.
                        Console.WriteLine($"No hydroproperties for ConceptNumber: {concept.ConceptNumber}");
                    }
                }
                return list;
            }
            catch (Exception)
            {
                // Returns null when Concepts cannot be iterated, which ParseSuperElement reports
                // as no flooded elements.
                return null;
            }
        }
    }
}
