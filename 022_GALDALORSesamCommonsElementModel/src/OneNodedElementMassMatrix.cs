namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// One-node element mass matrix.
    /// </summary>
    public class OneNodedElementMassMatrix : ElementMassMatrix
    {
        /// <summary>
        /// Gets the mass matrix.
        /// </summary>
        public MassMatrix MassMatrix { get; internal set; }

        /// <summary>
        /// Scales the given lengthScaleFactor and densityScaleFactor.
        /// </summary>
        /// <param name="lengthScaleFactor">The length scale factor.</param>
        /// <param name="densityScaleFactor">The density scale factor.</param>
        public override void Scale(double lengthScaleFactor, double densityScaleFactor)
        {
            // The mass matrix is scaled in place. MassMatrix must already be set.
            MassMatrix.Scale(lengthScaleFactor, densityScaleFactor);
        }
    }
}
