using OBBEBEX.One.Geometry;

namespace GALDALOR.Sesam.Commons.Geometry.Evaluation
{
    /// <summary>
    /// Options to customize how the integration is done.
    /// </summary>
    public class VolumeIntegrationOptions
    {
        /// <summary>
        /// Whether to integrate area.
        /// </summary>
        public bool CalculateArea { get; set; }

        /// <summary>
        /// Whether to calculate mass or not.
        /// </summary>
        public bool CalculateMass { get; set; }

        /// <summary>
        /// Whether to calculate area second moment (Ix, Iy, Ixy) for positive and negative components.
        /// </summary>
        public bool CalculateSecondMoment { get; set; }

        /// <summary>
        /// Correct for surface thickness.
        /// </summary>
        public bool CorrectForSurfaceThickness { get; set; }

        /// <summary>
        /// Find and correct components on "opposite side" of the plane.
        /// </summary>
        public bool CorrectOppositeSideOfSurface { get; set; }

        /// <summary>
        /// The density of the volumes (1.025 tonnes/m^3 for sea water)
        /// </summary>
        public double Density { get; set; }

        /// <summary>
        /// The center of integration (default, if not specified, is the Origin.)
        /// </summary>
        public Point3D CenterOfIntegration { get; set; } = Point3D.Origin;

        /// <summary>
        /// Enable logging of inner integration results, both successful integrations and errors.
        /// </summary>
        public bool LogTriangleResults { get; set; }

        /// <summary>
        /// Enables or disables calculating bounds of integrated volume during integration.
        /// </summary>
        public bool CalculateBoundsOfIntegratedVolume { get; set; }

        /// <summary>
        /// Enables or disables calculating bounds of plane intersection during integration.
        /// </summary>
        public bool CalculateBoundsOfPlaneIntersection { get; set; }

        /// <summary>
        /// Copy this volume integration options to a new instance.
        /// </summary>
        /// <returns>A copy of this options.</returns>
        public VolumeIntegrationOptions Clone()
        {
            // Every property must be listed here, or callers that clone, such as
            // TransformedVolumeIntegrator, silently fall back to the default value for a missing
            // one.
            return new VolumeIntegrationOptions()
            {
                CalculateArea = CalculateArea,
                CalculateMass = CalculateMass,
                CalculateSecondMoment = CalculateSecondMoment,
                CorrectForSurfaceThickness = CorrectForSurfaceThickness,
                CorrectOppositeSideOfSurface = CorrectOppositeSideOfSurface,
                Density = Density,
                CenterOfIntegration = CenterOfIntegration,
                LogTriangleResults = LogTriangleResults,
                CalculateBoundsOfIntegratedVolume = CalculateBoundsOfIntegratedVolume,
                CalculateBoundsOfPlaneIntersection = CalculateBoundsOfPlaneIntersection
            };
        }
    }
}
