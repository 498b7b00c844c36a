/*
 * Computes basic triangle properties (centroid, area, second moments of area about a point in a
 * given in-plane frame) and cuts a triangle by a plane given as a normal and an origin. The cut
 * sorts the vertices by their signed distance to the plane. It then describes the pieces and the
 * cut segment as barycentric weight triples over the three input vertices, which
 * TriangleSplitResult turns into points or interpolated node values. The allocating path returns
 * pieces on both sides with one above flag each. The PlaneSplitContext path reuses one context's
 * buffers, writes only the pieces at or below the plane, and the next call on that context
 * overwrites them.
 */
using OBBEBEX.One.Geometry;
using System;

namespace GALDALOR.Sesam.Commons.Geometry.Evaluation
{
    public static class TriangleHelper
    {
        /// <summary>
        /// Gets the midpoint of the triangle.
        /// </summary>
        /// <param name="p1">P1.</param>
        /// <param name="p2">P2.</param>
        /// <param name="p3">P3.</param>
        /// <returns>The midpoint.</returns>
        public static Point3D Midpoint(Point3D p1, Point3D p2, Point3D p3)
        {
            // Centroid as the plain average of the vertices, e.g. (0,0,0), (3,0,0), (0,3,0) gives
            // (1,1,0).
            return new Point3D(
                (p1.X + p2.X + p3.X) / 3.0,
                (p1.Y + p2.Y + p3.Y) / 3.0,
                (p1.Z + p2.Z + p3.Z) / 3.0);
        }

        /// <summary>
        /// Area of the triangle.
        /// </summary>
        /// <param name="p1">P1.</param>
        /// <param name="p2">P2.</param>
        /// <param name="p3">P3.</param>
        /// <returns>The area.</returns>
        public static double Area(Point3D p1, Point3D p2, Point3D p3)
        {
            // Half the length of the edge cross product. Swapping the operands only flips the
            // vector, so the result is never negative and is 0 for collinear points. Example:
            // (0,0,0), (2,0,0), (0,2,0) gives 0.5 * 4 = 2.
            return 0.5 * Vector3D.CrossProduct(p3 - p1, p2 - p1).Length;
        }

        /// <summary>
        /// Integrates x², y² and xy over the triangle, using the edge-sum form of Green's theorem
        /// over the closed loop p1, p2, p3, p1. Here x and y are the offsets from center dotted
        /// with xAxis and yAxis, so they are lengths only when those axes are unit vectors. The
        /// moments are about center, not the triangle's own centroid. Reversing the vertex order
        /// negates every edge term and so negates all three outputs.
        /// </summary>
        public static void GetSecondMomentOfAreaTensor(
            Point3D center,
            Vector3D normal,
            Vector3D xAxis,
            Vector3D yAxis,
            Point3D p1,
            Point3D p2,
            Point3D p3,
            out double ixx,
            out double ixy,
            out double iyy)
        {
            // Outputs start at zero so the early return below still leaves every out value
            // defined.
            ixx = ixy = iyy = 0;
            // Nonzero only when the triangle has area and its edge cross product is not
            // perpendicular to normal. Only the zero test is used, not the sign, so the vertex
            // order stays as given.
            var check = Vector3D.DotProduct(normal, Vector3D.CrossProduct(p2 - p1, p3 - p1));
            Point3D[] p = new Point3D[4];
            // p[3] repeats p1 so that edge i runs from p[i] to p[i+1] and the third edge closes
            // back to p1.
            p[0] = p[3] = p1;
            if (check != 0)
            {
                p[1] = p2;
                p[2] = p3;
            }
            else
            {
                return; // xx, xy, yy are all 0
            }

            // True when xAxis × yAxis points against normal; every edge term below is then
            // negated.
            var flip = Vector3D.DotProduct(normal, Vector3D.CrossProduct(xAxis, yAxis)) < 0;
            for (int i = 0; i < 3; i++)
            {
                // Offsets of this edge's start (v) and end (w) from center, projected to (x, y)
                // and (xp1, yp1) in the axis frame.
                var v = p[i] - center;
                var w = p[i + 1] - center;
                var y = Vector3D.DotProduct(v, yAxis);
                var yp1 = Vector3D.DotProduct(w, yAxis);
                var x = Vector3D.DotProduct(v, xAxis);
                var xp1 = Vector3D.DotProduct(w, xAxis);

                // Twice the signed area of the triangle formed by center and this edge. Summed
                // over the three edges it gives twice the triangle's signed area wherever center
                // lies, which is why center does not need to be inside the triangle.
                var area = x * yp1 - xp1 * y;
                // Every edge term is flipped together when xAxis and yAxis are oriented against
                // normal, so the result does not depend on that orientation.
                if (flip)
                    area = -area; // adjust sign
                // Per-edge Green's theorem terms, each weighted by the edge's doubled area: iyy
                // gathers the y² integrand, ixx the x² integrand and ixy the mixed xy integrand.
                iyy += (y * y + y * yp1 + yp1 * yp1) * area;
                ixx += (x * x + x * xp1 + xp1 * xp1) * area;
                ixy += (x * yp1 + 2 * x * y + 2 * xp1 * yp1 + xp1 * y) * area;
            }
            // Worked example: center at the origin, xAxis (1,0,0), yAxis (0,1,0), normal (0,0,1),
            // triangle (0,0,0), (1,0,0), (0,1,0). Only the middle edge has a nonzero area term
            // (1), so the sums are 1, 1, 1. That gives ixx = iyy = 1/12 and ixy = 1/24, the exact
            // integrals of x², y² and xy over that triangle.
            ixx /= 12;
            iyy /= 12;
            ixy /= 24;
        }
        /// <summary>
        /// Splits the triangle p by the given plane. Shortcut method
        /// </summary>
        /// <param name="p1">The P1.</param>
        /// <param name="p2">The P2.</param>
        /// <param name="p3">The P3.</param>
        /// <param name="n">The plane normal.</param>
        /// <param name="p">The origin of the plane.</param>
        /// <returns>
        ///   <c>true</c> if it was split into more than one triangle.
        /// </returns>
        public static bool PlaneSplit(
            Point3D p1,
            Point3D p2,
            Point3D p3,
            Vector3D n,
            Point3D p,
            out Point3D[] result,
            out bool[] isAbove,
            out Point3D[] splitSegments)
        {
            // Delegates to the allocating classifier, then converts its weight triples to points
            // using the same three vertices. result holds three points per piece and isAbove holds
            // one flag per piece. splitSegments is null whenever no edge crosses the plane, except
            // when an edge lies in the plane and the third vertex is below it.
            var tr = PlaneSplit(
                p1,
                p2,
                p3,
                n,
                p);
            isAbove = tr.IsAbove;
            result = tr.GetSplitTriangles(p1, p2, p3);
            splitSegments = tr.GetSplitSegments(p1, p2, p3);
            // False only when all three vertices lie strictly on one side. Touching and coplanar
            // cases report true even when result is just the unchanged triangle.
            return tr.DidSplit;
        }
        /// <summary>
        /// Splits the triangle p by the given plane. Shortcut method. Allocates a bunch of Point3Ds - slow.
        /// </summary>
        /// <param name="p1">The P1.</param>
        /// <param name="p2">The P2.</param>
        /// <param name="p3">The P3.</param>
        /// <param name="n">The plane normal.</param>
        /// <param name="p">The origin of the plane.</param>
        /// <returns>
        ///   The split result.
        /// </returns>
        public static TriangleSplitResult PlaneSplit(
            Point3D p1,
            Point3D p2,
            Point3D p3,
            Vector3D n,
            Point3D p)
        {
            // Packs the normal into slot 3 and the plane origin into slot 4, the layout the array
            // overload reads.
            var tp = new Point3D[] { p1, p2, p3, new Point3D(n.X, n.Y, n.Z), p };
            return PlaneSplit(tp);
        }

