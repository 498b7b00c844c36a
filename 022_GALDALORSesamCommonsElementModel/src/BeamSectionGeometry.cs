using OBBEBEX.One.Geometry;
using Point = OBBEBEX.One.Geometry.Point;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// A beam section drawn in its local plane. Outlines are flat lists of start/end index pairs,
    /// end caps flat lists of index triples. Points, OutlineIndices and EndCapIndices describe the
    /// full section; the Outer and Inner sets describe the outer boundary and, for hollow
    /// sections, the hole, each with indices into its own point array.
    /// </summary>
    public class BeamSectionGeometry
    {
        public Point[] Points { get; set; }

        public int[] OutlineIndices { get; set; }

        public int[] EndCapIndices { get; set; }

        public Point[] OuterPoints { get; set; }

        public int[] OuterIndices { get; set; }

        public int[] OuterEndCapIndices { get; set; }

        /// <summary>
        /// Null for sections without a hole.
        /// </summary>
        public Point[] InnerPoints { get; set; }

        /// <summary>
        /// Null for sections without a hole.
        /// </summary>
        public int[] InnerIndices { get; set; }

        public int[] InnerEndCapIndices { get; set; }

        /// <summary>
        /// True when the outline approximates a curve, so that side vertices may be shared to give
        /// smooth shading.
        /// </summary>
        public bool IsSmooth { get; set; }
    }
}
