using System;
using OBBEBEX.One.Geometry;
using Point = OBBEBEX.One.Geometry.Point;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// Describes a channel (C-shaped) profile: a web with two equal flanges on one side.
    /// </summary>
    public class ChannelSection : BeamSection
    {
        /// <summary>
        /// The flange thickness in mm.
        /// </summary>
        public double FlangeThickness { get; set; }

        /// <summary>
        /// The flange width in mm, the web included.
        /// </summary>
        public double FlangeWidth { get; set; }

        /// <summary>
        /// The height in mm.
        /// </summary>
        public double Height { get; set; }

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
            get { return "GCHAN"; }
        }

        /// <summary>
        /// The side the web is on; the flanges point the other way.
        /// </summary>
        public WebOrientation WebOrientation { get; set; }

        /// <summary>
        /// The web thickness in mm.
        /// </summary>
        public double WebThickness { get; set; }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override BeamSectionGeometry GetGeometry(BeamMeshOptions options)
        {
            // Drawn with the web on the left, clockwise from the top left corner, then mirrored
            // for a web on the right.
            double[,] xy = {
                { 0.0, Height },
                { FlangeWidth, Height },
                { FlangeWidth, Height - FlangeThickness },
                { WebThickness, Height - FlangeThickness },
                { WebThickness, FlangeThickness },
                { FlangeWidth, FlangeThickness },
                { FlangeWidth, 0.0 },
                { 0.0, 0.0 } };
            int[] outlineIndices = { 0, 1, 1, 2, 2, 3, 3, 4, 4, 5, 5, 6, 6, 7, 7, 0 };
            // Top flange, web and bottom flange, two triangles each.
            int[] endcapIndices = {
                0, 2, 1, 0, 3, 2,
                0, 4, 3, 0, 7, 4,
                4, 6, 5, 4, 7, 6 };

            double xc = GetCentroidDistanceToWeb();
            bool mirror = WebOrientation == WebOrientation.Right;
            Point[] points = new Point[8];
            for (int i = 0; i < points.Length; i++)
            {
                double x = xy[i, 0] - xc;
                points[i] = new Point(mirror ? -x : x, xy[i, 1] - Height * 0.5);
            }

            if (mirror)
            {
                // Mirroring turns the winding, so each pair and triple is turned back.
                for (int i = 0; i < outlineIndices.Length; i += 2)
                {
                    (outlineIndices[i], outlineIndices[i + 1]) = (outlineIndices[i + 1], outlineIndices[i]);
                }

                for (int i = 0; i < endcapIndices.Length; i += 3)
                {
                    (endcapIndices[i + 1], endcapIndices[i + 2]) = (endcapIndices[i + 2], endcapIndices[i + 1]);
                }
            }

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
            FlangeThickness *= lengthScaleFactor;
            FlangeWidth *= lengthScaleFactor;
            Height *= lengthScaleFactor;
            WebThickness *= lengthScaleFactor;
        }

        public override double GetOutlineArea()
        {
            return 2 * FlangeWidth * FlangeThickness + (Height - 2 * FlangeThickness) * WebThickness;
        }

        /// <summary>
        /// The distance of the centroid from the web's outer face.
        /// </summary>
        private double GetCentroidDistanceToWeb()
        {
            double areaFlanges = 2 * FlangeWidth * FlangeThickness;
            double areaWeb = (Height - 2 * FlangeThickness) * WebThickness;
            double area = areaFlanges + areaWeb;
            return (areaFlanges * FlangeWidth * 0.5 + areaWeb * WebThickness * 0.5) / area;
        }
    }
}
