namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// Base class of the beam cross sections, the profiles swept along beam elements.
    /// </summary>
    public abstract class BeamSection
    {
        /// <summary>
        /// The geometry number the section is stored under in the model file.
        /// </summary>
        public int GeometryNumber { get; set; }

        /// <summary>
        /// The section name, from the TDSECT card, or null.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The shear area factor in local y direction.
        /// </summary>
        public double ShearFactorY { get; set; }

        /// <summary>
        /// The shear area factor in local z direction.
        /// </summary>
        public double ShearFactorZ { get; set; }

        /// <summary>
        /// Short name of the section type.
        /// </summary>
        public abstract string TypeName { get; }

        /// <summary>
        /// The outline and end caps of the section in its local plane, centred on the centroid.
        /// </summary>
        public abstract BeamSectionGeometry GetGeometry(BeamMeshOptions options);

        /// <summary>
        /// Scales the section dimensions.
        /// </summary>
        public abstract void Scale(double lengthScaleFactor, double densityScaleFactor);

        /// <summary>
        /// The area inside the outer outline of the section.
        /// </summary>
        public abstract double GetOutlineArea();
    }
}
