/*
 * Builds one text line per pipe-section beam from the drag coefficients stored on the model's
 * concepts. GetDictY and GetDictZ each map element numbers to a Y or Z coefficient.
 * ParseSuperElement checks that both maps are filled and the same size, then writes the mean of Y
 * and Z for each beam. Run passes the list to NotifyCompleteEvent subscribers. Each failure path
 * inside the parse gives an empty list rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using GALDALOR.Sesam.Commons.ElementModel;

namespace OBBEBEX.Belvara.ValviVex.BladedProjectFile
{
    public class GetCDTOWST : Concurrent
    {
        public delegate void NotifyComplete(List<string> floodedList);
        private readonly SuperElement superElement;
        public event NotifyComplete NotifyCompleteEvent;
        public GetCDTOWST(SuperElement superElement)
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
                if (superElement.Concepts == null)
                {
                    Console.WriteLine("No concepts in model.");
                    return new List<string>();
                }
                // This looks only at the first concept's property attributes. First throws on an
                // empty Concepts collection, and the outer catch then turns that into an empty
                // list.
                var propertyAttritbuteList = superElement.Concepts?.First()?.PropertyAttributes;
                if (propertyAttritbuteList == null)
                {
                    Console.WriteLine("No properties attributes concepts in model.");
                    return new List<string>();
                }
                var dragCoefficientsY = GetDictY();
                var dragCoefficientsZ = GetDictZ();
                // A null map means the whole lookup failed. An empty map means no concept carries
                // that coefficient.
                if (dragCoefficientsY == null || dragCoefficientsZ == null || (dragCoefficientsY.Any() == false || dragCoefficientsZ.Any() == false))
                {
                    Console.WriteLine("No Dragcoefficients defined");
                    return new List<string>();
                }
                // Both maps must cover the same number of elements, or no line is produced at all.
                if (dragCoefficientsY.Count != dragCoefficientsZ.Count)
                {
                    Console.WriteLine("Not the same number of Y and Z Dragcoefficients defined");
                    return new List<string>();
                }
                var result = new List<string>();
                // GetType() must equal PipeSection exactly, so derived section types are left out.
                // Each line stands for one such beam, in the order Beams yields them.
                foreach (var beam in superElement.Beams.Where(x => x.Section.GetType() == typeof(PipeSection)))
                {
                    if (dragCoefficientsY.ContainsKey(beam.ElementNumber) && dragCoefficientsZ.ContainsKey(beam.ElementNumber))
                    {
                        // The mean is written twice on the line. For Y 1.2 and Z 0.8 the mean is
                        // 1.0, which invariant formatting prints as "1 1".
                        result.Add(string.Format(CultureInfo.InvariantCulture, "{0} {0}", (dragCoefficientsY[beam.ElementNumber] + dragCoefficientsZ[beam.ElementNumber]) / 2));
                    }
                    else
                    {
                        // A beam that is missing from either map gets "0 0".
                        result.Add(string.Format(CultureInfo.InvariantCulture, "{0} {0}", 0.0));
                    }
                }
                return result;
            }
            catch (Exception x)
            {
                Console.WriteLine("Exception in CDTOWST:{0} => {1}", MethodInfo.GetCurrentMethod(), x);
                return new List<string>();
            }
        }
        /// <summary>
        /// Maps each element of each concept to that concept's Z drag coefficient. Concepts are
        /// read in order, and the first coefficient found for an element is kept, because later
        /// ones fail the ContainsKey check.
        /// </summary>
        private Dictionary<int?, double?>? GetDictZ()
        {
            try
            {
                var dict = new Dictionary<int?, double?>();
                foreach (var concept in superElement.Concepts)
                {
                    int[] conceptId;
                    // The per-concept try skips a concept whose elements or attributes cannot be
                    // read, and the others are still collected.
                    try
                    {
                        conceptId = concept.GetElements(superElement).Select(e => e.ElementNumber).ToArray();
                        // Only the first property attribute counts, and only when it is a
                        // HydrodynamicConceptPropertyAttributes. Otherwise c_drag stays null and
                        // the concept is skipped.
                        var hydroproperty = concept.PropertyAttributes?.FirstOrDefault() as HydrodynamicConceptPropertyAttributes;
                        var c_drag = hydroproperty?.DragCoefficientZ;
                        if (!c_drag.HasValue)
                        {
                            continue;
                        }
                        foreach (var id in conceptId)
                        {
                            if (!dict.ContainsKey(id))
                                dict.Add(id, c_drag.Value);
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
                // A failure outside the loop, such as a null Concepts, returns null, which
                // ParseSuperElement treats as no coefficients.
                return null;
            }
        }
        /// <summary>
        /// Works like GetDictZ but reads DragCoefficientY, so both maps have the same keys and can
        /// be compared by count.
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
                        var c_drag = hydroproperty?.DragCoefficientY;
                        if (!c_drag.HasValue)
                        {
                            continue;
                        }
                        foreach (var id in conceptId)
                        {
                            if (!dict.ContainsKey(id))
                                dict.Add(id, c_drag.Value);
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
