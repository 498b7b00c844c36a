namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// A beam element.
    /// </summary>
    public class BeamElementData
    {
        /// <summary>
        /// Gets the area.
        /// </summary>
        public double Area { get; internal set; }
        /// <summary>
        /// Gets the moment of inertia of area around x-axis.
        /// </summary>
        public double Ix { get; internal set; }
        /// <summary>
        /// Gets the moment of inertia of area around y-axis.
        /// </summary>
        public double Iy { get; internal set; }
        /// <summary>
        /// Gets the moment of inertia of area around yz-axis.
        /// </summary>
        public double Iyz { get; internal set; }
        /// <summary>
        /// Gets the moment of inertia of area around z-axis.
        /// </summary>
        public double Iz { get; internal set; }
        /// <summary>
        /// Gets the area used to for calculation of shear around y-axis.
        /// </summary>
        public double ShearAreaY { get; internal set; }
        /// <summary>
        /// Gets the area used for calculation of shear around z-axis.
        /// </summary>
        public double ShearAreaZ { get; internal set; }
        /// <summary>
        /// Gets the shear-centre offset along the y-axis.
        /// </summary>
        public double ShearCenterY { get; internal set; }
        /// <summary>
        /// Gets the shear-centre offset along the z-axis.
        /// </summary>
        public double ShearCenterZ { get; internal set; }
        /// <summary>
        /// Gets the static area moments of inertia calculated at the centroid of the cross-section.
        /// </summary>
        public double StaticAreaMomentY { get; internal set; }
        /// <summary>
        /// Gets the static area moments of inertia calculated at the centroid of the cross-section.
        /// </summary>
        public double StaticAreaMomentZ { get; internal set; }
        /// <summary>
        /// Gets the modulus of the smallest section around the axis x.
        /// </summary>
        public double Wxmin { get; internal set; }
        /// <summary>
        /// Gets the modulus of the smallest section around the axis y.
        /// </summary>
        public double Wymin { get; internal set; }
        /// <summary>
        /// Gets the modulus of the smallest section around the axis z.
        /// </summary>
        public double Wzmin { get; internal set; }

        /// <summary>
        /// Scales the specified length and density scale factors.
        /// </summary>
        /// <param name="lengthScaleFactor">The length scale factor.</param>
        /// <param name="densityScaleFactor">The density scale factor.</param>
        public void Scale(double lengthScaleFactor, double densityScaleFactor)
        {
            // Area is length squared. For example, with a length factor of 1000, 0.01 becomes
            // 10000.
            Area *= lengthScaleFactor * lengthScaleFactor;
        }
    }
}