        // The pointset contains the triangle and the cutting plane:
        // tp[0], tp[1], tp[2], p1,p2,p3 and pl, pO (plane normal and origin) 
        internal static TriangleSplitResult PlaneSplit(Point3D[] tp)
        {
            // Define some constants
            // The sign of the distance between the points in the triangle to the cutplane
            double d, d1, d2, d3;
            double e1, e2, e3; // Projections of the unshifted points onto the plane normal
            double pX, pY, pZ; // Planenormal
            double p1X, p1Y, p1Z, p2X, p2Y, p2Z, p3X, p3Y, p3Z;
            // d is minus the normal dotted with the plane origin, so d + n·p equals n·(p -
            // origin), the signed distance term that Intersection relies on.
            d = -tp[3].X * tp[4].X - tp[3].Y * tp[4].Y - tp[3].Z * tp[4].Z;


            // test points under and over the plane
            const double delta = 1.0e-8;

            pX = tp[3].X;
            pY = tp[3].Y;
            pZ = tp[3].Z;

            // Vertex positions relative to the plane origin. Their dot products with the normal
            // give d1..d3, signed distances scaled by the normal's length and positive on the side
            // the normal points to.
            p1X = tp[0].X - tp[4].X;
            p1Y = tp[0].Y - tp[4].Y;
            p1Z = tp[0].Z - tp[4].Z;

            p2X = tp[1].X - tp[4].X;
            p2Y = tp[1].Y - tp[4].Y;
            p2Z = tp[1].Z - tp[4].Z;

            p3X = tp[2].X - tp[4].X;
            p3Y = tp[2].Y - tp[4].Y;
            p3Z = tp[2].Z - tp[4].Z;

            d1 = p1X * pX + p1Y * pY + p1Z * pZ;
            d2 = p2X * pX + p2Y * pY + p2Z * pZ;
            d3 = p3X * pX + p3Y * pY + p3Z * pZ;

            // Unshifted projections n·p; added to d inside Intersection they reproduce d1..d3 as
            // they were before snapping.
            e1 = tp[0].X * pX + tp[0].Y * pY + tp[0].Z * pZ;
            e2 = tp[1].X * pX + tp[1].Y * pY + tp[1].Z * pZ;
            e3 = tp[2].X * pX + tp[2].Y * pY + tp[2].Z * pZ;

            // Distances within 1e-8 of zero count as on the plane. The tolerance is absolute and
            // is compared with values scaled by the normal's length, so a non-unit normal changes
            // its effective size.
            if (d1 > -delta && d1 < delta)
                d1 = 0;
            if (d2 > -delta && d2 < delta)
                d2 = 0;
            if (d3 > -delta && d3 < delta)
                d3 = 0;

            // f1, f2 and f3 test edges 1-2, 2-3 and 3-1. A negative product means the edge's ends
            // lie strictly on opposite sides; zero means at least one end is on the plane.
            var f1 = d1 * d2;
            var f2 = d2 * d3;
            var f3 = d3 * d1;

            var n1 = f1 < 0;
            var n2 = f2 < 0;
            var n3 = f3 < 0;

            // if d-d sign is negative interpolate position
            var t1 = n1 ? Intersection(e1, e2, d) : 0;
            var t2 = n2 ? Intersection(e2, e3, d) : 0;
            var t3 = n3 ? Intersection(e3, e1, d) : 0;

            // Barycentric weight triples over (p1, p2, p3). w1..w3 are the vertices themselves.
            // w12 lies on edge 1-2 with t1 on vertex 1, w23 on edge 2-3 with t2 on vertex 2, and
            // w31 on edge 3-1 with t3 on vertex 3. A triple for a non-crossing edge keeps t = 0
            // and no branch below uses it.
            var w1 = new[] { 1.0, 0.0, 0.0 };
            var w2 = new[] { 0.0, 1.0, 0.0 };
            var w3 = new[] { 0.0, 0.0, 1.0 };
            var w12 = new[] { t1, 1.0 - t1, 0.0 };
            var w23 = new[] { 0, t2, 1 - t2 };
            var w31 = new[] { 1 - t3, 0, t3 };

            // Each branch lists its pieces as consecutive vertex triples in triangleFractions,
            // with one isAbove entry per piece meaning d > 0 on that piece's side.
            var result = new TriangleSplitResult();
            // All three vertices strictly on one side: the triangle is returned whole. This is the
            // only case that reports didSplit false.
            if (f1 > 0 && f2 > 0 && f3 > 0)
            {
                result.triangleFractions = new double[][] { w1, w2, w3 };
                result.IsAbove = new bool[] { d1 > 0 };
                result.segmentFractions = null;
                result.didSplit = false;

            }
            else if (d3 == 0 && d2 == 0 && d1 == 0)
            {
                // All three vertices on the plane: one unchanged piece flagged as not above, with
                // no segment.
                result.triangleFractions = new double[][] { w1, w2, w3 };
                result.IsAbove = new bool[1];
                result.segmentFractions = null;
                result.didSplit = true;
            }
            //deel med w1 og w23 vendt mot seg
            else
            if (f3 < 0 && f2 < 0)
            {
                // Vertex 3 alone on its side (edges 2-3 and 3-1 cross, while d1 and d2 share a
                // sign). The quadrilateral on vertex 1's side is split into two triangles along w2
                // to w31, and vertex 3 keeps the corner triangle.
                result.triangleFractions = new double[][] { w1, w2, w31, w2, w23, w31, w23, w3, w31 };
                result.isAbove = new bool[] { d1 > 0, d1 > 0, d3 > 0 };
                // The segment runs from the crossing on edge 3-1 to the one on edge 2-3 when
                // vertex 3 is above, and the other way when it is below. The next two branches
                // apply the same rule rotated to vertex 1 and vertex 2.
                result.segmentFractions = (d3 > 0) ? new double[][] { w31, w23 } : new double[][] { w23, w31 }; // avoid expensive list reversal
                result.didSplit = true;
            }
            else
            if (f1 < 0 && f3 < 0)
            {
                // Vertex 1 alone: edges 1-2 and 3-1 cross, giving two pieces on vertex 2's side
                // and the corner at vertex 1.
                result.triangleFractions = new double[][] { w2, w3, w12, w3, w31, w12, w31, w1, w12 };
                result.isAbove = new bool[] { d2 > 0, d2 > 0, d1 > 0 };
                result.segmentFractions = (d1 > 0) ? new double[][] { w12, w31 } : new double[][] { w31, w12 };
                result.didSplit = true;
            }
            else if (f2 < 0 && f1 < 0)
            {
                // Vertex 2 alone: edges 2-3 and 1-2 cross, giving two pieces on vertex 3's side
                // and the corner at vertex 2.
                result.triangleFractions = new double[][] { w3, w1, w23, w1, w12, w23, w12, w2, w23 };
                result.isAbove = new bool[] { d3 > 0, d3 > 0, d2 > 0 };
                result.segmentFractions = (d2 > 0) ? new double[][] { w23, w12 } : new double[][] { w12, w23 };
                result.didSplit = true;
            }
            else if (d1 == 0 && d2 == 0)
            {
                // Edge 1-2 lies in the plane and vertex 3 does not. Nothing is cut, and the edge
                // is reported as the segment (w2 then w1) only when vertex 3 is below.
                result.triangleFractions = new double[][] { w1, w2, w3 };
                result.isAbove = new bool[] { d3 > 0 };
                result.segmentFractions = (d3 > 0) ? null : new double[][] { w2, w1 };
                result.didSplit = true;
            }
            else if (d1 == 0 && d3 == 0)
            {
                // Edge 3-1 in the plane: same rule, keyed on the side of vertex 2.
                result.triangleFractions = new double[][] { w1, w2, w3 };
                result.isAbove = new bool[] { d2 > 0 };
                result.segmentFractions = (d2 > 0) ? null : new double[][] { w1, w3 };
                result.didSplit = true;
            }
            else if (d2 == 0 && d3 == 0)
            {
                // Edge 2-3 in the plane: same rule, keyed on the side of vertex 1.
                result.triangleFractions = new double[][] { w1, w2, w3 };
                result.isAbove = new bool[] { d1 > 0 };
                result.segmentFractions = (d1 > 0) ? null : new double[][] { w3, w2 };
                result.didSplit = true;
            }
            else if ((d3 == 0) && n1)
            {
                // Vertex 3 on the plane and edge 1-2 crossing. The triangle splits into two pieces
                // that share the segment from w12 to vertex 3, one on vertex 1's side and one on
                // vertex 2's side.
                result.triangleFractions = new double[][] { w1, w12, w3, w3, w12, w2 };
                result.isAbove = new bool[] { d1 > 0, d2 > 0 };
                result.segmentFractions = (d1 > 0) ? new double[][] { w12, w3 } : new double[][] { w3, w12 };
                result.didSplit = true;
            }
            else if ((d1 == 0) && n2)
            {
                // Vertex 1 on the plane and edge 2-3 crossing; same scheme rotated.
                result.triangleFractions = new double[][] { w2, w23, w1, w1, w23, w3 };
                result.isAbove = new bool[] { d2 > 0, d3 > 0 };
                result.segmentFractions = (d2 > 0) ? new double[][] { w23, w1 } : new double[][] { w1, w23 };
                result.didSplit = true;
            }
            else if ((d2 == 0) && n3)
            {
                // Vertex 2 on the plane and edge 3-1 crossing; same scheme rotated.
                result.triangleFractions = new double[][] { w3, w31, w2, w2, w31, w1 };
                result.isAbove = new bool[] { d3 > 0, d1 > 0 };
                result.segmentFractions = (d3 > 0) ? new double[][] { w31, w2 } : new double[][] { w2, w31 };
                result.didSplit = true;
            }
            else if (d1 == 0)
            {
                // Only vertex 1 touches the plane and vertices 2 and 3 share a side, which sets
                // the flag; the triangle is not cut.
                result.triangleFractions = new double[][] { w1, w2, w3 };
                result.isAbove = new bool[] { d3 > 0 };
                result.segmentFractions = null;
                result.didSplit = true;
            }
            else if (d2 == 0)
            {
                // Only vertex 2 touches the plane; vertices 1 and 3 share the side that sets the
                // flag.
                result.triangleFractions = new double[][] { w1, w2, w3 };
                result.isAbove = new bool[] { d1 > 0 };
                result.segmentFractions = null;
                result.didSplit = true;
            }
            else if (d3 == 0)
            {
                // Only vertex 3 touches the plane; vertices 1 and 2 share the side that sets the
                // flag.
                result.triangleFractions = new double[][] { w1, w2, w3 };
                result.isAbove = new bool[] { d1 > 0 };
                result.segmentFractions = null;
                result.didSplit = true;
            }
            else
            {
                // For finite distances every sign pattern matches a branch above. A NaN distance
                // fails every comparison and lands here.
                throw new InvalidOperationException("Something wrong in algorithm (NaN coordinates?)");
            }

            return result;
        }

