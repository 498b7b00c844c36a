/*
 * Builds one text line per pipe-section beam from the inertia coefficients stored on the model's
 * concepts. GetDictY and GetDictZ map element numbers to the Y or Z coefficient. ParseSuperElement
 * averages the two values for each beam and falls back to 1.0 when a beam has no coefficient. Run
 * sends the result to NotifyCompleteEvent subscribers. ParseSuperElement is public, so it can also
 * be called directly to get the list without the event.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GALDALOR.Sesam.Commons.IO;
using GALDALOR.Sesam.Commons.ElementModel;

namespace OBBEBEX.Belvara.ValviVex.BladedProjectFile
{
    public class GetCMTOWST : Concurrent
    {
        public delegate void NotifyComplete(List<string> floodedList);
        private readonly SuperElement superElement;
        public event NotifyComplete NotifyCompleteEvent;
        public GetCMTOWST(SuperElement superElement)
        {
            this.superElement = superElement;
        }
        protected override void Run()
        {
            var result = ParseSuperElement();
            NotifyCompleteEvent?.Invoke(result);
        }
        public List<string> ParseSuperElement()
        {
            try
            {
                if (superElement.Concepts == null)
                {
                    Console.WriteLine("No concepts in model.");
                    return new List<string>();
                }
                var dictY = GetDictY();
                var dictZ = GetDictZ();
                // A null map signals a failed lookup and an empty map signals that no concept has
                // the coefficient. Either case ends with no lines.
                if(dictY == null||dictZ==null||((dictY.Any()==false)||(dictZ.Any()==false)))
                {
                    Console.WriteLine("No Inertia Coefficients defined");
                    return new List<string>();
                }
                // If Y and Z cover different numbers of elements, the whole list is dropped rather
                // than averaging only part of the beams.
                if(dictY.Count!=dictZ.Count)
                {
                    Console.WriteLine("Not the same number of Y and Z Inertia Coefficients defined");
                    return new List<string>();
                }
                var result = new List<string>();
                // This uses the same exact-type PipeSection filter as the drag builder, so the
                // lines follow the same beams.
                foreach (var beam in superElement.Beams.Where(x => x.Section.GetType() == typeof(PipeSection)))
                {
                    if (dictY.ContainsKey(beam.ElementNumber)&&dictZ.ContainsKey(beam.ElementNumber))
                    {
                        // The mean of Y and Z is written twice. For Y 2.0 and Z 1.6 the mean is
                        // 1.8, which gives "1.8 1.8".
                        result.Add(string.Format(CultureInfo.InvariantCulture, "{0} {0}", (dictY[beam.ElementNumber] + dictZ[beam.ElementNumber]) / 2));
                    }
                    else
                    {
                        // The fallback here is 1.0, giving "1 1", unlike the zero used for drag.
                        result.Add(string.Format(CultureInfo.InvariantCulture, "{0} {0}", 1.0));
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                Console.WriteLine($@"Exception in:GetCMTOWST => {CallStack.Remove(ex)}");
                return new List<string>();
            }
        }
        /// <summary>
        /// Element numbers are keyed to the first InertiaCoefficientZ found in Concepts order.
        /// Later concepts that share an element do not overwrite it.
        /// </summary>
        private Dictionary<int?, double?>? GetDictZ()
        {
            try
            {
                var dict = new Dictionary<int?, double?>();
                foreach (var concept in superElement.Concepts)
                {
                    int[] conceptId;
                    // A concept that throws is skipped silently, so one bad concept does not empty
                    // the map.
                    try
                    {
                        conceptId = concept.GetElements(superElement).Select(e => e.ElementNumber).ToArray();
                        // A first attribute that is not hydrodynamic gives null, and the concept
                        // is passed over.
                        var hydroproperty = concept.PropertyAttributes?.FirstOrDefault() as HydrodynamicConceptPropertyAttributes;
                        var inertiaCoefficientZ = hydroproperty?.InertiaCoefficientZ;
                        if (!inertiaCoefficientZ.HasValue)
                        {
                            continue;
                        }
                        foreach (var id in conceptId)
                        {
                            if (!dict.ContainsKey(id)) dict.Add(id, inertiaCoefficientZ.Value);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                return dict;
            }
            catch (Exception)
            {
                // A null return tells ParseSuperElement that no inertia coefficients are
                // available.
                return null;
            }
        }
        /// <summary>
        /// Works like GetDictZ but reads InertiaCoefficientY.
        /// </summary>
        private Dictionary<int?, double?>? GetDictY()
        {
            try
            {
                var dict = new Dictionary<int?, double?>();
                foreach (var concept in superElement.Concepts)
                {
                    int[] conceptId;
                    try
                    {
                        conceptId = concept.GetElements(superElement).Select(e => e.ElementNumber).ToArray();
                        var hydroproperty = concept.PropertyAttributes?.FirstOrDefault() as HydrodynamicConceptPropertyAttributes;
                        var c_drag = hydroproperty?.InertiaCoefficientY;
                        if (!c_drag.HasValue)
                        {
                            continue;
                        }
                        foreach (var id in conceptId)
                        {
                            if (!dict.ContainsKey(id)) dict.Add(id, c_drag.Value);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                return dict;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
