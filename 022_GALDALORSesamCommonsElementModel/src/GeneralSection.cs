using System;
using OBBEBEX.One.Geometry;
using Point = OBBEBEX.One.Geometry.Point;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// A section known only by its area, as given by the beam element data. It is drawn as a
    /// square of that area centred on (0,0).
    /// </summary>
    public class GeneralSection : BeamSection
    {
        /// <summary>
        /// The cross section area.
        /// </summary>
        public double Area { get; set; }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override string TypeName
        {
            get { return "GBEAM"; }
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override BeamSectionGeometry GetGeometry(BeamMeshOptions options)
        {
            double half = Math.Sqrt(Math.Max(Area, 0.0)) * 0.5;
            int[] endcapIndices = { 0, 2, 1, 0, 3, 2 };
            int[] outlineIndices = { 0, 1, 1, 2, 2, 3, 3, 0 };
            Point[] points = { new Point(-half, half), new Point(half, half), new Point(half, -half), new Point(-half, -half) };

            return new BeamSectionGeometry()
            {
                Points = points,
                EndCapIndices = endcapIndices,

                OutlineIndices = outlineIndices,
                OuterPoints = points,
                OuterIndices = outlineIndices,
                OuterEndCapIndices = endcapIndices,
                IsSmooth = false
            };
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override void Scale(double lengthScaleFactor, double densityScaleFactor)
        {
            Area *= lengthScaleFactor * lengthScaleFactor;
        }

        public override double GetOutlineArea()
        {
            return Area;
        }
    }
}