        /// <summary>
        /// Holds one cutting plane and one triangle as raw doubles for the non-allocating
        /// PlaneSplit(context) path. The plane is fixed by the constructor, while P0..P2 can be
        /// replaced to cut many triangles by the same plane. Result stores references to this
        /// context's w12, w23 and w31, which every call rewrites, so a result has to be read before
        /// the next call with the same context.
        /// </summary>
        public class PlaneSplitContext
        {
            /// <summary>
            /// The result object is pre-allocated and reused by the results returned from PlaneSplit.
            /// </summary>
            public TriangleSplitResult Result;

            /// <summary>
            /// The P0..P2 setters copy each point into the double caches that the split and the
            /// Fast getters read.
            /// </summary>
            private Point3D p0, p1, p2;
            /// <summary>
            /// Unit weights shared by every context. Result arrays hold references to them, so
            /// changing their contents would change every result.
            /// </summary>
            internal static double[] w1 = new double[] { 1.0, 0.0, 0.0 };
            internal static double[] w2 = new double[] { 0.0, 1.0, 0.0 };
            internal static double[] w3 = new double[] { 0.0, 0.0, 1.0 };

            /// <summary>
            /// Plane normal (nx, ny, nz) and plane origin (x, y, z) components.
            /// </summary>
            internal double nx, ny, nz;
            internal double x, y, z;
            internal double p0x, p0y, p0z;
            internal double p1x, p1y, p1z;
            internal double p2x, p2y, p2z;
            /// <summary>
            /// Edge-crossing weights with the same layout as in the array overload, filled by
            /// SetWeights on each split.
            /// </summary>
            internal double[] w12 = new double[3], w23 = new double[3], w31 = new double[3];
            public PlaneSplitContext(Point3D p0, Point3D p1, Point3D p2, Vector3D normal, Point3D origin)
            {
                this.P0 = p0;
                this.P1 = p1;
                this.P2 = p2;
                this.Result = new TriangleSplitResult();
                nx = normal.X;
                ny = normal.Y;
                nz = normal.Z;
                x = origin.X;
                y = origin.Y;
                z = origin.Z;
            }

