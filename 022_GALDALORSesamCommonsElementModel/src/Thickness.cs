namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// Definition of the Thickness class. 
    /// </summary>
    public class Thickness
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Thickness"/> class.
        /// </summary>
        /// <param name="thickness">The thickness of the element.</param>
        /// <param name="nint">The ntin if existing, else 0.</param>
        public Thickness(double thickness, int nint)
        {
            // The thickness is stored as given. Scale later multiplies it by the length factor.
            Value = thickness;
            NumberOfIntegrationPoints = nint;
        }

        /// <summary>
        /// The number of integration points.
        /// </summary>
        public int NumberOfIntegrationPoints { get; private set; }

        /// <summary>
        /// The value of the thickness.
        /// </summary>
        public double Value { get; private set; }

        /// <summary>
        /// Returns a string representation of the thickness.
        /// </summary>
        public override string ToString()
        {
            return $"Thickness: {Value}";
        }

        /// <summary>
        /// Scales the specified scale factor in length.
        /// </summary>
        /// <param name="lengthScaleFactor">The length scale factor.</param>
        public void Scale(double lengthScaleFactor)
        {
            // Thickness is a length, so it takes the length factor once. For example, 0.02 with a
            // factor of 1000 gives 20.
            Value *= lengthScaleFactor;
        }
    }
}
