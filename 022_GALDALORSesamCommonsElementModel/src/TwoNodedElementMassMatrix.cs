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
            base.Scale(lengthScaleFactor, densityScaleFactor); 
            // Each node matrix is scaled in place: mass by density times length cubed, and each
            // rotational row and column (index 3 and up) by one more power of length.
            var s3 = densityScaleFactor * lengthScaleFactor * lengthScaleFactor * lengthScaleFactor;
            foreach (var matrix in new[] { MassMatrix1, MassMatrix2 })
            {
                for (int r = 0; r < matrix.GetLength(0); r++)
                {
                    for (int c = 0; c < matrix.GetLength(1); c++)
                    {
                        matrix[r, c] *= s3 * (r < 3 ? 1 : lengthScaleFactor) * (c < 3 ? 1 : lengthScaleFactor);
                    }
                }
            }
        }
    }
}