            /// <summary>
            /// Leaves P0..P2 unset, so their cached coordinates read as zero until the properties
            /// are assigned.
            /// </summary>
            public PlaneSplitContext(Vector3D normal, Point3D origin)
            {
                this.Result = new TriangleSplitResult();
                nx = normal.X;
                ny = normal.Y;
                nz = normal.Z;
                x = origin.X;
                y = origin.Y;
                z = origin.Z;
            }

            /// <summary>
            /// Arguments are the first-vertex weights from Intersection for edges 1-2, 2-3 and 3-1.
            /// For example, f12 = 0.75 makes w12 = {0.75, 0.25, 0}, a point a quarter of the way
            /// from P0 to P1.
            /// </summary>
            internal void SetWeights(double f12, double f23, double f31)
            {
                w12[0] = f12;
                w12[1] = 1.0 - f12;
                w12[2] = 0.0;
                w23[0] = 0.0;
                w23[1] = f23;
                w23[2] = 1.0 - f23;
                w31[0] = 1.0 - f31;
                w31[1] = 0.0;
                w31[2] = f31;
            }

            /// <summary>
            /// Each setter also refreshes the cached coordinates, so assigning a new point is
            /// enough to re-target the split.
            /// </summary>
            public Point3D P0 { get => p0; set { p0 = value; p0x = value.X; p0y = value.Y; p0z = value.Z; } }
            public Point3D P1 { get => p1; set { p1 = value; p1x = value.X; p1y = value.Y; p1z = value.Z; } }
            public Point3D P2 { get => p2; set { p2 = value; p2x = value.X; p2y = value.Y; p2z = value.Z; } }
        }

