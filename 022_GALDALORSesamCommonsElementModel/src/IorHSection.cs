using System;
using OBBEBEX.One.Geometry;
using Point = OBBEBEX.One.Geometry.Point;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// Describes an I or H profile, symmetric about the web, with top and bottom flanges that may
    /// differ.
    /// </summary>
    public class IorHSection : BeamSection
    {
        /// <summary>
        /// The bottom flange thickness in mm.
        /// </summary>
        public double BottomFlangeThickness { get; set; }

        /// <summary>
        /// The bottom flange width in mm.
        /// </summary>
        public double BottomFlangeWidth { get; set; }

        /// <summary>
        /// The height in mm.
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// The number of integration points in the web used in Sesam Nonlinear analysis.
        /// </summary>
        public int NumberOfIntegrationPointsBeam { get; set; }

        /// <summary>
        /// The number of integration points in the bottom flange used in Sesam Nonlinear analysis.
        /// </summary>
        public int NumberOfIntegrationPointsBottom { get; set; }

        /// <summary>
        /// The number of integration points in the top flange used in Sesam Nonlinear analysis.
        /// </summary>
        public int NumberOfIntegrationPointsTop { get; set; }

        /// <summary>
        /// The top flange thickness in mm.
        /// </summary>
        public double TopFlangeThickness { get; set; }

        /// <summary>
        /// The top flange width in mm.
        /// </summary>
        public double TopFlangeWidth { get; set; }

        /// <summary>
        /// The web thickness in mm.
        /// </summary>
        public double WebThickness { get; set; }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override string TypeName
        {
            get { return "GIORH"; }
        }

        /// <summary>
        /// The overall width, that of the wider flange.
        /// </summary>
        protected double Width => Math.Max(TopFlangeWidth, BottomFlangeWidth);

        /// <summary>
        /// The web height between the flanges.
        /// </summary>
        protected double EffectiveWebHeight => Height - TopFlangeThickness - BottomFlangeThickness;

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override BeamSectionGeometry GetGeometry(BeamMeshOptions options)
        {
            // The outline runs clockwise from the top flange's left edge; the web is centred on
            // Width / 2 and the centroid lands at (0,0).
            Point o = GetOriginCorrection() + new Vector((Width - TopFlangeWidth) * 0.5, Height);
            Point p1 = o + new Vector(TopFlangeWidth, 0.0);
            Point p2 = p1 - new Vector(0.0, TopFlangeThickness);
            Point p3 = p2 - new Vector((TopFlangeWidth - WebThickness) * 0.5, 0.0);
            Point p5 = p3 - new Vector(0.0, EffectiveWebHeight);
            Point p6 = p5 + new Vector((BottomFlangeWidth - WebThickness) * 0.5, 0.0);
            Point p7 = p6 - new Vector(0.0, BottomFlangeThickness);
            Point p8 = p7 - new Vector(BottomFlangeWidth, 0.0);
            Point p9 = p8 + new Vector(0.0, BottomFlangeThickness);
            Point p10 = p9 + new Vector((BottomFlangeWidth - WebThickness) * 0.5, 0.0);
            Point p11 = p10 + new Vector(0.0, EffectiveWebHeight);
            Point p12 = p11 - new Vector((TopFlangeWidth - WebThickness) * 0.5, 0.0);

            Point[] points = { o, p1, p2, p3, p5, p6, p7, p8, p9, p10, p11, p12 };
            int[] outlineIndices = { 0, 1, 1, 2, 2, 3, 3, 4, 4, 5, 5, 6, 6, 7, 7, 8, 8, 9, 9, 10, 10, 11, 11, 0 };
            // Top flange, web and bottom flange, two triangles each.
            int[] endcapIndices = {
                0, 11, 1, 11, 2, 1,
                10, 9, 3, 9, 4, 3,
                8, 7, 5, 7, 6, 5 };

            return new BeamSectionGeometry()
            {
                Points = points,
                EndCapIndices = endcapIndices,

                OutlineIndices = outlineIndices,
                OuterPoints = points,
                OuterIndices = outlineIndices,
                OuterEndCapIndices = endcapIndices
            };
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override void Scale(double lengthScaleFactor, double densityScaleFactor)
        {
            Height *= lengthScaleFactor;
            WebThickness *= lengthScaleFactor;
            TopFlangeWidth *= lengthScaleFactor;
            TopFlangeThickness *= lengthScaleFactor;
            BottomFlangeWidth *= lengthScaleFactor;
            BottomFlangeThickness *= lengthScaleFactor;
        }

        public override double GetOutlineArea()
        {
            return TopFlangeWidth * TopFlangeThickness + EffectiveWebHeight * WebThickness + BottomFlangeWidth * BottomFlangeThickness;
        }

        private Point GetOriginCorrection()
        {
            double areaTop = TopFlangeWidth * TopFlangeThickness;
            double areaBottom = BottomFlangeWidth * BottomFlangeThickness;
            double areaWeb = EffectiveWebHeight * WebThickness;
            double area = areaTop + areaWeb + areaBottom;
            // First moment about the bottom edge over the area gives the centroid height.
            double d = areaBottom * (0.5 * BottomFlangeThickness)
                + areaWeb * (BottomFlangeThickness + EffectiveWebHeight * 0.5)
                + areaTop * (Height - 0.5 * TopFlangeThickness);
            return new Point(-Width * 0.5, -d / area);
        }
    }
}
