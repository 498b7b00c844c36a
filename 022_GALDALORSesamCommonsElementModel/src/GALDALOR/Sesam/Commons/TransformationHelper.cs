using System.Collections.Generic;
using OBBEBEX.One.Geometry;
using GALDALOR.Sesam.Commons.Geometry.Evaluation;

namespace GALDALOR.Sesam.Commons
{
    /// <summary>
    /// This class provides helper methods for operations related to the spatial configuration of an ship or an object.
    /// </summary>
    public static class TransformationHelper
    {
        public const double DegToRad = System.Math.PI / 180.0;
        public const double RadToDeg = 180.0 / System.Math.PI;

        /// <summary>
        /// Transforms two given points to the global coordinate system, using the specified transformation.
        /// </summary>
        /// <param name="ap">The x-coordinate of the aft point (in the input coordinate system).</param>
        /// <param name="fp">The x-coordinate of the fore point (in the input coordinate system).</param>
        /// <param name="baseline">The z-coordinate of the baseline with respect to the input coordinate system.</param>
        /// <param name="heel">The heel angle (With respect to the global coordinate system).</param>
        /// <param name="trim">The trim angle.</param>
        /// <param name="rotz">The rotation angle around global z-axis. Set to 0 for a ship.</param>
        /// <param name="zwl">The vertical global coordinate of the input coordinate system.</param>
        /// <param name="drafta">The draft at aft.</param>
        /// <param name="draftf">The draft at fore.</param>
        public static void CalculateDrafts(double ap, double fp, double baseline, double heel, double trim, double rotz,
            double zwl, out double drafta, out double draftf)
        {
            // Angles are in degrees here; the overload taking a matrix expects the transform
            // already built.
            Matrix3D inputToGlobalTransform = CreateInputToGlobalTransform(heel, trim, rotz, zwl);
            CalculateDrafts(ap, fp, baseline, inputToGlobalTransform, out drafta, out draftf);
        }

        public static void CalculateDrafts(double ap, double fp, double baseline,
            Matrix3D inputToGlobalTransform,
            out double drafta,
            out double draftf)
        {
            // Draft is the negated global Z of a point on the centre plane at the baseline, so a
            // point below the waterline (negative Z) gives a positive draft.
            drafta = CalculateDraft(new Point3D(ap, 0, baseline), inputToGlobalTransform);
            draftf = CalculateDraft(new Point3D(fp, 0, baseline), inputToGlobalTransform);
        }

        public static void CalculateTrimZwl(double ap, double fp, double baseline,
            double heel, double rotz,
            double drafta, double draftf, out double trim, out double zwl)
        {
            // Inverse of CalculateDrafts for the trim. Example: drafts 5 aft and 7 fore over fp -
            // ap = 100 give vl = 0.02 and trim = asin(0.02), about 1.146 degrees.
            double zdiff = draftf - drafta;
            double deltax = fp - ap;
            // Throws nothing when ap equals fp; deltax of zero gives an infinite or NaN ratio, and
            // |vl| above 1 makes Asin return NaN.
            double vl = zdiff / deltax;
            double trimrad = System.Math.Asin(vl);
            trim = trimrad * RadToDeg;
            double triprime = System.Math.Cos(trimrad);
            double heelcos = System.Math.Cos(heel * DegToRad);
            // vl stands for sin(trim) here, so this matches CalculateZwlOnly with trimsin = vl and
            // trimcos = cos(asin(vl)).
            zwl = -ap * vl + baseline * heelcos * triprime + drafta;
        }

        public static void CalculateZwlOnly(double ap, double baseline, double heel, double drafta, double trim, out double zwl)
        {
            // Same formula as CalculateTrimZwl, but with the trim already known in degrees.
            var trimcos = System.Math.Cos(trim * DegToRad);
            var trimsin = System.Math.Sin(trim * DegToRad);
            var heelcos = System.Math.Cos(heel * DegToRad);
            zwl = -ap * trimsin + baseline * heelcos * trimcos + drafta;
        }

        /// <summary>
        /// Uses the transform module to calculate the returning transformation.
        /// </summary>
        /// <param name="inputToGlobal">The transformation from the native coordinate system of the object(s), to the global coordinate system.</param>
        /// <returns>The inverse conversion, i.e. the transformation from the global coordinate system, to the native coordinate system of the object(s).</returns>
        public static Matrix3D CreateGlobalToInputTransform(Matrix3D inputToGlobal)
        {
            // The returned matrix maps global coordinates back to the input system.
            return inputToGlobal.Inverse();
        }