        /// <summary>
        /// Holds a split outcome as weight triples. Turning it into points needs the same three
        /// vertices, in the same order, as were classified.
        /// </summary>
        public class TriangleSplitResult
        {
            /// <summary>
            /// Number of valid segmentFractions entries in the context path (0 or 2). The array
            /// path leaves this untouched and signals no segment with a null array instead.
            /// </summary>
            internal int NumberOfSegmentFractions;
            internal bool didSplit;
            /// <summary>
            /// Set by the context path. True when triangleFractions holds freshly written pieces.
            /// False when the original triangle stands whole, below or not according to the
            /// returned count.
            /// </summary>
            internal bool IsTriangleChanged;
            public bool DidSplit { get => didSplit; set => didSplit = value; }
            public Point3D[] GetSplitTriangles(Point3D p1, Point3D p2, Point3D p3)
            {
                return GetSplitPoints(new[] { p1, p2, p3 }, triangleFractions);
            }
            internal Point3D[] GetSplitTriangles(Point3D[] tri)
            {
                return GetSplitPoints(tri, triangleFractions);
            }

            /// <summary>
            /// Capacity 9 means three pieces of three vertices, the largest split. The context path
            /// overwrites the front in place, while the array path replaces the array with one
            /// sized to its pieces.
            /// </summary>
            internal double[][] triangleFractions = new double[9][];
            internal double[][] segmentFractions = new double[2][];
            internal bool[] isAbove = new bool[3];
            /// <summary>
            /// Reused outputs of the Fast getters; each call overwrites and returns these same
            /// arrays.
            /// </summary>
            internal Point3D[] SplitTriangles = new Point3D[9];
            internal Point3D[] SplitSegments = new Point3D[2];
            /// <summary>
            /// Reads the first 3 * nTriangles weight triples, so nTriangles must not exceed the
            /// count the last PlaneSplit(context) wrote. Entries past that keep earlier values.
            /// </summary>
            public Point3D[] GetSplitTrianglesFast(PlaneSplitContext context, int nTriangles)
            {
                var triangles = SplitTriangles;
                for (int i = 0; i < nTriangles * 3; i++)
                {
                    double[] weights = triangleFractions[i];
                    var w0 = weights[0];
                    var w1 = weights[1];
                    var w2 = weights[2];
                    triangles[i] = new Point3D(
                        w0 * context.p0x + w1 * context.p1x + w2 * context.p2x,
                        w0 * context.p0y + w1 * context.p1y + w2 * context.p2y,
                        w0 * context.p0z + w1 * context.p1z + w2 * context.p2z);
                }

                return triangles;
            }
            public Point3D[] GetSplitSegments(Point3D p1, Point3D p2, Point3D p3)
            {
                return GetSplitPoints(new[] { p1, p2, p3 }, segmentFractions);
            }

            public Point3D[] GetSplitSegments(Point3D[] tri)
            {
                return GetSplitPoints(tri, segmentFractions);
            }

