/*
 * Writes, for each pipe-section beam, the offset of every node from its eccentric point as x, y
 * and z values on one line. Beams are filtered the same way as in the other per-beam builders. Run
 * passes the lines to NotifyCompleteEvent subscribers, and any exception gives an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using GALDALOR.Sesam.Commons.ElementModel;
using GALDALOR.Sesam.Commons.IO;
using OBBEBEX.One.Geometry;

namespace OBBEBEX.Belvara.ValviVex.BladedProjectFile
{
    public class GetMEMBEROFFSETS : Concurrent
    {
        public delegate void NotifyComplete(List<string> memberoffsets);
        private readonly SuperElement superElement;
        public event NotifyComplete NotifyCompleteEvent;
        public GetMEMBEROFFSETS(SuperElement superElement)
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
                System.Globalization.CultureInfo ccE = System.Globalization.CultureInfo.CurrentCulture;
                // The current culture is switched to invariant so that the interpolated numbers
                // below use a dot as the decimal separator in any locale.
                System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;

                foreach (var beam in this.superElement.Beams.Where(x => x.Section.GetType() == typeof(PipeSection)))
                {
                    var eccentricityIndices = beam.EccentricityIndices;
                    var nodeIndices = beam.NodeIndices;

                    var stringa = string.Empty;
                    for (int i = 0; i < nodeIndices.Length; i++)
                    {
                        var nodeIndex = nodeIndices[i];
                        double dx = 0.0;
                        double dy = 0.0;
                        double dz = 0.0;

                        // A node gets a zero offset when the eccentricity array is shorter than
                        // the node list or its entry is negative.
                        if (eccentricityIndices.Length > i && eccentricityIndices[i] >= 0)//takes into account beams without eccentricity index
                        {
                            var nodepoint = this.superElement.GetNodePoint(nodeIndex);
                            var eccentric = this.superElement.GetNodePointWithEccentricity(nodeIndex, eccentricityIndices[i]);
                            // Each offset is the eccentric point minus the plain node point,
                            // passed through Helper.GetDoubleInBladedFormat.
                            dx = Helper.GetDoubleInBladedFormat(eccentric.X - nodepoint.X);
                            dy = Helper.GetDoubleInBladedFormat(eccentric.Y - nodepoint.Y);
                            dz = Helper.GetDoubleInBladedFormat(eccentric.Z - nodepoint.Z);
                        }

                        // Values are printed with up to nine decimals and no trailing zeros. A
                        // two-node beam with dz 0.5 at its second node gives "0 0 0 0 0 0.5".
                        stringa = string.IsNullOrEmpty(stringa) ?
                            $"{dx:0.#########} {dy:0.#########} {dz:0.#########}" :
                            $"{stringa} {dx:0.#########} {dy:0.#########} {dz:0.#########}";
                    }
                    result.Add(stringa);
                }
                // Restores the caller's culture once every beam has been written.
                System.Globalization.CultureInfo.CurrentCulture = ccE;//Set it back.. just in case
                return result;
            }
            catch (Exception ex)
            {
                Console.WriteLine($@"Exception in:ParseXml (GetMEMBEROFFSETS) => {CallStack.Remove(ex)}");
                return new List<string>();
            }
        }
    }
}
