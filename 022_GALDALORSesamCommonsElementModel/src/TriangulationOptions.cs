namespace GALDALOR.Sesam.Commons.ElementModel
{
    using System.Collections.Generic;

    /// <summary>
    /// Options for triangulation from a super element
    /// </summary>
    public class TriangulationOptions
    {
        /// <summary>
        /// Constructor with default values
        /// </summary>
        public TriangulationOptions()
        {
            // By default plates and solids are triangulated, triangles are untagged, and no
            // elements are excluded.
            TriangulatePlates = true;
            TriangulateSolids = true;
            TagTriangles = false;
            // Starts as an empty list so consumers can enumerate it without a null check.
            ExcludedElementNumbers = new List<int>();
        }

        /// <summary>
        /// Whether to triangularize plate-like elements
        /// </summary>
        public bool TriangulatePlates { get; set; }

        /// <summary>
        /// Whether to triangularize solids
        /// </summary>
        public bool TriangulateSolids { get; set; }

        /// <summary>
        /// Whether to tag the triangles
        /// </summary>
        public bool TagTriangles { get; set; }

        /// <summary>
        /// Elements that will never be included in the triangulation
        /// </summary>
        public IEnumerable<int> ExcludedElementNumbers { get; set; }
    }
}
