using System;
using System.Collections.Generic;
using OBBEBEX.One.Geometry;
using Point = OBBEBEX.One.Geometry.Point;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// Describes an IOR H profile having a circular curvature on the inside of the section.
    /// </summary>
    public class IorHSectionWithInsideCurvature : IorHSection
    {
        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override string TypeName
        {
            get { return "GIORHR"; }
        }

        /// <summary>
        /// The top flange curvature radius in mm.
        /// </summary>
        public double CurvatureRadiusTop { get; set; }

        /// <summary>
        /// The bottom flange curvature radius in mm.
        /// </summary>
        public double CurvatureRadiusBottom { get; set; }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override BeamSectionGeometry GetGeometry(BeamMeshOptions options)
        {
            // outlineList holds index pairs, one pair per edge; endCapIndices holds index triples,
            // one per triangle; outerPoints starts with the twelve profile corners and receives
            // arc points after them.
            List<int> outlineList = new List<int>();
            List<int> endCapIndices = new List<int>();
            List<Point> outerPoints = new List<Point>();

            int n = 7;
            // o is the top-left corner of the top flange. The correction puts the centroid height
            // at y = 0 and the left edge of a Width-wide box at x = -Width/2, and the top flange
            // is centred in that box.
            Point o = GetOriginCorrection() + new Vector((Width - TopFlangeWidth) * 0.5, Height);
            // The corners go clockwise and get these outerPoints indices: o 0, p1 1, p2 2, p3 3
            // (right web face under the top flange), p5 4 (right web face on the bottom flange),
            // p6 5, p7 6, p8 7, p9 8, p10 9 (left web face on the bottom flange), p11 10 (left web
            // face under the top flange), p12 11.
            Point p1 = o + new Vector(TopFlangeWidth, 0.0);
            Point p2 = p1 - new Vector(0.0, TopFlangeThickness);
            Point p3 = p2 - new Vector((TopFlangeWidth - WebThickness) * 0.5, 0.0);
            Point p5 = p3 - new Vector(0.0, Height - BottomFlangeThickness - TopFlangeThickness);
            Point p6 = p5 + new Vector((BottomFlangeWidth - WebThickness) * 0.5, 0.0);
            Point p7 = p6 - new Vector(0.0, BottomFlangeThickness);
            Point p8 = p7 - new Vector(BottomFlangeWidth, 0.0);
            Point p9 = p8 + new Vector(0.0, BottomFlangeThickness);
            Point p10 = p9 + new Vector((BottomFlangeWidth - WebThickness) * 0.5, 0.0);
            Point p11 = p10 + new Vector(0.0, Height - BottomFlangeThickness - TopFlangeThickness);
            Point p12 = p11 - new Vector((TopFlangeWidth - WebThickness) * 0.5, 0.0);

            // Six triangles, two per rectangle: the top flange (0, 11, 1)/(11, 2, 1), the web (10,
            // 9, 3)/(9, 4, 3), and the bottom flange (8, 7, 5)/(7, 6, 5).
            endCapIndices.AddRange(new int[] {
                0, 11,
                1, 11,
                2, 1,
                10, 9,
                3, 9,
                4, 3,
                8, 7,
                5, 7,
                6, 5});

            outerPoints.AddRange(new Point[] { o, p1, p2, p3, p5, p6, p7, p8, p9, p10, p11, p12 });

            if (n < 2)
            {
                outlineList.AddRange(new int[] {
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
                11, 0});
                return new BeamSectionGeometry()
                {
                    Points = outerPoints.ToArray(),
                    EndCapIndices = endCapIndices.ToArray(),

                    OutlineIndices = outlineList.ToArray(),
                    OuterPoints = outerPoints.ToArray(),
                    OuterIndices = outlineList.ToArray(),
                    OuterEndCapIndices = endCapIndices.ToArray()
                };
            }

            // With n = 7 the step is (pi/2)/6, which is 15 degrees, so the angles run 0, 15, ...,
            // 90 and each arc has 7 points and 6 segments.
            double goodStep = (Math.PI / 2) / (n - 1);

            // The keys are the corner indices 3, 4, 9 and 10 that an arc replaces. The first
            // dictionary holds the arc points; the second holds the arc's edge pairs, which use
            // indices into outerPoints.
            Dictionary<int, List<Point>> curvaturePointsDict = new Dictionary<int, List<Point>>();
            Dictionary<int, List<int>> curvatureOutlineDict = new Dictionary<int, List<int>>();

            // A top radius of zero or less leaves both corners under the top flange (3 and 10)
            // sharp. The bottom radius does the same for corners 4 and 9.
            if (this.CurvatureRadiusTop > 0)
            {
                List<Point> p4Points = new List<Point>();
                List<Point> p10Points = new List<Point>();
                curvaturePointsDict.Add(3, p4Points);
                curvaturePointsDict.Add(10, p10Points);

                // Each centre lies R along the flange and R down the web from its corner. For
                // corner 3, angle 0 gives (p3.x + R, p3.y) on the flange underside and 90 degrees
                // gives (p3.x, p3.y - R) on the web face, so both top arcs run from flange to web.
                Point core4 = p3 + new Vector(this.CurvatureRadiusTop, -this.CurvatureRadiusTop);
                Point core10 = p11 + new Vector(-this.CurvatureRadiusTop, -this.CurvatureRadiusTop);
                for (int i = 0; i < n; i++)
                {
                    double angle = i * goodStep;
                    p4Points.Add(core4 + new Vector(-this.CurvatureRadiusTop * Math.Sin(angle), this.CurvatureRadiusTop * Math.Cos(angle)));
                    p10Points.Add(core10 + new Vector(this.CurvatureRadiusTop * Math.Sin(angle), this.CurvatureRadiusTop * Math.Cos(angle)));
                }
            }

            if (CurvatureRadiusBottom > 0)
            {
                List<Point> p5Points = new List<Point>();
                List<Point> p9Points = new List<Point>();
                curvaturePointsDict.Add(4, p5Points);
                curvaturePointsDict.Add(9, p9Points);

                // These centres are mirrored upward, so angle 0 lands on the top face of the
                // bottom flange and 90 degrees lands on the web face; both bottom arcs also run
                // from flange to web.
                Point core5 = p5 + new Vector(this.CurvatureRadiusBottom, this.CurvatureRadiusBottom);
                Point core9 = p10 + new Vector(-this.CurvatureRadiusBottom, this.CurvatureRadiusBottom);
                for (int i = 0; i < n; i++)
                {
                    double angle = i * goodStep;
                    p5Points.Add(core5 + new Vector(-this.CurvatureRadiusBottom * Math.Sin(angle), -this.CurvatureRadiusBottom * Math.Cos(angle)));
                    p9Points.Add(core9 + new Vector(this.CurvatureRadiusBottom * Math.Sin(angle), -this.CurvatureRadiusBottom * Math.Cos(angle)));
                }
            }

            // pointCountBase is read again before each block, so arc indices match where the arc
            // lands in outerPoints. The blocks run in the order 3, 4, 9, 10; with both radii
            // positive they take indices 12–18, 19–25, 26–32 and 33–39.
            int pointCountBase = outerPoints.Count;
            int key = 3;
            if (curvaturePointsDict.ContainsKey(key))
            {
                List<Point> curvature4Points = curvaturePointsDict[key];
                outerPoints.AddRange(curvature4Points);
                List<int> curvatureOutline = new List<int>();
                curvatureOutlineDict.Add(key, curvatureOutline);
                for (int i = 0; i < curvature4Points.Count - 1; i++)
                {
                    // Each triangle fans from the sharp corner vertex to two neighbouring arc
                    // points, which fills the fillet between the corner and the arc.
                    endCapIndices.AddRange(new int[] { key, pointCountBase + i + 1, pointCountBase + i });
                    curvatureOutline.AddRange(new int[] { pointCountBase + i, pointCountBase + i + 1 });
                }
            }

            pointCountBase = outerPoints.Count;
            key = 4;
            if (curvaturePointsDict.ContainsKey(key))
            {
                List<Point> curvature5Points = curvaturePointsDict[key];
                // The list is reversed so that it runs from web to flange, the direction the
                // clockwise outline takes down the right web face. Corners 3 and 9 already match
                // their walk, and corner 10 is reversed the same way.
                curvature5Points.Reverse();

                outerPoints.AddRange(curvature5Points);

                List<int> curvatureOutline = new List<int>();
                curvatureOutlineDict.Add(key, curvatureOutline);
                for (int i = 0; i < curvature5Points.Count - 1; i++)
                {
                    endCapIndices.AddRange(new int[] { key, pointCountBase + i + 1, pointCountBase + i });
                    curvatureOutline.AddRange(new int[] { pointCountBase + i, pointCountBase + i + 1 });
                }
            }

            pointCountBase = outerPoints.Count;
            key = 9;
            if (curvaturePointsDict.ContainsKey(key))
            {
                List<Point> curvature9Points = curvaturePointsDict[key];
                outerPoints.AddRange(curvature9Points);
                List<int> curvatureOutline = new List<int>();
                curvatureOutlineDict.Add(key, curvatureOutline);
                for (int i = 0; i < curvature9Points.Count - 1; i++)
                {
                    endCapIndices.AddRange(new int[] { key, pointCountBase + i + 1, pointCountBase + i });
                    curvatureOutline.AddRange(new int[] { pointCountBase + i, pointCountBase + i + 1 });
                }
            }

            pointCountBase = outerPoints.Count;
            key = 10;
            if (curvaturePointsDict.ContainsKey(key))
            {
                List<Point> curvature10Points = curvaturePointsDict[key];
                curvature10Points.Reverse();
                outerPoints.AddRange(curvature10Points);
                List<int> curvatureOutline = new List<int>();
                curvatureOutlineDict.Add(key, curvatureOutline);
                for (int i = 0; i < curvature10Points.Count - 1; i++)
                {
                    endCapIndices.AddRange(new int[] { key, pointCountBase + i + 1, pointCountBase + i });
                    curvatureOutline.AddRange(new int[] { pointCountBase + i, pointCountBase + i + 1 });
                }
            }

            // Emits the end of the incoming edge and the start of the outgoing edge at corner kn.
            void AddCurvatureOutline(int kn)
            {
                if (!curvatureOutlineDict.ContainsKey(kn))
                {
                    // With no arc, kn, kn joins the edges at the corner itself: 2, then 3, 3, then
                    // 4, 4, then 5 gives (2, 3), (3, 4), (4, 5).
                    outlineList.AddRange(new int[] { kn, kn });
                }
                else
                {
                    List<int> curvatureOutline = curvatureOutlineDict[kn];
                    // With an arc, its first index closes the incoming edge and its last index
                    // opens the outgoing edge, so the corner vertex drops out of the outline. For
                    // example: (2, 12), (12, 13) ... (17, 18), (18, 4).
                    outlineList.Add(curvatureOutline[0]);
                    outlineList.AddRange(curvatureOutline);
                    outlineList.Add(curvatureOutline[curvatureOutline.Count - 1]);
                }
            }

            // The lone trailing 2 and 8 and the lone leading 5 and 11 are half edges; the
            // AddCurvatureOutline calls between them complete them.
            outlineList.AddRange(new int[] {
                0, 1,
                1, 2,
                2 });
            AddCurvatureOutline(3);
            AddCurvatureOutline(4);
            outlineList.AddRange(new int[] {
                5,
                5, 6,
                6, 7,
                7, 8,
                8 });
            AddCurvatureOutline(9);
            AddCurvatureOutline(10);
            outlineList.AddRange(new int[] {
                11,
                11, 0 });

            return new BeamSectionGeometry()
            {
                Points = outerPoints.ToArray(),
                EndCapIndices = endCapIndices.ToArray(),

                OutlineIndices = outlineList.ToArray(),
                OuterPoints = outerPoints.ToArray(),
                OuterIndices = outlineList.ToArray(),
                OuterEndCapIndices = endCapIndices.ToArray()
            };
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override void Scale(double lengthScaleFactor, double densityScaleFactor)
        {
            // The radii are lengths, so they scale linearly like the other dimensions;
            // densityScaleFactor is not used here.
            base.Scale(lengthScaleFactor, densityScaleFactor);
            this.CurvatureRadiusBottom *= lengthScaleFactor;
            this.CurvatureRadiusTop *= lengthScaleFactor;
        }

        public override double GetOutlineArea()
        {
            // The three rectangle areas plus CurvatureArea, which is a fixed factor times the sum
            // of both squared radii.
            return AreaTop + AreaWeb + AreaBottom + CurvatureArea;
        }

        private double CurvatureArea => 0.42920367320510344d * (Math.Pow(this.CurvatureRadiusTop, 2d) + Math.Pow(this.CurvatureRadiusBottom, 2d));

        private double AreaTop => TopFlangeWidth * TopFlangeThickness;
        private double AreaBottom => BottomFlangeWidth * BottomFlangeThickness;
        private double AreaWeb => EffectiveWebHeight * WebThickness;

        /// <summary>
        /// Sums area times centroid height for each part to get D, the first moment about the
        /// bottom edge, and divides by the total area. With radii 0, Width = flange widths = 100,
        /// flange thicknesses 10, Height 200, EffectiveWebHeight 180 and web 10: D = 5000 + 180000
        /// + 195000 = 380000 and the area is 3800. That gives G = 100 and a result of (-50, -100).
        /// </summary>
        private Point GetOriginCorrection()
        {
            double effectiveWebHeight = EffectiveWebHeight;
            double areaTopFlange = AreaTop;
            double areaBottomFlange = AreaBottom;
            double areaWeb = AreaWeb;
            double area = areaTopFlange + areaWeb + areaBottomFlange + CurvatureArea;
            // The fillet centroid offset is a fixed factor times the radius. The bottom fillet
            // term sits at BottomFlangeThickness + R minus that offset above the bottom, and the
            // top term mirrors it below the underside of the top flange.
            double topCurvaturXC = 0.7766320610542479d * this.CurvatureRadiusTop;
            double bottomCurvaturXC = 0.7766320610542479d * this.CurvatureRadiusBottom;
            double topCurvatureArea = 0.42920367320510344d * Math.Pow(this.CurvatureRadiusTop, 2d);
            double bottomCurvatureArea = 0.42920367320510344d * Math.Pow(this.CurvatureRadiusBottom, 2d);
            double D = areaBottomFlange * (0.5 * BottomFlangeThickness)
                + areaWeb * (BottomFlangeThickness + effectiveWebHeight * 0.5)
                + areaTopFlange * (Height - 0.5 * TopFlangeThickness)
                + bottomCurvatureArea * (BottomFlangeThickness + this.CurvatureRadiusBottom - bottomCurvaturXC)
                + topCurvatureArea * (Height - TopFlangeThickness - (this.CurvatureRadiusTop - topCurvaturXC));
            double E = Width * 0.5;
            double G = D / area;
            // The result is negated so that adding it to local positions moves the centroid to y =
            // 0 and the box centre to x = 0.
            return new Point(-E, -G);
        }
    }
}
