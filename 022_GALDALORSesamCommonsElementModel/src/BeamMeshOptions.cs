namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// Options for meshing beams.
    /// </summary>
    public class BeamMeshOptions
    {
        public BeamMeshOptions()
        {
            NumberOfDivisions = 20;
        }

        /// <summary>
        /// The number of points round curved outlines such as pipes.
        /// </summary>
        public int NumberOfDivisions { get; set; }

        /// <summary>
        /// Shares vertices between sides and end caps, giving a smaller closed mesh for
        /// calculations instead of one with sharp shading edges.
        /// </summary>
        public bool OptimizeForCalculations { get; set; }

        /// <summary>
        /// Meshes pipe sections as well.
        /// </summary>
        public bool TriangulatePipes { get; set; }
    }
}