            /// <summary>
            /// Writes only NumberOfSegmentFractions points. When that is 0, the returned array
            /// still holds whatever an earlier call left in it.
            /// </summary>
            public Point3D[] GetSplitSegmentsFast(PlaneSplitContext context)
            {
                var points = SplitSegments;
                for (int i = 0; i < NumberOfSegmentFractions; i++)
                {
                    double[] weights = segmentFractions[i];
                    var w0 = weights[0];
                    var w1 = weights[1];
                    var w2 = weights[2];
                    points[i] = new Point3D(
                        w0 * context.p0x + w1 * context.p1x + w2 * context.p2x,
                        w0 * context.p0y + w1 * context.p1y + w2 * context.p2y,
                        w0 * context.p0z + w1 * context.p1z + w2 * context.p2z);
                }

                return points;
            }

            /// <summary>
            /// Interpolates per-vertex scalars with the piece weights, e.g. v1 = 10 and v2 = 20 at
            /// w12 = {0.75, 0.25, 0} give 12.5.
            /// </summary>
            public double[] GetNodeValues(double v1, double v2, double v3)
            {
                return SplitNodeValues(v1, v2, v3, triangleFractions);
            }

            /// <summary>
            /// Each output point is the weighted sum of the three vertices. A null fractions array,
            /// as used for no segment, yields null.
            /// </summary>
            private static Point3D[] GetSplitPoints(Point3D[] tri, double[][] fractions)
            {
                if (fractions == null)
                    return null;

                var points = new Point3D[fractions.Length];
                for (int i = 0; i < fractions.Length; i++)
                {
                    double[] weights = fractions[i];
                    var w0 = weights[0];
                    var w1 = weights[1];
                    var w2 = weights[2];
                    points[i] = new Point3D(
                        w0 * tri[0].X + w1 * tri[1].X + w2 * tri[2].X,
                        w0 * tri[0].Y + w1 * tri[1].Y + w2 * tri[2].Y,
                        w0 * tri[0].Z + w1 * tri[1].Z + w2 * tri[2].Z);
                }

                return points;
            }

            /// <summary>
            /// Null weight entries, such as the unwritten tail of the preallocated 9-slot array,
            /// leave 0 in the result.
            /// </summary>
            private static double[] SplitNodeValues(double v1, double v2, double v3, double[][] nodeFractions)
            {
                var results = new double[nodeFractions.Length];
                for (int i = 0; i < nodeFractions.Length; i++)
                {
                    var weights = nodeFractions[i];
                    if (weights == null)
                        continue;
                    var w1 = weights[0];
                    var w2 = weights[1];
                    var w3 = weights[2];
                    results[i] = w1 * v1 + w2 * v2 + w3 * v3;
                }

                return results;
            }

            /// <summary>
            /// IsAbove and isAbove are the same storage; the array overload assigns through both
            /// names.
            /// </summary>
            public bool[] IsAbove { get => isAbove; set => isAbove = value; }
            public double[][] SegmentFractions { get => segmentFractions; set => segmentFractions = value; }
            public double[][] TriangleFractions { get => triangleFractions; set => triangleFractions = value; }
        }

