using System;
using OBBEBEX.One.Geometry;
using Point = OBBEBEX.One.Geometry.Point;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// Describes a hollow rectangular box profile.
    /// </summary>
    public class BoxSection : BeamSection
    {
        /// <summary>
        /// The bottom flange thickness in mm.
        /// </summary>
        public double BottomFlangeThickness { get; set; }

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
        /// The top flange thickness in mm.
        /// </summary>
        public double TopFlangeThickness { get; set; }

        /// <summary>
        /// The thickness of the two side walls in mm.
        /// </summary>
        public double WallThickness { get; set; }

        /// <summary>
        /// The width in mm.
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override string TypeName
        {
            get { return "BOX"; }
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override BeamSectionGeometry GetGeometry(BeamMeshOptions options)
        {
            // Both rings run clockwise from the top left corner: the outer ring at indices 0..3 of
            // Points, the hole at 4..7, laid out as the pipe section does.
            Point o = GetOrigin();
            Point[] outerPoints = {
                o + new Vector(0.0, Height),
                o + new Vector(Width, Height),
                o + new Vector(Width, 0.0),
                o };
            Point[] innerPoints = {
                o + new Vector(WallThickness, Height - TopFlangeThickness),
                o + new Vector(Width - WallThickness, Height - TopFlangeThickness),
                o + new Vector(Width - WallThickness, BottomFlangeThickness),
                o + new Vector(WallThickness, BottomFlangeThickness) };
            int n = 4;
            Point[] points = new Point[n * 2];
            int[] endcapIndices = new int[n * 2 * 3];
            int[] outlineIndices = new int[n * 2 * 2];
            int[] outerIndices = new int[n * 2];
            int[] innerIndices = new int[n * 2];
            for (int i = 0; i < n; i++)
            {
                int d = (i + 1) % n;
                points[i] = outerPoints[i];
                points[i + n] = innerPoints[i];

                endcapIndices[i * 6] = i + n;
                endcapIndices[i * 6 + 1] = d;
                endcapIndices[i * 6 + 2] = i;
                endcapIndices[i * 6 + 3] = d + n;
                endcapIndices[i * 6 + 4] = d;
                endcapIndices[i * 6 + 5] = i + n;

                // The hole is walked in reverse, opposite to the outer boundary.
                outlineIndices[i * 2] = i;
                outlineIndices[i * 2 + 1] = d;
                outlineIndices[(i + n) * 2] = (n - i) % n + n;
                outlineIndices[(i + n) * 2 + 1] = n - (i + 1) + n;

                outerIndices[i * 2] = i;
                outerIndices[i * 2 + 1] = d;
                innerIndices[i * 2] = i;
                innerIndices[i * 2 + 1] = d;
            }

            int[] capIndices = { 0, 2, 1, 0, 3, 2 };
            return new BeamSectionGeometry()
            {
                Points = points,
                EndCapIndices = endcapIndices,
                OutlineIndices = outlineIndices,

                OuterPoints = outerPoints,
                OuterIndices = outerIndices,
                OuterEndCapIndices = capIndices,
                InnerPoints = innerPoints,
                InnerIndices = innerIndices,
                InnerEndCapIndices = capIndices,
                IsSmooth = false
            };
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override void Scale(double lengthScaleFactor, double densityScaleFactor)
        {
            BottomFlangeThickness *= lengthScaleFactor;
            Height *= lengthScaleFactor;
            TopFlangeThickness *= lengthScaleFactor;
            WallThickness *= lengthScaleFactor;
            Width *= lengthScaleFactor;
        }

        public override double GetOutlineArea()
        {
            return Width * Height;
        }

        /// <summary>
        /// The bottom left corner, placed so that the centroid of the wall material is at (0,0).
        /// The section is symmetric about Width / 2; the flanges may differ.
        /// </summary>
        private Point GetOrigin()
        {
            double webHeight = Height - TopFlangeThickness - BottomFlangeThickness;
            double areaTop = Width * TopFlangeThickness;
            double areaBottom = Width * BottomFlangeThickness;
            double areaWalls = 2 * WallThickness * webHeight;
            double area = areaTop + areaBottom + areaWalls;
            double d = areaBottom * (0.5 * BottomFlangeThickness)
                + areaWalls * (BottomFlangeThickness + 0.5 * webHeight)
                + areaTop * (Height - 0.5 * TopFlangeThickness);
            return new Point(-Width * 0.5, -d / area);
        }
    }
}
