using OBBEBEX.One.Geometry;

namespace GALDALOR.Sesam.Commons.Geometry.Evaluation
{
    /// <summary>
    /// A <see cref="IVolumeIntegrator"/> implementation that transforms compute bounds and planes
    /// into the local context of a wrapped <see cref="IVolumeIntegrator"/> of another type, to make
    /// it possible to integrate volume of a model using a different volume integrator and coordinate system.
    /// </summary>
    public class TransformedVolumeIntegrator : IVolumeIntegrator
    {
        private readonly IVolumeIntegrator volumeIntegrator;
        private readonly Matrix3D modelToInputTransform;
        private readonly Matrix3D inputToModelTransform;

        /// <summary>
        /// Constructs a new TransformedVolumeIntegrator.
        /// </summary>
        /// <param name="volumeIntegrator">The volume integrator.</param>
        /// <param name="modelToInput">The model to input transform, turning a volume intrgrator into a transformed instance.</param>
        public TransformedVolumeIntegrator(IVolumeIntegrator volumeIntegrator, Matrix3D modelToInput)
        {
            // The inverse is computed once here, so each Integrate call does not invert the matrix
            // again.
            this.volumeIntegrator = volumeIntegrator;
            this.modelToInputTransform = modelToInput;
            this.inputToModelTransform = modelToInput.Inverse();
        }

        /// <inheritdoc />
        public Rect3D GetBounds()
        {
            // Bounds reported by the wrapped integrator are mapped with the model-to-input
            // transform before being returned.
            return Rect3D.Transform(volumeIntegrator.GetBounds(), modelToInputTransform);
        }

        /// <inheritdoc />
        public VolumeIntegrationResult Integrate(OrientedPlane plane, VolumeIntegrationOptions options)
        {
            // A null plane is passed on as null.
            var transformedPlane = plane?.Transform(modelToInputTransform);
            // The options are cloned so that changing CenterOfIntegration does not change the
            // caller's instance.
            var volumeOptions = options.Clone();
            // The integration centre is mapped with the inverse transform, while the plane and the
            // result centres use the forward transform.
            volumeOptions.CenterOfIntegration = inputToModelTransform.Transform(options.CenterOfIntegration);
            var res = volumeIntegrator.Integrate(transformedPlane, volumeOptions);
            // Only the two centres are mapped back. Volume, area, mass and the inertia arrays are
            // returned as the wrapped integrator produced them.
            res.CenterOfArea = modelToInputTransform.Transform(res.CenterOfArea);
            res.CenterOfVolume = modelToInputTransform.Transform(res.CenterOfVolume);
            return res;
        }
    }
}
