namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// Containing a super element mass matrix.
    /// </summary>
    public abstract class ElementMassMatrix
    {
        /// <summary>
        /// Scales the given lengthScaleFactor and densityScaleFactor.
        /// </summary>
        /// <param name="lengthScaleFactor">The length scale factor.</param>
        /// <param name="densityScaleFactor">The density scale factor.</param>
        public virtual void Scale(double lengthScaleFactor, double densityScaleFactor)
        {
        }
    }
}
