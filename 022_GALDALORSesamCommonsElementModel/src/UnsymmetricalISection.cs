using System;
using OBBEBEX.One.Geometry;
using Point = OBBEBEX.One.Geometry.Point;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// Describes an unsymmetrical I section profile.
    /// </summary>
    public class UnsymmetricalISection : BeamSection
    {
        /// <summary>
        /// The bottom flange half-width in mm.
        /// </summary>
        public double BottomFlangeHalfWidth { get; set; }

        /// <summary>
        /// The bottom flange thickness in mm.
        /// </summary>
        public Double BottomFlangeThickness { get; set; }

        /// <summary>
        /// The bottom flange width in mm.
        /// </summary>
        public Double BottomFlangeWidth { get; set; }

        /// <summary>
        /// The height in mm.
        /// </summary>
        public Double Height { get; set; }

        /// <summary>
        /// The number of integration points in local Y direction used in Sesam Nonlinear analysis.
        /// </summary>
        public int NumberOfIntegrationPointsBeam { get; set; }

        /// <summary>
        /// The number of integration points in local Y direction used in Sesam Nonlinear analysis.
        /// </summary>
        public int NumberOfIntegrationPointsBottom { get; set; }

        /// <summary>
        /// The number of integration points in local Z direction used in Sesam Nonlinear analysis.
        /// </summary>
        public int NumberOfIntegrationPointsTop { get; set; }

        /// <summary>
        /// The top flange half-width in mm.
        /// </summary>
        public double TopFlangeHalfWidth { get; set; }

        /// <summary>
        /// The top flange thickness in mm.
        /// </summary>
        public Double TopFlangeThickness { get; set; }

        /// <summary>
        /// The top flange width in mm.
        /// </summary>
        public Double TopFlangeWidth { get; set; }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override string TypeName
        {
            get { return "USYI"; }
        }

        /// <summary>
        /// The web thickness in mm.
        /// </summary>
        public Double WebThickness { get; set; }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override BeamSectionGeometry GetGeometry(BeamMeshOptions options)
        {
            // Read in threes, this list forms 10 triangles over the 12 points, pairing across the
            // line breaks.
            int[] endcapIndices = {
                0, 11,
                1, 11,
                2, 1,
                10, 9,
                3, 3, 9, 4,
                8, 7,
                5, 7,
                6, 5};

            int[] outlineIndices = {
                0, 1,
                1, 2,
                2, 3,
                3, 4,
                4, 5,
                5, 6,
                6, 7,
                7, 8,
                8, 9,
                9, 10,
                10, 11,
                11, 0};

            Point origin = GetOrigin();

            // rightDistance and leftDistance are how far each flange reaches on the side opposite
            // its half-width. Taking the larger of the two puts the web centre at x = maximumWidth
            // from the left reference.
            double rightDistance = TopFlangeWidth - TopFlangeHalfWidth;
            double leftDistance = BottomFlangeWidth - BottomFlangeHalfWidth;
            double maximumWidth = Math.Max(rightDistance, leftDistance);

            // The top flange starts TopFlangeWidth − TopFlangeHalfWidth left of the web centre.
            Point p1 = origin + new Vector(maximumWidth + TopFlangeHalfWidth - TopFlangeWidth, Height);
            Point p2 = p1 + new Vector(TopFlangeWidth, 0.0);
            Point p3 = p2 - new Vector(0.0, TopFlangeThickness);
            Point p4 = p3 - new Vector(TopFlangeHalfWidth - WebThickness * 0.5, 0.0);
            Point p5 = p4 - new Vector(0.0, Height - TopFlangeThickness - BottomFlangeThickness);
            Point p6 = p5 + new Vector(BottomFlangeHalfWidth - WebThickness * 0.5, 0.0);
            Point p7 = p6 - new Vector(0.0, BottomFlangeThickness);
            Point p8 = p7 - new Vector(BottomFlangeWidth, 0.0);
            Point p9 = p8 + new Vector(0.0, BottomFlangeThickness);
            Point p10 = p9 + new Vector(BottomFlangeWidth - BottomFlangeHalfWidth - WebThickness * 0.5, 0.0);
            Point p11 = p10 + new Vector(0.0, Height - TopFlangeThickness - BottomFlangeThickness);
            Point p12 = p11 - new Vector(TopFlangeWidth - TopFlangeHalfWidth - WebThickness * 0.5, 0.0);

            Point[] points = { p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11, p12 };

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
            BottomFlangeThickness *= lengthScaleFactor;
            BottomFlangeWidth *= lengthScaleFactor;
            BottomFlangeHalfWidth *= lengthScaleFactor;
            Height *= lengthScaleFactor;
            TopFlangeThickness *= lengthScaleFactor;
            TopFlangeWidth *= lengthScaleFactor;
            TopFlangeHalfWidth *= lengthScaleFactor;
            WebThickness *= lengthScaleFactor;
        }

        public override double GetOutlineArea()
        {
            double areaWeb = AreaWeb;
            double areaTop = AreaTop;
            double areaBottom = AreaBottom;
            return areaBottom + areaTop + areaWeb;
        }

        /// <summary>
        /// The web height excludes both flanges so no area is counted twice.
        /// </summary>
        private double EffectiveWebHeight => Height - TopFlangeThickness - BottomFlangeThickness;
        private double AreaWeb => EffectiveWebHeight * WebThickness;
        private double AreaTop => TopFlangeThickness * TopFlangeWidth;
        private double AreaBottom => BottomFlangeThickness * BottomFlangeWidth;

        private Point GetOrigin()
        {
            double rightDistance = TopFlangeWidth - TopFlangeHalfWidth;
            double leftDistance = BottomFlangeWidth - BottomFlangeHalfWidth;
            double maximumWidth = Math.Max(rightDistance, leftDistance);
            double eWH = EffectiveWebHeight;
            double areaWebFlange = AreaWeb;
            double areaTopFlange = AreaTop;
            double areaBottomFlange = AreaBottom;
            double area = areaBottomFlange + areaTopFlange + areaWebFlange;
            // With zero area the centroid cannot be computed, so the default point is returned and
            // the outline is built from there.
            if (area.Equals(0.0))
            {
                return default(Point);
            }

            double originDistanceToBottom = areaWebFlange * (eWH * 0.5 + BottomFlangeThickness) + areaTopFlange * (Height - TopFlangeThickness * 0.5) + areaBottomFlange * (BottomFlangeThickness * 0.5);
            // Each part's horizontal centroid is measured from the same left reference as in
            // GetGeometry. For example, a flange's centre lies at maximumWidth + halfWidth −
            // width/2.
            double originDistanceToLeft = areaWebFlange * maximumWidth + areaTopFlange * (maximumWidth + TopFlangeHalfWidth - TopFlangeWidth * 0.5) + areaBottomFlange * (maximumWidth + BottomFlangeHalfWidth - BottomFlangeWidth * 0.5);
            return new Point(-originDistanceToLeft / area, -originDistanceToBottom / area);
        }
    }
}