        /// <summary>
        /// Angles are in degrees and are converted to radians for CreateMatrix; the waterline
        /// height is applied as a downward translation of zwl.
        /// </summary>
        public static Matrix3D CreateInputToGlobalTransform(double heel, double trim, double rotz, double zwl)
        {
            // given heel, trim, rotation and z-translation, first rotate, and then translate along z
            return CreateMatrix(
                new Vector3D(heel * DegToRad, trim * DegToRad, rotz * DegToRad), new Point3D(0, 0, 0),
                new Vector3D(0, 0, -zwl));
        }

        /// <summary>
        /// Same as the overload without dx and dy, with an extra horizontal translation applied
        /// after the rotation.
        /// </summary>
        public static Matrix3D CreateInputToGlobalTransform(double dx, double dy, double heel, double trim, double rotz,
            double zwl)
        {
            return CreateMatrix(
                new Vector3D(heel * DegToRad, trim * DegToRad, rotz * DegToRad), new Point3D(0, 0, 0),
                new Vector3D(dx, dy, -zwl));
        }

        public static Matrix3D CreateInputToGlobalTransform(Vector3D rotationAxis, double angleInDegrees, double zwl)
        {
            // Exact vector equality: an axis only nearly equal to UnitX or UnitY falls through to
            // the general quaternion rotation.
            if (rotationAxis == Vector3D.UnitX)
                return CreateInputToGlobalTransform(angleInDegrees, 0, 0, zwl);

            if (rotationAxis == Vector3D.UnitY)
                return CreateInputToGlobalTransform(0, angleInDegrees, 0, zwl);

            // rotate around the given axis, and then translate along z
            return Matrix3D.Rotation(rotationAxis, angleInDegrees, Point3D.Origin) *
                   Matrix3D.Translation(0, 0, -zwl);
        }


        /// <summary>
        /// The new rotation is appended after the existing transform, so it acts in global space
        /// once the existing transform has been applied.
        /// </summary>
        public static Matrix3D CreateInputToGlobalTransform(Matrix3D inputToGlobalTransform, Vector3D rotationAxis,
            Point3D centerOfRotation, double angleInDegrees, bool transformInput)
        {
            if (!transformInput)
            {
                // the rotation point and the rotation axis are specified in the global coordinate system, 
                // and (i) are reverse-transformed into the input coordinate system, and then (ii) the input is successively translated, and rotated about that point
                inputToGlobalTransform = inputToGlobalTransform *
                                         Matrix3D.Rotation(new Quaternion(rotationAxis, angleInDegrees),
                                             centerOfRotation);

            }
            else
            {
                // the rotation vector is specified in transformed input coordinate system, but the center of rotation is specified in the global coordinate system
                inputToGlobalTransform = inputToGlobalTransform *
                                         Matrix3D.Rotation(
                                             new Quaternion(inputToGlobalTransform.Transform(rotationAxis), angleInDegrees),
                                             inputToGlobalTransform.Transform(centerOfRotation));
            }

            return inputToGlobalTransform;
        }

        public static Matrix3D CreateMatrix(Vector3D rotations, Point3D rotationPoint, Vector3D translation)
        {
            // Rotating about rotationPoint instead of the origin: the point's displacement under
            // the rotation is cancelled in the translation, so rotationPoint maps to rotationPoint
            // + translation.
            Matrix3D rotationMatrix = CreateRotationMatrix(rotations);
            Point3D newRotationPoint = rotationMatrix.Transform(rotationPoint);
            Vector3D preTranslation = rotationPoint - newRotationPoint + translation;
            // The rotation is applied first, then the translation.
            return rotationMatrix * Matrix3D.Translation(preTranslation);
        }

        public static OrientedPlane CreatePlane(double heel, double trim, double zwl)
        {
            return CreatePlane(heel, trim, 0, zwl);
        }

        public static OrientedPlane CreatePlane(double heel, double trim, double yaw, double zwl)
        {
            var inputToglobal = CreateInputToGlobalTransform(heel, trim, yaw, zwl);
            return CreatePlane(inputToglobal);
        }

        public static OrientedPlane CreatePlane(Matrix3D inputToGlobal)
        {
            return new OrientedPlane(inputToGlobal);
        }

