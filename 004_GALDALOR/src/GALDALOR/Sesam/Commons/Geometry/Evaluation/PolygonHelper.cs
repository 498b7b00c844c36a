/*
 * Polygon utilities for 2D and 3D point lists. They compute the signed area and centroid over
 * consecutive vertex pairs, vertex-average centers, and a unit normal summed from fan cross
 * products. They also turn a polygon's index list into triangle indices and test whether a 3D
 * point lies inside a polygon. The inside test first rejects points outside a tolerance-widened
 * bounding box through IsPointCloseToPolygon. It then compares Heron areas for every three-vertex
 * subset produced by GetEverySubset. Every method is static and no state is shared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBBEBEX.One.Geometry;

// The geometry types have reference semantics but are not comparable/equatable.
#pragma warning disable RS0030 // Do not use banned APIs

namespace GALDALOR.Sesam.Commons.Geometry.Evaluation
{
    /// <summary>
    /// Helper for operations on polygons.
    /// </summary>
    public static class PolygonHelper
    {
        /// <summary>
        /// Gets the area of the polygon.
        /// </summary>
        public static double GetArea(IList<Point> polygon)
        {
            double area = 0;
            int n = polygon.Count;

            // Only pairs i and i+1 are summed and the last vertex is not paired back to the first,
            // so the ring must repeat its first point at the end. For example
            // (0,0),(1,0),(1,1),(0,1),(0,0) gives terms 0,1,1,0 and an area of 0.5*2 = 1, positive
            // for counterclockwise order.
            for (int i = 0; i + 1 < n; i++)
            {
                area += (polygon[i].X * polygon[i + 1].Y) - (polygon[i + 1].X * polygon[i].Y);
            }

            return 0.5 * area;
        }

        /// <summary>
        /// Gets the center of the polyon.
        /// </summary>
        public static Point GetCentroid(IList<Point> polygon)
        {
            // areaNot2 is twice the signed area, so the centroid divisor 6*A becomes 3*areaNot2. A
            // zero-area ring divides by zero and yields non-finite coordinates.
            double areaNot2 = 0, cx = 0, cy = 0;

            // As in GetArea, the ring must be closed by repeating its first point, or the closing
            // edge is left out of all three sums.
            for (int i = 0, n = polygon.Count; i + 1 < n; i++)
            {
                cx += (polygon[i].X + polygon[i + 1].X) * (polygon[i].X * polygon[i + 1].Y - polygon[i + 1].X * polygon[i].Y);
                cy += (polygon[i].Y + polygon[i + 1].Y) * (polygon[i].X * polygon[i + 1].Y - polygon[i + 1].X * polygon[i].Y);
                areaNot2 += (polygon[i].X * polygon[i + 1].Y) - (polygon[i + 1].X * polygon[i].Y);
            }

            return new Point(cx / 3 / areaNot2, cy / 3 / areaNot2);
        }

        /// <summary>
        /// Gets the center of the polyon.
        /// </summary>
        public static Point3D GetCenter(this IList<Point3D> polygon)
        {
            double cx = 0, cy = 0, cz = 0;

            foreach (var point in polygon)
            {
                cx += point.X;
                cy += point.Y;
                cz += point.Z;
            }

            var count = polygon.Count;

            // An empty list skips the division and returns the origin instead of NaN coordinates.
            if (count != 0)
            {
                cx /= count;
                cy /= count;
                cz /= count;
            }

            return new Point3D(cx, cy, cz);
        }

        /// <summary>
        /// Returns center of the polyon, excluding z coordinate.
        /// </summary>
        public static Point GetCenter(IList<Point> polygon)
        {
            double cx = 0, cy = 0;

            foreach (var point in polygon)
            {
                cx += point.X;
                cy += point.Y;
            }

            var count = polygon.Count;

            if (count != 0)
            {
                cx /= count;
                cy /= count;
            }

            return new Point(cx, cy);
        }

        /// <summary>
        /// Gets the normal of supplied polygon.
        /// </summary>
        public static Vector3D GetNormal(this IList<Point3D> polygon)
        {
            double normalX = 0, normalY = 0, normalZ = 0;
            // Every triangle of the fan shares this first vertex, so the list needs at least one
            // point.
            var p0 = polygon[0];

            for (int i = 1; i + 1 < polygon.Count; i++)
            {
                var p1 = polygon[i];
                var p2 = polygon[i + 1];

                // Triangles with coincident vertices are skipped because their cross product
                // carries no direction. Equals compares exactly, so points that are only close are
                // still used.
                if (!p1.Equals(p0) && !p2.Equals(p0) && !p1.Equals(p2))
                {
                    // Each cross product has a length of twice its triangle's area, so larger
                    // triangles weigh more in the summed direction before it is normalized.
                    var normal = Vector3D.CrossProduct(p1 - p0, p2 - p0);

                    if (!Vector3D.IsUndefined(normal))
                    {
                        normalX += normal.X;
                        normalY += normal.Y;
                        normalZ += normal.Z;
                    }
                }
            }

            return new Vector3D(normalX, normalY, normalZ).Normalized();
        }

        /// <summary>
        /// Triangulate polygon.
        /// </summary>
        public static int TriangulatePolygon(IList<int> polygon, IList<int> indices)
        {
            return TriangulatePolygon(polygon, indices, false);
        }

        /// <summary>
        /// Triangulate polygon.
        /// </summary>
        public static int TriangulatePolygon(this IList<int> polygon, IList<int> indices, bool reverse)
        {
            // Emit maps local positions through polygon to vertex ids and appends them to indices.
            // When reverse is set, it swaps the first and third ids, which flips the winding while
            // keeping the middle vertex.
            void Emit(int index0, int index1, int index2)
            {
                indices.Add(polygon[reverse ? index2 : index0]);
                indices.Add(polygon[index1]);
                indices.Add(polygon[reverse ? index0 : index2]);
            }

            int numPoints = polygon.Count;

            // An octagon is cut into four corner triangles, each removing an even-numbered vertex,
            // plus two triangles covering the inner quad 1,3,5,7. Each branch returns the number
            // of triangles appended.
            if (numPoints == 8)
            {
                Emit(0, 1, 7);
                Emit(1, 2, 3);
                Emit(3, 4, 5);
                Emit(5, 6, 7);
                Emit(7, 1, 5);
                Emit(3, 5, 1);
                return 6;
            }

            // A hexagon becomes three corner triangles plus the central triangle 1,3,5.
            if (numPoints == 6)
            {
                Emit(0, 1, 5);
                Emit(1, 2, 3);
                Emit(3, 4, 5);
                Emit(1, 3, 5);
                return 4;
            }

            if (numPoints == 4)
            {
                Emit(0, 1, 2);
                Emit(2, 3, 0);
                return 2;
            }

            if (numPoints == 3)
            {
                Emit(0, 1, 2);
                return 1;
            }

            int numTriangles = 0;

            // Other counts use a fan from vertex 0 that appends n-2 triangles. For n = 5 this
            // gives (0,1,2),(0,2,3),(0,3,4). Fewer than three points append nothing and return 0.
            for (int i = 0; i + 2 < numPoints; ++i)
            {
                int i0 = 0;
                int i1 = (i + 1) % numPoints;
                int i2 = (i + 2) % numPoints;
                Emit(i0, i1, i2);
                ++numTriangles;
            }

            return numTriangles;
        }

        /// <summary>
        /// Checks wether a point is inside a polygon.
        /// </summary>
        /// <remarks>
        /// <see href="https://stackoverflow.com/a/34099444">Stackoverflow.</see>
        /// </remarks>
        public static bool IsPointInPolygon(Point3D pt, Point3D[] positions, double tolerance = 0.1)
        {
            // The cheap bounding check runs before the loop, which visits C(n,3) triangles.
            if (!IsPointCloseToPolygon(pt, positions))
            {
                return false;
            }

            // The point counts as inside if it lies within the triangle of any three vertices, not
            // only triangles of a triangulation.
            foreach (var triangle in GetEverySubset(positions, 3))
            {
                var arr = triangle.ToArray();
                var p1 = arr[0];
                var p2 = arr[1];
                var p3 = arr[2];
                var expectedArea = GetArea(p1, p2, p3);
                var areaOfTriangles = GetArea(p1, p2, pt) + GetArea(p2, p3, pt) + GetArea(p1, p3, pt);

                // Inside a triangle, the three sub-areas add up to the full area. For
                // (0,0,0),(2,0,0),(0,2,0) with pt (0.5,0.5,0), both sides are 2. The tolerance is
                // an absolute area.
                if (Math.Abs(expectedArea - areaOfTriangles) < tolerance)
                {
                    return true;
                }
            }

            return false;
        }

        private static double GetArea(Point3D p1, Point3D p2, Point3D p3)
        {
            // Heron's formula uses only side lengths, so it works for triangles in any 3D
            // orientation. A NaN from a slightly negative product fails the tolerance comparison
            // in IsPointInPolygon.
            var a = p1.DistanceTo(p2);
            var b = p2.DistanceTo(p3);
            var c = p3.DistanceTo(p1);
            var s = (a + b + c) / 2d;
            return Math.Sqrt(s * (s - a) * (s - b) * (s - c));
        }

        public static bool IsPointCloseToPolygon(Point3D pt, Point3D[] positions, double tolerance = 0.001)
        {
            // The point passes only if, on every axis, some vertex lies below it and some vertex
            // lies above it, with values within tolerance counting as both.
            var smallerXThanPoint = false;
            var biggerXThanPoint = false;
            var smallerYThanPoint = false;
            var biggerYThanPoint = false;
            var smallerZThanPoint = false;
            var biggerZThanPoint = false;

            foreach (var p in positions)
            {
                // Check if position is bigger or smaller than the point. If its equal it is also considered bigger/smaller.
                if (p.X < pt.X)
                {
                    smallerXThanPoint = true;
                }

                if (p.X > pt.X)
                {
                    biggerXThanPoint = true;
                }

                if (p.Y < pt.Y)
                {
                    smallerYThanPoint = true;
                }

                if (p.Y > pt.Y)
                {
                    biggerYThanPoint = true;
                }

                if (p.Z < pt.Z)
                {
                    smallerZThanPoint = true;
                }

                if (p.Z > pt.Z)
                {
                    biggerZThanPoint = true;
                }

                // Consider values that fall within a given tolerance as equal.
                if (Math.Abs(p.X - pt.X) < tolerance)
                {
                    // A vertex within tolerance on an axis sets both flags. A flat polygon whose Z
                    // values all equal pt.Z therefore passes the Z check.
                    smallerXThanPoint = true;
                    biggerXThanPoint = true;
                }

                if (Math.Abs(p.Y - pt.Y) < tolerance)
                {
                    smallerYThanPoint = true;
                    biggerYThanPoint = true;
                }

                if (Math.Abs(p.Z - pt.Z) < tolerance)
                {
                    smallerZThanPoint = true;
                    biggerZThanPoint = true;
                }
            }

            return smallerXThanPoint && biggerXThanPoint && smallerYThanPoint && biggerYThanPoint && smallerZThanPoint &&
                   biggerZThanPoint;
        }

        // See https://stackoverflow.com/a/12816155
        internal static IEnumerable<IEnumerable<Point3D>> GetEverySubset(
            IEnumerable<Point3D> elements, int n)
        {
            // The input is copied to an array once so each Skip works on a stable sequence. Each
            // element is combined with subsets drawn only from later elements, so every
            // combination appears once in index order. For 4 points and n = 3 this gives 4
            // subsets. When n is 0, the result is a single empty subset, which ends the recursion.
            var elementArray = elements.ToArray();

            return (n == 0)
                ? new[] { Array.Empty<Point3D>() }
                : elementArray.SelectMany(
                    (e, i) => GetEverySubset(
                        elementArray.Skip(i + 1), n - 1).Select(
                        c => new[] { e }.Concat(c)));
        }
    }
}
