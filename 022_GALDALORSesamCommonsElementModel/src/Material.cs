namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// Presenting a Material.
    /// </summary>
    public class Material
    {
        /// <summary>
        /// Gets or sets the Youngs modulus.
        /// </summary>
        public double YoungsModulus { get; set; }

        /// <summary>
        /// Gets or sets the Poissons ratio.
        /// </summary>
        public double PoissonsRatio { get; set; }

        /// <summary>
        /// Gets or sets the density.
        /// </summary>
        public double Density { get; set; }

        /// <summary>
        /// Gets or sets the yield strength.
        /// </summary>
        public double YieldStrength { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the material number.
        /// </summary>
        public int MaterialNumber { get; set; }

        /// <summary>
        /// Returns a string presenting the properties of a material.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // A null name shows as "Material". The density is always shown.
            return $"{Name ?? ("Material")} ({Density})";
        }
    }
}