        public static Matrix3D CreateRotationMatrix(Vector3D rotations)
        {
            // Angles are in radians. X is heel, Y is trim and Z is yaw, composed as one rotation
            // matrix; DecomposeTransform and GetTransformationDecomposition read the angles back
            // from this layout.
            double xsin = System.Math.Sin(rotations.X);
            double xcos = System.Math.Cos(rotations.X);
            double ysin = System.Math.Sin(rotations.Y);
            double ycos = System.Math.Cos(rotations.Y);
            double zsin = System.Math.Sin(rotations.Z);
            double zcos = System.Math.Cos(rotations.Z);

            var result = new Matrix3D(ycos * zcos, ycos * zsin,
                -ysin, 0.0, xsin * ysin * zcos - xcos * zsin,
                xsin * ysin * zsin + xcos * zcos, xsin * ycos,
                0.0,
                xcos * ysin * zcos + xsin * zsin, xcos * ysin * zsin - xsin * zcos,
                xcos * ycos, 0.0,
                0.0, 0.0, 0.0, 1.0);
            return result;
        }

        public static Matrix3D CreateRotationMatrixDegrees(Vector3D rotations)
        {
            // Unlike CreateRotationMatrix, the components here are in degrees and are composed as
            // three quaternion rotations in X, Y, Z order.
            return Matrix3D.Rotation(new Quaternion(Vector3D.UnitX, rotations.X)) *
                   Matrix3D.Rotation(new Quaternion(Vector3D.UnitY, rotations.Y)) *
                   Matrix3D.Rotation(new Quaternion(Vector3D.UnitZ, rotations.Z));
        }

        public static Matrix3D CreateRotationMatrixDegrees(double heel, double trim, double yaw)
        {
            return CreateRotationMatrixDegrees(new Vector3D(heel, trim, yaw));
        }

        /// <summary>
        /// Yields both sign branches of the cosine of trim, giving two angle triples for the same
        /// matrix. When that cosine is zero (trim at plus or minus 90 degrees), yaw is fixed at 0
        /// and only heel is recovered.
        /// </summary>
        public static IEnumerable<SpatialConfiguration> DecomposeTransform(Matrix3D transform)
        {
            // length of [X,Y,Z] vectors, equals the scale factor 
            // and the TriprimeCos when hydrostatic calculations are computed using the IHS
            double triPrimeCos = GetScaleFactor(transform);

            // The waterline height is the negated Z offset, undoing the -zwl translation.
            double zwl = -transform.OffsetZ;
            double z, x, y;
            if (!triPrimeCos.Equals(0.0))
            {
                // return all acceptable solutions which satisfies M33, M23, M13
                foreach (var currCos in new[] {triPrimeCos, -triPrimeCos})
                {
                    z = System.Math.Atan2(transform.M23 / currCos, transform.M33 / currCos);
                    y = System.Math.Atan2(-transform.M13, currCos);
                    x = System.Math.Atan2(transform.M12 / currCos, transform.M11 / currCos);
                    yield return new SpatialConfiguration
                    {   Heel = z * RadToDeg,
                        Trim = y * RadToDeg,
                        Yaw = x * RadToDeg,
                        X = 0d,
                        Y = 0d,
                        Z = zwl
                    };
                }
            }
            else
            {
                // Gimbal-lock branch: heel and yaw cannot be separated here, so all of that
                // rotation is put into heel.
                var sign = transform.M13 >= 0 ? 1 : -1;

                y = sign > 0 ? System.Math.PI / 2 : -System.Math.PI / 2;
                x = 0;
                z = System.Math.Atan2(sign * transform.M23, transform.M22);

                yield return new SpatialConfiguration
                {
                    Heel = z * RadToDeg,
                    Trim = y * RadToDeg,
                    Yaw = x * RadToDeg,
                    X = 0d,
                    Y = 0d,
                    Z = zwl
                };
            }
        }

        public static SpatialConfiguration GetConfigurationFromRotationAngles(Matrix3D initialTransform,
            Vector3D rotationAxis,
            double rotationAngle, double balanceAngle)
        {
            Matrix3D t = initialTransform;
            t *= Matrix3D.Rotation(new Quaternion(rotationAxis, rotationAngle),
                initialTransform.Transform(Point3D.Origin));
            // The balance axis is horizontal and perpendicular to the rotation axis; it is zero if
            // the rotation axis is vertical.
            Vector3D balanceAxis = Vector3D.CrossProduct(Vector3D.UnitZ, rotationAxis);
            t *= Matrix3D.Rotation(new Quaternion(balanceAxis, balanceAngle),
                t.Transform(Point3D.Origin));
            // If the local X axis points backwards globally, the overtrimmed (negative-cosine)
            // branch is chosen so the angles reproduce the matrix.
            var returnOvertrimmedSolution = Vector3D.DotProduct(t.Transform(Vector3D.UnitX), Vector3D.UnitX) < 0;
            return GetTransformationDecomposition(t, returnOvertrimmedSolution);
        }

