namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// Two node element mass matrix.
    /// </summary>
    public class TwoNodedElementMassMatrix : ElementMassMatrix
    {
        /// <summary>
        /// Gets the mass matrix for the first node.
        /// </summary>
        public double[,] MassMatrix1 { get; internal set; }

        /// <summary>
        /// Gets the mass matrix for the second node.
        /// </summary>
        public double[,] MassMatrix2 { get; internal set; }


        /// <summary>
        /// Scales the specified length and density scale factors.
        /// </summary>
        /// <param name="lengthScaleFactor">The length scale factor.</param>
        /// <param name="densityScaleFactor">The density scale factor.</param>
        public override void Scale(double lengthScaleFactor, double densityScaleFactor)
        {
            // This uses the base implementation and leaves MassMatrix1 and MassMatrix2 as they
            // are.
            base.Scale(lengthScaleFactor, densityScaleFactor); 
        }
    }
}
