/*
 * Builds one tab-separated line per distinct material used by pipe-section beams. Each line holds
 * the quoted material name, its density, Young's modulus and a shear modulus derived from Young's
 * modulus and Poisson's ratio, all in five-decimal exponent form. Run parses the model and then
 * hands the list to NotifyCompleteEvent. A failure yields an empty list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GALDALOR.Sesam.Commons.ElementModel;

namespace OBBEBEX.Belvara.ValviVex.BladedProjectFile
{
    public class GetNOMATS : Concurrent
    {
        public delegate void NotifyComplete(List<string> elstnsList);

        public event NotifyComplete NotifyCompleteEvent;

        private readonly SuperElement superElement;

        public GetNOMATS(SuperElement superElement) { this.superElement = superElement; }

        protected override void Run()
        {
            var mtpmList = ParseXml();
            NotifyCompleteEvent?.Invoke(mtpmList);
        }

        private double GetShear(double young, double poissons)
        {
            if (Math.Abs(poissons - 0) < 0.000001)
            {
                return 0;
            }

            // The shear modulus is E / (2(1 + ν)); for example, E = 2.1E+11 and ν = 0.3 give
            // 2.1E+11 / 2.6 ≈ 8.07692E+10.
            return young / ((poissons + 1) * 2);
        }

        private List<string> ParseXml()
        {
            try
            {
                var noMats = new List<string>();

                // GetType equality keeps only beams whose section is exactly PipeSection, not a
                // subclass of it.
                foreach (var beam in superElement.Beams.Where(x => x.Section.GetType() == typeof(PipeSection)))
                {
                    var line = string.Format(CultureInfo.InvariantCulture,
                                             "'{0}'\t{1:0.00000E+00}\t{2:0.00000E+00}\t{3:0.00000E+00}",
                                             beam.Material.Name,
                                             beam.Material.Density, //Density
                                             beam.Material.YoungsModulus, //Youngs
                                             GetShear(beam.Material.YoungsModulus, beam.Material.PoissonsRatio));

                    // Only exact duplicate lines are dropped, so two materials that differ only in
                    // name both stay. The first occurrence keeps its position.
                    if (!noMats.Contains(line))
                    {
                        noMats.Add(line);
                    }
                }

                return noMats;
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in:" + nameof(ParseXml) + " (GetNOMATS) => " + CallStack.Remove(e));
                return new List<string>();
            }
        }
    }
}
