/*
 * Describes an L profile and builds its six-corner cross-section mesh, with the web on the right
 * or left side of the flange depending on WebOrientation. GetOrigin computes the area-weighted
 * centroid of the flange and web rectangles, and GetGeometry lays the corners out from it so the
 * centroid lands at (0, 0).
 */
using System;
using OBBEBEX.One.Geometry;
using Point = OBBEBEX.One.Geometry.Point;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// Describes an L-shaped profile.
    /// </summary>
    public class LSection : BeamSection
    {
        /// <summary>
        /// The flange thickness in mm.
        /// </summary>
        public Double FlangeThickness { get; set; }

        /// <summary>
        /// The flange width in mm.
        /// </summary>
        public Double FlangeWidth { get; set; }

        /// <summary>
        /// The height in mm.
        /// </summary>
        public Double Height { get; set; }

        /// <summary>
        /// The number of integration points in local Y direction used in Sesam Nonlinear analysis.
        /// </summary>
        public int NumberOfIntegrationPointsY { get; set; }

        /// <summary>
        /// The number of integration points in local Z direction used in Sesam Nonlinear analysis.
        /// </summary>
        public int NumberOfIntegrationPointsZ { get; set; }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override string TypeName
        {
            get { return "LSEC"; }
        }

        /// <summary>
        /// The web orientation.
        /// </summary>
        public WebOrientation WebOrientation { get; set; }

        /// <summary>
        /// The web thickness in mm.
        /// </summary>
        public Double WebThickness { get; set; }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override BeamSectionGeometry GetGeometry(BeamMeshOptions options)
        {
            int[] endcapIndices;
            // One closed loop through the six corners, as index pairs.
            int[] outlineIndices = { 0, 1, 1, 2, 2, 3, 3, 4, 4, 5, 5, 0 };
            Point[] points;
            // GetOrigin is the position of the bounding box's bottom-left corner relative to the
            // centroid.
            Point origin = GetOrigin();
            if (WebOrientation == WebOrientation.Positive)
            {
                // With the web on the right, the corners go p1 (web top-left), p2 (web top-right),
                // p3 (bottom-right), p4 (bottom-left at the origin), p5 (top of the flange at its
                // left end), p6 (inner web face on the flange).
                Point p1 = origin + new Vector(FlangeWidth - WebThickness, Height);
                Point p2 = p1 + new Vector(WebThickness, 0.0);
                Point p3 = p2 - new Vector(0.0, Height);
                Point p4 = p3 - new Vector(FlangeWidth, 0.0);
                Point p5 = p4 + new Vector(0.0, FlangeThickness);
                Point p6 = p5 + new Vector(FlangeWidth - WebThickness, 0.0);

                points = new[] { p1, p2, p3, p4, p5, p6 };

                endcapIndices = new[] {
                    0, 5,
                    1, 1, 5, 2,
                    4, 3,
                    5, 3, 2, 5
                };
            }
            else
            {
                // With the web on the left, the corners go p1 (web top-left), p2 (web top-right),
                // p3 (web meets the top of the flange), p4 (flange top-right), p5 (bottom-right),
                // p6 (bottom-left at the origin).
                Point p1 = origin + new Vector(0.0, Height);
                Point p2 = p1 + new Vector(WebThickness, 0.0);
                Point p3 = p2 - new Vector(0.0, Height - FlangeThickness);
                Point p4 = p3 + new Vector(FlangeWidth - WebThickness, 0.0);
                Point p5 = p4 - new Vector(0.0, FlangeThickness);
                Point p6 = p5 - new Vector(FlangeWidth, 0.0);

                points = new[] { p1, p2, p3, p4, p5, p6 };

                // Four triangles: two cover the web above the flange and two cover the flange.
                endcapIndices = new[] {
                    0, 2, 1,
                    0,5,2,
                    5, 4, 2,
                    2, 4, 3
                };
            }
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
            // All four dimensions are lengths; densityScaleFactor is not used.
            FlangeThickness *= lengthScaleFactor;
            FlangeWidth *= lengthScaleFactor;
            Height *= lengthScaleFactor;
            WebThickness *= lengthScaleFactor;
        }

        public override double GetOutlineArea()
        {
            // The flange is the full width by FlangeThickness; the web counts only above the
            // flange, so the corner square is counted once.
            return AreaFlange + AreaWeb;
        }

        private double EffectiveWebHeight => Height - FlangeThickness;
        private double AreaFlange => FlangeWidth * FlangeThickness;
        public  double AreaWeb => EffectiveWebHeight * WebThickness;

        private Point GetOrigin()
        {
            double eWH = EffectiveWebHeight;
            double areaFlange = AreaFlange;
            double areaWeb = AreaWeb;
            double area = areaFlange + areaWeb;
            // If the area is zero or negative, the centroid cannot be found, so GetOrigin returns
            // Point.Undefined and the corners are built from it.
            if (area <= 0)
            {
                return Point.Undefined;
            }
            // The first moment about the bottom edge. With FlangeWidth 100, FlangeThickness 10,
            // Height 100 and WebThickness 10, the areas are 1000 and 900 and the sum is 1000·5 +
            // 900·55 = 54500. Dividing by 1900 gives 28.68.
            double originDistanceToBottom = areaFlange * (FlangeThickness * 0.5) + areaWeb * (FlangeThickness + eWH * 0.5);
            double originDistanceToLeft;
            if (WebOrientation == WebOrientation.Positive)
            {
                // The web centre is WebThickness/2 in from the right end. With the same numbers:
                // (1000·50 + 900·95)/1900 = 71.32.
                originDistanceToLeft = areaFlange * (FlangeWidth * 0.5) + areaWeb * (FlangeWidth - WebThickness * 0.5);
            }
            else
            {
                // The web centre is WebThickness/2 from the left end. With the same numbers:
                // (1000·50 + 900·5)/1900 = 28.68.
                originDistanceToLeft = areaFlange * (FlangeWidth * 0.5) + areaWeb * (WebThickness * 0.5);
            }
            // The result is negated so that adding the box offsets to it gives positions measured
            // from the centroid.
            return new Point(-originDistanceToLeft / area, -originDistanceToBottom / area);
        }
    }
}
