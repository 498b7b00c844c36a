using OBBEBEX.One.Geometry;
using Point = OBBEBEX.One.Geometry.Point;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// Describes a bar visualization that has a constant mass.
    /// May be divided for nicer visualization.
    /// </summary>
    public class MassiveBarSection : BeamSection
    {
        /// <summary>
        /// The height.
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// The number of integration points in local Y direction used in Sesam Nonlinear analysis.
        /// </summary>
        public int NumberOfIntegrationPointsY { get; internal set; }

        /// <summary>
        /// The number of integration points in local Z direction used in Sesam Nonlinear analysis.
        /// </summary>
        public int NumberOfIntegrationPointsZ { get; internal set; }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override string TypeName
        {
            get { return "BARM"; }
        }

        /// <summary>
        /// The width on the side with lowest local z.
        /// </summary>
        public double WidthBottom { get; set; }

        /// <summary>
        /// The width on the side with the highest local z.
        /// </summary>
        public double WidthTop { get; set; }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override BeamSectionGeometry GetGeometry(BeamMeshOptions options)
        {
            // The section is a trapezoid centred on (0,0) with two triangles. Top and bottom
            // widths can differ, with each edge centred on x = 0.
            int[] endcapIndices = { 0, 2, 1, 0, 3, 2 };
            int[] outlineIndices = { 0, 1, 1, 2, 2, 3, 3, 0 };
            Point p0 = new Point(-WidthTop * 0.5, Height * 0.5);
            Point p1 = new Point(WidthTop * 0.5, Height * 0.5);
            Point p2 = new Point(WidthBottom * 0.5, -Height * 0.5);
            Point p3 = new Point(-WidthBottom * 0.5, -Height * 0.5);

            Point[] points = { p0, p1, p2, p3 };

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
            Height *= lengthScaleFactor;
            WidthBottom *= lengthScaleFactor;
            WidthTop *= lengthScaleFactor;
        }

        public override double GetOutlineArea()
        {
            // Trapezoid area. For example, WidthTop 20, WidthBottom 40 and Height 10 give 300.
            return 0.5 * (WidthTop + WidthBottom) * Height;
        }
    }
}
