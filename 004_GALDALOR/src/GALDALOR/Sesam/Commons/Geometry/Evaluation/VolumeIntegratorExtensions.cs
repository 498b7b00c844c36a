using System;
using OBBEBEX.One.Geometry;

namespace GALDALOR.Sesam.Commons.Geometry.Evaluation {
    /// <summary>
    /// Class that contains extension methods for <see cref="IVolumeIntegrator"/> objects.
    /// </summary>
    public static class VolumeIntegratorExtensions {
        /// <summary>
        /// A null plane integrates the whole mesh without cutting.
        /// </summary>
        public static VolumeIntegrationResult Integrate(this IVolumeIntegrator volumeIntegrator, VolumeIntegrationOptions options) {
            return volumeIntegrator.Integrate(null, options);
        }

        /// <summary>
        /// Combines the trimming plane with the part's own bounding plane; which branch is taken
        /// depends on whether the normals are parallel, opposite or neither.
        /// </summary>
        public static VolumeIntegrationResult Integrate(this IVolumeIntegrator partIntegrator, OrientedPlane plane, Plane partIntegratorPlane, VolumeIntegrationOptions options) {

            double angleBetweenPlaneNormals = Vector3D.AngleBetween(plane.Normal, partIntegratorPlane.Normal);
            // AngleBetween is compared in degrees here, so 180 means opposite normals.
            if (Math.Abs(angleBetweenPlaneNormals - 180.0) < 1e-8) {
                // Plane normals are oposite.
                if (plane.Plane.GetPointSide(partIntegratorPlane.Position) < 0) {
                    // Submerged part section is at lower part of hull form plane. Normal should be swapped
                    OrientedPlane flippedUpperPlane = new OrientedPlane(plane.Position, -plane.Normal);
                    VolumeIntegrationResult resultUpper = partIntegrator.Integrate(flippedUpperPlane, options);
                    // The lower plane is added to be integrated to the section, ie: normal is unchanged.
                    OrientedPlane lowerPlane = new OrientedPlane(partIntegratorPlane.Position, partIntegratorPlane.Normal);
                    VolumeIntegrationOptions op = options.Clone();
                    op.CenterOfIntegration = lowerPlane.Position;
                    VolumeIntegrationResult resultLower = partIntegrator.Integrate(lowerPlane, op);
                    // The slab between both planes is the region below the lower plane minus the
                    // region below the flipped upper plane.
                    resultLower.Subtract(resultUpper);
                    return resultLower;
                } else {
                    // Integrating upper part (the original upper volume) completely submerged. Return zero.
                    return new VolumeIntegrationResult(options.CenterOfIntegration);
                }
            } else if (angleBetweenPlaneNormals < 1e-8) {
                // Plane normals are the same.
                if (plane.Plane.GetPointSide(partIntegratorPlane.Position) < 0) {
                    // Integrator's plane is lower. Use it.
                    OrientedPlane lowerPlane = new OrientedPlane(partIntegratorPlane.Position, partIntegratorPlane.Normal);
                    VolumeIntegrationOptions op = options.Clone();
                    op.CenterOfIntegration = lowerPlane.Position;
                    return partIntegrator.Integrate(lowerPlane, op);
                } else {
                    // Integrator's plane is upper. Use the trimming plane.
                    return partIntegrator.Integrate(plane, options);
                }
            } else {
                // A general rotation is needed. 
                // The trimming plane determines the center of rotation, everything else is trivial.

                VolumeIntegrationOptions op = options.Clone();
                // For non-parallel planes the moment centre is the trimming plane position.
                op.CenterOfIntegration = plane.Position;
                return partIntegrator.Integrate(plane, op);
            }
        }
    }
}
