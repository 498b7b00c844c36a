using System;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// Describes a channel profile having a circular curvature where the flanges meet the web,
    /// on the inside of the section. The mesh is drawn with sharp corners; the area includes the
    /// two fillets.
    /// </summary>
    public class ChannelSectionWithInsideCurvature : ChannelSection
    {
        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override string TypeName
        {
            get { return "GCHANR"; }
        }

        /// <summary>
        /// The curvature radius in mm.
        /// </summary>
        public double CurvatureRadius { get; set; }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override void Scale(double lengthScaleFactor, double densityScaleFactor)
        {
            base.Scale(lengthScaleFactor, densityScaleFactor);
            CurvatureRadius *= lengthScaleFactor;
        }

        public override double GetOutlineArea()
        {
            // Each fillet fills a square of the radius less a quarter circle: (1 - pi / 4) r^2.
            return base.GetOutlineArea() + 2 * (1 - Math.PI / 4) * CurvatureRadius * CurvatureRadius;
        }
    }
}
