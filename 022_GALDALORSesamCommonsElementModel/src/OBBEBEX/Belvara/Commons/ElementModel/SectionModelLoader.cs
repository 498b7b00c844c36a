/*
 * Reads one section model through an IPLNReader and keeps its patches, name, symmetry flag and ApX
 * and FpX values as settable properties.
 */
using System.Collections.Generic;

using GALDALOR.Sesam.Commons.ElementModel;

using OBBEBEX.One.Geometry;

namespace OBBEBEX.Belvara.Commons.ElementModel
{
    /// <summary>
    /// Used to load a section model from a plnx file.
    /// </summary>
    internal class SectionModelLoader
    {
        public SectionModel Model { get; set; }

        public SectionModelLoader()
        {

        }

        /// <summary>
        /// SectionPatches is assigned the same list object that the read model holds, so later
        /// edits to either list show in both.
        /// </summary>
        public void Load(IPLNReader reader)
        {
            SectionModel sec = reader.ReadSectionModel();
            SectionPatches = sec.SectionPatches;
            Name = sec.Name;
            IsSymmetric = sec.IsSymmetric;
            ApX = sec.ApX;
            FpX = sec.FpX;
        }

        public double ApX { get; set; }

        public double FpX { get; set; }

        public string Name { get; set; }

        public bool IsSymmetric { get; set; }

        public List<SectionPatch> SectionPatches { get; set; }
    }
}
