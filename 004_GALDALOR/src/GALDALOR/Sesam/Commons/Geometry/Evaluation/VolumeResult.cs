/*
 * Holds a volume with its centre of volume and combines results by volume-weighted averaging of
 * the centres; Add and Subtract both go through LinearInterpolate, with Subtract passing the other
 * volume negated.
 */
using System;
using OBBEBEX.One.Geometry;

namespace GALDALOR.Sesam.Commons.Geometry.Evaluation {
    /// <summary>
    /// Class containing output from a volume integration.
    /// </summary>
    public class VolumeResult {
        /// <summary>
        /// Gets or sets the volume of the object.
        /// </summary>
        public double Volume { get; set; }
        /// <summary>
        /// Gets or sets the center of volume.
        /// </summary>
        public Point3D CenterOfVolume { get; set; }

        /// <summary>
        /// A zero other volume changes nothing unless this volume is also zero, in which case a
        /// defined other centre is adopted; a zero own volume takes the other centre outright.
        /// Example: volume 2 at x = 0 plus volume 2 at x = 4 gives volume 4 at x = 2.
        /// </summary>
        public virtual void Add(VolumeResult other) {
            if (other.Volume.Equals(0)) {
                if (Volume.Equals(0) && !Point3D.IsUndefined(other.CenterOfVolume)) {
                    CenterOfVolume = other.CenterOfVolume;
                }
            }
            else if (Volume.Equals(0)) {
                CenterOfVolume = other.CenterOfVolume;
            }
            else {
                CenterOfVolume = LinearInterpolate(CenterOfVolume, other.CenterOfVolume, Volume, other.Volume);
            }
            Volume += other.Volume;
        }

        /// <summary>
        /// The inverse of Add: volume 4 at x = 2 minus volume 2 at x = 4 leaves volume 2 at x = 0.
        /// </summary>
        public virtual void Subtract(VolumeResult other) {
            if (other.Volume.Equals(0)) {
                if (Volume.Equals(0) && !Point3D.IsUndefined(other.CenterOfVolume)) {
                    CenterOfVolume = other.CenterOfVolume;
                }
            }
            else if (Volume.Equals(0)) {
                CenterOfVolume = other.CenterOfVolume;
            }
            else {
                CenterOfVolume = LinearInterpolate(CenterOfVolume, other.CenterOfVolume, Volume, -other.Volume);
            }
            Volume -= other.Volume;
        }

        /// <summary>
        /// Returns (p1*d1 + p2*d2)/(d1 + d2); when |d1 + d2| is not above double.Epsilon, the
        /// weighted sum is returned undivided.
        /// </summary>
        protected static Point3D LinearInterpolate(Point3D p1, Point3D p2, double d1, double d2) {
            double x = p1.X * d1 + p2.X * d2;
            double y = p1.Y * d1 + p2.Y * d2;
            double z = p1.Z * d1 + p2.Z * d2;
            double d = d1 + d2;
            if (Math.Abs(d) > double.Epsilon) {
                x /= d;
                y /= d;
                z /= d;
            }

            return new Point3D(x, y, z);
        }
    }
}