        public static double GetRotationAngle(Matrix3D t1,
            Matrix3D t2, Vector3D rotationAxis)
        {
            // Compares where the local Z axis ends up under each transform, projected onto the
            // plane normal to rotationAxis. rotationAxis must be a unit vector for this projection
            // to hold.
            Vector3D x1 = t1.Transform(Vector3D.UnitZ);
            Vector3D x2 = t2.Transform(Vector3D.UnitZ);

            x1 = x1 - rotationAxis * Vector3D.DotProduct(x1, rotationAxis);
            x2 = x2 - rotationAxis * Vector3D.DotProduct(x2, rotationAxis);

            x1 = x1.Normalized();
            x2 = x2.Normalized();

            // Signed angle from x1 to x2 about rotationAxis, in degrees in the range (-180, 180].
            double rad = System.Math.Atan2(
                -Vector3D.DotProduct(Vector3D.CrossProduct(x1, rotationAxis).Normalized(), x2),
                Vector3D.DotProduct(x1, x2));
            return rad * RadToDeg;
        }

        /// <summary>
        /// Method for decomposing the transformation into a spatial position definition.
        /// </summary>
        /// <param name="transform">A transformation to be decomposed into spatial configuration.</param>
        /// <returns>The spatial configuration of the .</returns>
        public static SpatialConfiguration GetTransformationDecomposition(this Matrix3D transform)
        {
            var returnOvertrimmedSolution = Vector3D.DotProduct(transform.Transform(Vector3D.UnitX), Vector3D.UnitX) < 0;
            return GetTransformationDecomposition(transform, returnOvertrimmedSolution);
        }


        /// <summary>
        /// Method decomposing the transformation into a spatial position definition.
        /// </summary>
        /// <param name="transform">A transformation to be decomposed into spatial configuration.</param>
        /// <param name="returnOvertrimmedSolution">A value determining whether or not overtrimmed solutions should be returned.</param>
        /// <returns>The spatial configuration of the .</returns>
        public static SpatialConfiguration GetTransformationDecomposition(Matrix3D transform,
            bool returnOvertrimmedSolution)
        {
            // length of [X,Y,Z] vectors, equals the scale factor 
            // and the TriprimeCos when hydrostatic calculations are computed using the IHS
            double triPrimeCos = GetScaleFactor(transform);
            double zwl = -transform.OffsetZ;
            double x, y, z;

            // Exact zero test: a trim very close to 90 degrees still takes the division branch.
            if (!triPrimeCos.Equals(0.0))
            {
                var cos = returnOvertrimmedSolution ? -triPrimeCos : triPrimeCos;
                z = System.Math.Atan2(transform.M23 / cos, transform.M33 / cos);
                y = System.Math.Atan2(-transform.M13, cos);
                x = System.Math.Atan2(transform.M12 / cos, transform.M11 / cos);

                return new SpatialConfiguration
                {
                    Heel = z * RadToDeg,
                    Trim = y * RadToDeg,
                    Yaw = x * RadToDeg,
                    X = 0d,
                    Y = 0d,
                    Z = zwl
                };
            }

            // This sign convention and the heel formula differ from the gimbal-lock branch in
            // DecomposeTransform.
            var sign = transform.M13 >= 0 ? -1 : 1;

            y = sign > 0 ? System.Math.PI / 2 : -System.Math.PI / 2;
            x = 0;
            z = System.Math.Atan2(-transform.M32, transform.M22);

            return new SpatialConfiguration
            {
                Heel = z * RadToDeg,
                Trim = y * RadToDeg,
                Yaw = x * RadToDeg,
                X = 0d,
                Y = 0d,
                Z = zwl
            };
        }