        /// <summary>
        /// Same classification as the array overload, but it writes into the context's reused
        /// buffers and keeps only pieces on the d &lt;= 0 side. When IsTriangleChanged is true, the
        /// return value is the number of such pieces, and triangleFractions holds three triples per
        /// piece. When it is false, 1 means the whole original triangle is below and 0 means it is
        /// above or coplanar. Every returning branch sets NumberOfSegmentFractions.
        /// </summary>
        public static int PlaneSplit(PlaneSplitContext context)
        {
            // Define some constants
            // The sign of the distance between the points in the triangle to the cutplane
            double d, d1, d2, d3;
            double pX, pY, pZ; // Planenormal
            double p1X, p1Y, p1Z, p2X, p2Y, p2Z, p3X, p3Y, p3Z;
            // Same plane constant as in the array overload.
            d = -context.nx * context.x - context.ny * context.y - context.nz * context.z;


            // test points under and over the plane
            const double delta = 1.0e-8;

            pX = context.nx;
            pY = context.ny;
            pZ = context.nz;

            p1X = context.p0x - context.x;
            p1Y = context.p0y - context.y;
            p1Z = context.p0z - context.z;

            p2X = context.p1x - context.x;
            p2Y = context.p1y - context.y;
            p2Z = context.p1z - context.z;

            p3X = context.p2x - context.x;
            p3Y = context.p2y - context.y;
            p3Z = context.p2z - context.z;

            d1 = p1X * pX + p1Y * pY + p1Z * pZ;
            d2 = p2X * pX + p2Y * pY + p2Z * pZ;
            d3 = p3X * pX + p3Y * pY + p3Z * pZ;

            // Same absolute 1e-8 snap as the array overload, so both paths classify a given
            // triangle alike.
            if (d1 > -delta && d1 < delta)
                d1 = 0;
            if (d2 > -delta && d2 < delta)
                d2 = 0;
            if (d3 > -delta && d3 < delta)
                d3 = 0;

            var f1 = d1 * d2;
            var f2 = d2 * d3;
            var f3 = d3 * d1;

            var n1 = f1 < 0;
            var n2 = f2 < 0;
            var n3 = f3 < 0;

            var r = context.Result;
            // Reset first so that every early return reports an unchanged triangle.
            r.IsTriangleChanged = false;
            if (f1 > 0 && f2 > 0 && f3 > 0)
            {
                r.NumberOfSegmentFractions = 0;
                // Whole triangle strictly on one side: 0 when above, 1 when below.
                return d1 > 0 ? 0 : 1;
            }
            else if (d3 == 0 && d2 == 0 && d1 == 0)
            {
                r.NumberOfSegmentFractions = 0;
                // A coplanar triangle counts as not below, so no pieces.
                return 0;
            }

            var w1 = PlaneSplitContext.w1;
            var w2 = PlaneSplitContext.w2;
            var w3 = PlaneSplitContext.w3;
            // This is corpen:
            if ((d1 == 0) && (d2 == 0))
            {
                // Edge 1-2 on the plane: the triangle is not cut. The edge becomes the segment
                // (second vertex, then first) only when the third vertex is below, the same rule
                // as in the array overload.
                var seg = r.segmentFractions;
                if (d3 > 0)
                    r.NumberOfSegmentFractions = 0;
                else
                {
                    r.NumberOfSegmentFractions = 2;
                    seg[0] = w2;
                    seg[1] = w1;
                }
                // Returns 1 when the third vertex is below, so the whole triangle counts as one
                // below piece.
                return d3 > 0 ? 0 : 1;
            }

            if ((d1 == 0) && (d3 == 0))
            {
                var seg = r.segmentFractions;
                if (d2 > 0)
                    r.NumberOfSegmentFractions = 0;
                else
                {
                    r.NumberOfSegmentFractions = 2;
                    seg[0] = w1;
                    seg[1] = w3;
                }
                return d2 > 0 ? 0 : 1;
            }

            if ((d2 == 0 && d3 == 0))
            {
                var seg = r.segmentFractions;
                if (d1 > 0)
                    r.NumberOfSegmentFractions = 0;
                else
                {
                    r.NumberOfSegmentFractions = 2;
                    seg[0] = w3;
                    seg[1] = w2;
                }
                return d1 > 0 ? 0 : 1;
            }

            // if d-d sign is negative interpolate position
            var e1 = context.p0x * pX + context.p0y * pY + context.p0z * pZ;
            var e2 = context.p1x * pX + context.p1y * pY + context.p1z * pZ;
            var e3 = context.p2x * pX + context.p2y * pY + context.p2z * pZ;
            // Crossing weights are computed only after the early exits, so triangles that are not
            // cut skip this arithmetic.
            var t1 = n1 ? Intersection(e1, e2, d) : 0;
            var t2 = n2 ? Intersection(e2, e3, d) : 0;
            var t3 = n3 ? Intersection(e3, e1, d) : 0;
            context.SetWeights(t1, t2, t3);
            var w12 = context.w12;
            var w23 = context.w23;
            var w31 = context.w31;
            // Every remaining branch writes new pieces except the vertex-touch ones at the end,
            // which clear the flag again.
            r.IsTriangleChanged = true;
            // Vertex 3 alone: exactly one of d1 and d3 is negative. So either the two-piece
            // quadrilateral (return 2) or the corner at vertex 3 (return 1) is written, never
            // both.
            if (f3 < 0 && f2 < 0)
            {
                var tfs = r.triangleFractions;
                int n;
                int nTriangles;
                if (d1 <= 0)
                {
                    tfs[0] = w1;
                    tfs[1] = w2;
                    tfs[2] = w31;
                    tfs[3] = w2;
                    tfs[4] = w23;
                    tfs[5] = w31;
                    n = 6;
                    nTriangles = 2;
                }
                else
                    nTriangles = n = 0;
                // n continues after any pieces already written, so the corner piece starts at slot
                // 0 when the quadrilateral was skipped.
                if (d3 <= 0)
                {
                    nTriangles++;
                    tfs[n++] = w23;
                    tfs[n++] = w3;
                    tfs[n] = w31;
                }
                r.NumberOfSegmentFractions = 2;

                var seg = r.segmentFractions;
                if (d3 > 0)
                {
                    seg[0] = w31;
                    seg[1] = w23;
                }
                else
                {
                    seg[0] = w23; // avoid expensive list reversal
                    seg[1] = w31;
                }

                return nTriangles;
            }

            // Vertex 1 alone; same scheme rotated, with the quadrilateral on vertex 2's side.
            if (f1 < 0 && f3 < 0)
            {
                var tfs = r.triangleFractions;
                int n;
                int nTriangles;
                if (d2 <= 0)
                {
                    tfs[0] = w2;
                    tfs[1] = w3;
                    tfs[2] = w12;
                    tfs[3] = w3;
                    tfs[4] = w31;
                    tfs[5] = w12;
                    n = 6;
                    nTriangles = 2;
                }
                else
                    nTriangles = n = 0;
                if (d1 <= 0)
                {
                    nTriangles++;
                    tfs[n++] = w31;
                    tfs[n++] = w1;
                    tfs[n] = w12;
                }
                r.NumberOfSegmentFractions = 2;

                var seg = r.segmentFractions;
                if (d1 > 0)
                {
                    seg[0] = w12;
                    seg[1] = w31;
                }
                else
                {
                    seg[0] = w31;
                    seg[1] = w12;
                }

                return nTriangles;
            }

            // Vertex 2 alone; same scheme rotated, with the quadrilateral on vertex 3's side.
            if (f2 < 0 && f1 < 0)
            {
                var tfs = r.triangleFractions;
                int n;
                int nTriangles;
                if (d3 <= 0)
                {
                    tfs[0] = w3;
                    tfs[1] = w1;
                    tfs[2] = w23;
                    tfs[3] = w1;
                    tfs[4] = w12;
                    tfs[5] = w23;
                    n = 6;
                    nTriangles = 2;
                }
                else
                    nTriangles = n = 0;
                if (d2 <= 0)
                {
                    nTriangles++;
                    tfs[n++] = w12;
                    tfs[n++] = w2;
                    tfs[n] = w23;
                }
                r.NumberOfSegmentFractions = 2;

                var seg = r.segmentFractions;
                if (d2 > 0)
                {
                    seg[0] = w23;
                    seg[1] = w12;
                }
                else
                {
                    seg[0] = w12;
                    seg[1] = w23;
                }

                return nTriangles;
            }

            // Vertex 3 on the plane and edge 1-2 crossing. Exactly one of the two pieces lies
            // below, so this returns 1.
            if ((d3 == 0) & n1)
            {
                var tfs = r.triangleFractions;
                int n;
                int nTriangles;
                if (d1 <= 0)
                {
                    nTriangles = 1;
                    tfs[0] = w1;
                    tfs[1] = w12;
                    tfs[2] = w3;
                    n = 3;
                }
                else
                    nTriangles = n = 0;
                if (d2 <= 0)
                {
                    nTriangles++;
                    tfs[n++] = w3;
                    tfs[n++] = w12;
                    tfs[n] = w2;
                }

                r.NumberOfSegmentFractions = 2;

                var seg = r.segmentFractions;
                if (d1 > 0)
                {
                    seg[0] = w12;
                    seg[1] = w3;
                }
                else
                {
                    seg[0] = w3;
                    seg[1] = w12;
                }

                return nTriangles;
            }
            // Vertex 1 on the plane and edge 2-3 crossing; one below piece, returns 1.
            if ((d1 == 0) & n2)
            {
                var tfs = r.triangleFractions;
                int n;
                int nTriangles;
                if (d2 <= 0)
                {
                    nTriangles = 1;
                    tfs[0] = w2;
                    tfs[1] = w23;
                    tfs[2] = w1;
                    n = 3;
                }
                else
                    nTriangles = n = 0;
                if (d3 <= 0)
                {
                    nTriangles++;
                    tfs[n++] = w1;
                    tfs[n++] = w23;
                    tfs[n] = w3;
                }

                r.NumberOfSegmentFractions = 2;

                var seg = r.segmentFractions;
                if (d2 > 0)
                {
                    seg[0] = w23;
                    seg[1] = w1;
                }
                else
                {
                    seg[0] = w1;
                    seg[1] = w23;
                }

                return nTriangles;
            }
            // Vertex 2 on the plane and edge 3-1 crossing; one below piece, returns 1.
            if ((d2 == 0) & n3)
            {
                var tfs = r.triangleFractions;
                int n;
                int nTriangles;
                if (d3 <= 0)
                {
                    nTriangles = 1;
                    tfs[0] = w3;
                    tfs[1] = w31;
                    tfs[2] = w2;
                    n = 3;
                }
                else
                    nTriangles = n = 0;
                if (d1 <= 0)
                {
                    nTriangles++;
                    tfs[n++] = w2;
                    tfs[n++] = w31;
                    tfs[n] = w1;
                }

                r.NumberOfSegmentFractions = 2;

                var seg = r.segmentFractions;
                if (d3 > 0)
                {
                    seg[0] = w31;
                    seg[1] = w2;
                }
                else
                {
                    seg[0] = w2;
                    seg[1] = w31;
                }

                return nTriangles;
            }
            // Only one vertex touches the plane and the other two share a side, so the triangle
            // stays whole and the count follows that side.
            r.IsTriangleChanged = false;
            if (d1 == 0)
            {
                r.NumberOfSegmentFractions = 0;
                return d3 > 0 ? 0 : 1;
            }

            if (d2 == 0)
            {
                r.NumberOfSegmentFractions = 0;
                return d1 > 0 ? 0 : 1;
            }

            if (d3 == 0)
            {
                r.NumberOfSegmentFractions = 0;
                return d1 > 0 ? 0 : 1;
            }
            // Reached only when a distance is NaN.
            throw new InvalidOperationException("Something wrong in algorithm (NaN coordinates?)");
        }

        private static Point3D Intersection(Point3D a, Point3D b, double da, double db, double d, out double t)
        {
            t = (-d - da) / (db - da);
            return a + (b - a) * t;
        }

        /// <summary>
        /// Weight of the first vertex at the crossing point. Since d + da equals the first vertex's
        /// distance dA and db - da equals dB - dA, the result is 1 + dA/(dB - dA) = dB/(dB - dA).
        /// Example: dA = 1, dB = -3 gives 0.75, so the point is 0.75·A + 0.25·B, whose distance
        /// 0.75·1 + 0.25·(-3) is 0. Callers pass only edges whose ends lie on opposite sides, so
        /// the denominator is nonzero.
        /// </summary>
        private static double Intersection(double da, double db, double d)
        {
            return 1.0 + (d + da) / (db - da);
        }
    }
}
