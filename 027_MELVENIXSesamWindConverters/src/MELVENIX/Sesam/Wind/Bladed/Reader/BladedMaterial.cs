namespace MELVENIX.Sesam.Wind.Bladed.Reader
{
    /// <summary>
    /// A material of a Bladed project: name, Young's modulus, shear modulus and density.
    /// </summary>
    public class BladedMaterial
    {
        public string Name { get; set; }

        public double YoungsModulus { get; set; }

        public double ShearModulus { get; set; }

        public double Density { get; set; }
    }
}