        /// <summary>
        /// Convert a rotation matrix to an AxisAngle representation.
        /// </summary>
        /// <param name="m">The rotation matrix</param>
        /// <returns>The axis-angle representation of the argument rotation matrix</returns>
        public static AxisAngle ToAxisAngle(this Matrix3D m)
        {
            // For a rotation matrix, the trace equals 1 + 2cos(angle). The value is clamped to
            // [-1, 1] so rounding cannot push Acos to NaN.
            var cosAngle = (m.M11 + m.M22 + m.M33 - 1) / 2;
            cosAngle = System.Math.Min(System.Math.Max(-1.0, cosAngle), 1.0);
            var angle = System.Math.Acos(cosAngle);

            // A zero rotation is returned with an arbitrary X axis, since any axis fits.
            var sinAngle = 2 * System.Math.Sin(angle);

            // if the matrix signifies no significant rotation
            if (sinAngle.Equals(0))
                return new AxisAngle(Vector3D.UnitX, 0);

            // The axis comes from the antisymmetric part. At exactly 180 degrees that part
            // vanishes, so the axis is then taken from the symmetric part instead, even though
            // sinAngle may not be exactly zero.
            var x = m.M23 - m.M32;
            var y = m.M31 - m.M13;
            var z = m.M12 - m.M21;

            var normFactor = System.Math.Sqrt(System.Math.Pow(x, 2) + System.Math.Pow(y, 2) + System.Math.Pow(z, 2));

            if (normFactor.Equals(0) && cosAngle < 0)
                return new AxisAngle(GetHalfTurnAxis(m), angle * 180 / System.Math.PI);

            if (normFactor.Equals(0))
                throw new System.ArgumentException(
                    string.Format("Unable to get axis-angle representation of the rotation matrix {0}", m));

            var axis = new Vector3D(x / normFactor, y / normFactor, z / normFactor);

            return new AxisAngle(axis, angle * 180 / System.Math.PI);
        }

        private static Vector3D GetHalfTurnAxis(Matrix3D m)
        {
            // For a half turn the matrix is 2*n*n^T - I, so the axis follows from the symmetric part.
            var xx = System.Math.Max(0.0, (m.M11 + 1) / 2);
            var yy = System.Math.Max(0.0, (m.M22 + 1) / 2);
            var zz = System.Math.Max(0.0, (m.M33 + 1) / 2);
            if (xx >= yy && xx >= zz)
            {
                var ax = System.Math.Sqrt(xx);
                return new Vector3D(ax, (m.M12 + m.M21) / (4 * ax), (m.M13 + m.M31) / (4 * ax)).Normalized();
            }

            if (yy >= zz)
            {
                var ay = System.Math.Sqrt(yy);
                return new Vector3D((m.M12 + m.M21) / (4 * ay), ay, (m.M23 + m.M32) / (4 * ay)).Normalized();
            }

            var az = System.Math.Sqrt(zz);
            return new Vector3D((m.M13 + m.M31) / (4 * az), (m.M23 + m.M32) / (4 * az), az).Normalized();
        }

        private static double CalculateDraft(Point3D point, Matrix3D inputToGlobalTransform)
        {
            return -inputToGlobalTransform.Transform(point).Z;
        }

        /// <summary>
        /// Returns the first positive ratio's square root as the cosine of trim. If every ratio is
        /// non-positive, 0 is returned only when the largest is exactly 0; otherwise it throws. It
        /// also throws when all four divisors are zero.
        /// </summary>
        private static double GetScaleFactor(Matrix3D transform)
        {
            // convert from transform into a system of three linear equations
            double qa = transform.M11, qb = transform.M21, qc = transform.M22;
            double qd = transform.M12, qe = transform.M13, qf = transform.M23;
            double ra = transform.M31, rb = transform.M32, rc = transform.M33;

            var scaleFactor = double.NegativeInfinity;
            var qa2 = -qd * rc - qa * qf * qe;
            var a1 = qb;
            if (!a1.Equals(0))
            {
                if (qa2 / a1 > 0)
                    return System.Math.Sqrt(qa2 / a1);
                scaleFactor = System.Math.Max(scaleFactor, qa2 / a1);
            }

            qa2 = qa * rc - qd * qf * qe;
            a1 = qc;
            if (!a1.Equals(0))
            {
                if (qa2 / a1 > 0)
                    return System.Math.Sqrt(qa2 / a1);
                scaleFactor = System.Math.Max(scaleFactor, qa2 / a1);
            }

            qa2 = qd * qf - qa * rc * qe;
            a1 = ra;
            if (!a1.Equals(0))
            {
                if (qa2 / a1 > 0)
                    return System.Math.Sqrt(qa2 / a1);
                scaleFactor = System.Math.Max(scaleFactor, qa2 / a1);
            }

            qa2 = -qa * qf - qd * rc * qe;
            a1 = rb;
            if (!a1.Equals(0))
            {
                if (qa2 / a1 > 0)
                    return System.Math.Sqrt(qa2 / a1);
                scaleFactor = System.Math.Max(scaleFactor, qa2 / a1);
            }

            if (scaleFactor.Equals(0))
                return 0d;

            throw new System.ArgumentException(
                string.Format("Unable to get real scale factor from transform {0}", transform));
        }
    }
}
