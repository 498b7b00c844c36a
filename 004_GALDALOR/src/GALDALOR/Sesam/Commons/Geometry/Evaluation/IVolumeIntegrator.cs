using OBBEBEX.One.Geometry;

namespace GALDALOR.Sesam.Commons.Geometry.Evaluation
{
    /// <summary>
    /// Calculates volume properties of a geometry below a plane.
    /// </summary>
    public interface IVolumeIntegrator
    {
        /// <summary>
        /// Bounds of the integrated geometry.
        /// </summary>
        Rect3D GetBounds();

        /// <summary>
        /// Integrates the region below the given oriented plane; a null plane integrates the whole
        /// geometry.
        /// </summary>
        VolumeIntegrationResult Integrate(OrientedPlane plane, VolumeIntegrationOptions options);
    }
}
