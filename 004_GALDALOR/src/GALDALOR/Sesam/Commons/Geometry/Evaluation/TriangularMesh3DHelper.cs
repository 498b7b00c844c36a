/*
 * Builds, queries, cuts and measures triangle meshes that are stored as a position array plus a
 * flat index array, with three indices per triangle. The generators either fill a
 * TriangularMesh3DBuilder and call ToMesh, or pass a finished node array and index list to the
 * mesh constructor. Edge queries pack a vertex pair into one 64-bit key with ComposeKey and read
 * it back with DecomposeKey. FindEdgeCount serves both FindBorderEdges and IsClosed. Cut goes
 * through Split, and the volume methods hand the work to VolumeIntegrator. CreateSphere, Shrink
 * and Transform write new coordinates into the array returned by mesh.Positions instead of
 * building a new mesh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBBEBEX.One.Geometry;
using System.Collections.ObjectModel;

namespace GALDALOR.Sesam.Commons.Geometry.Evaluation
{
    /// <summary>
    /// Helper methods for <see cref="TriangularMesh3D"/>.
    /// </summary>
    public static class TriangularMesh3DHelper
    {
        /// <summary>
        /// Adds a box by specifying the center, length, width and height of the box, which will be aligned to the X axis.
        /// </summary>
        public static void AddBox(TriangularMesh3DBuilder b, Point3D center, double length, double width, double height)
        {
            // Half-extents place each corner at center plus or minus half of each size; for
            // example, a length of 4 spans center.X - 2 to center.X + 2.
            double l = length / 2;
            double w = width / 2;
            double h = height / 2;

            // The bottom ring, at center.Z - h, is added as the four corners going
            // counterclockwise when viewed from +Z, in positions 0 to 3.
            b.Positions.Add(new Point3D(center.X - l, center.Y - w, center.Z - h));
            b.Positions.Add(new Point3D(center.X + l, center.Y - w, center.Z - h));
            b.Positions.Add(new Point3D(center.X + l, center.Y + w, center.Z - h));
            b.Positions.Add(new Point3D(center.X - l, center.Y + w, center.Z - h));

            // The top ring, positions 4 to 7, repeats the bottom corners at center.Z + h, so
            // corner k + 4 lies directly above corner k.
            b.Positions.Add(new Point3D(center.X - l, center.Y - w, center.Z + h));
            b.Positions.Add(new Point3D(center.X + l, center.Y - w, center.Z + h));
            b.Positions.Add(new Point3D(center.X + l, center.Y + w, center.Z + h));
            b.Positions.Add(new Point3D(center.X - l, center.Y + w, center.Z + h));

            // With corners taken in the listed order, the right-hand rule gives every face an
            // outward normal. The bottom (3,2,1,0) points to -Z, the top (4,5,6,7) to +Z, and for
            // example (5,4,0,1) points to -Y.
            b.AddQuad(3, 2, 1, 0);
            b.AddQuad(4, 5, 6, 7);
            b.AddQuad(5, 4, 0, 1);
            b.AddQuad(2, 3, 7, 6);
            b.AddQuad(3, 0, 4, 7);
            b.AddQuad(1, 2, 6, 5);
        }

        /// <summary>
        /// Creates a box by specifying the center, length, width and height of the box, which will be aligned to the X axis.
        /// </summary>
        public static TriangularMesh3D CreateBox(Point3D center, double length, double width, double height)
        {
            // In an empty builder the eight corners take positions 0 to 7, which are the fixed
            // indices AddBox passes to AddQuad.
            var b = new TriangularMesh3DBuilder(false);
            AddBox(b, center, length, width, height);
            return b.ToMesh();
        }

        /// <summary>
        /// Creates a cylinder mesh
        /// </summary>
        public static TriangularMesh3D CreateCylinder(Point3D p1, Point3D p2, double radius, int n)
        {
            // Builds an orthonormal frame whose zAxis runs along the cylinder axis. When the axis
            // is exactly parallel to X, the seed vector becomes Y, so the cross product below is
            // not zero.
            Vector3D zAxis = (p2 - p1).Normalized();
            Vector3D xAxis = Math.Abs(zAxis.X).Equals(1) ? new Vector3D(0, 1, 0) : new Vector3D(1, 0, 0);
            // yAxis is perpendicular to both the axis and the seed. Recomputing xAxis from two
            // perpendicular unit vectors makes all three axes perpendicular and of unit length.
            Vector3D yAxis = Vector3D.CrossProduct(zAxis, xAxis).Normalized();
            xAxis = Vector3D.CrossProduct(yAxis, zAxis);

            // Nodes 0 to n-1 form the ring around p1 and nodes n to 2n-1 form the ring around p2
            // with the same offsets, so node i + n lies straight along the axis from node i.
            Point3D[] nodes = new Point3D[n * 2];
            for (int i = 0; i < n; i++)
            {
                // The ring is split into equal angles; n = 4 gives 0, 90, 180 and 270 degrees.
                double angle = 2 * Math.PI * i / n;
                Vector3D offset = radius * Math.Cos(angle) * xAxis + radius * Math.Sin(angle) * yAxis;
                nodes[i] = p1 + offset;
                nodes[i + n] = p2 + offset;
            }

            // Each wall strip i becomes the triangles (i, i+1, i+n) and (i+1, i+1+n, i+n). The
            // modulo wraps the last strip around, so for n = 4 strip 3 uses (3,0,7) and (0,4,7).
            List<int> triIndices = new List<int>();
            for (int i = 0; i < n; i++)
            {
                //Cylinder walls
                triIndices.Add(i);
                triIndices.Add((i + 1) % n);
                triIndices.Add(i + n);
                triIndices.Add((i + 1) % n);
                triIndices.Add((i + 1) % n + n);
                triIndices.Add(i + n);

                //Cylinder ends
                if (i + 2 < n)
                {
                    // Each end cap is a fan from node 0 or node n. For n = 4, i = 0 and 1 give
                    // (2,1,0), (3,2,0), (4,5,6) and (4,6,7). The two caps list their corners in
                    // opposite orders, so they face opposite ways.
                    triIndices.Add(i + 2);
                    triIndices.Add(i + 1);
                    triIndices.Add(0);
                    triIndices.Add(n);
                    triIndices.Add(i + 1 + n);
                    triIndices.Add(i + 2 + n);
                }
            }

            // The mesh has 2n nodes and 2n + 2(n - 2) = 4n - 4 triangles; n = 4 gives 8 nodes and
            // 12 triangles. With n below 3 no cap triangles are made.
            return new TriangularMesh3D(nodes, triIndices, null);
        }

        /// <summary>
        /// Creates a pyramid by specifying the center and length of the base which will be aligned to the X axis, and the height.
        /// </summary>
        public static TriangularMesh3D CreatePyramid(Point3D center, double length, double height)
        {
            // The base is a square of side length centered on center in its XY plane, and the apex
            // (vertex 4) lies height above it. The four side triangles fan from the apex and face
            // outward; for example (4,0,1) points toward -Y. The base pair (3,2,1), (1,0,3) faces
            // -Z.
            double l = length / 2;
            return new TriangularMesh3D(
                new[]
                {
                    new Point3D(center.X - l, center.Y - l, center.Z),
                    new Point3D(center.X + l, center.Y - l, center.Z),
                    new Point3D(center.X + l, center.Y + l, center.Z),
                    new Point3D(center.X - l, center.Y + l, center.Z),

                    new Point3D(center.X, center.Y, center.Z + height),
                },
                new[]
                {
                    4, 0, 1,
                    4, 1, 2,
                    4, 2, 3,
                    4, 3, 0,

                    3, 2, 1,
                    1, 0, 3,
                },
                null
            );
        }

        /// <summary>
        /// Creates a triangular mesh from a set of points that define a regular grid, where each row has 
        /// the same number of points, this function links or tesselates adjacent points.
        /// </summary>
        /// <param name="points">Grid of 3D points</param>
        /// <param name="n2">Number of points in the second dimension</param>
        /// <returns>New triangular mesh</returns>
        public static TriangularMesh3D CreateRegularMesh(IEnumerable<Point3D> points, int n2)
        {
            // The points are copied in enumeration order and counted as they go, so the sequence
            // is walked only once.
            TriangularMesh3DBuilder b = new TriangularMesh3DBuilder(false);
            int nTot = 0;
            foreach (Point3D p in points)
            {
                b.Positions.Add(p);
                nTot++;
            }
            // The row count comes from integer division. Twelve points with n2 = 4 give 3 rows,
            // while 13 points fail the check and throw. n2 = 0 makes the integer division throw
            // DivideByZeroException.
            int n1 = nTot / n2;
            if (n1 * n2 != nTot)
            {
                throw new InvalidOperationException("Point collection has wrong number of points");
            }

            // Grid cell (i, j) joins point i*n2 + j, its next neighbour in the row, and the two
            // matching points in the next row. An n1-by-n2 grid gives (n1-1)(n2-1) quads, so 3 by
            // 4 gives 6, and a single row or column gives none.
            for (int i = 0; i < n1 - 1; i++)
            {
                for (int j = 0; j < n2 - 1; j++)
                {
                    int index = i * n2 + j;
                    b.AddQuad(index, index + 1, index + 1 + n2, index + n2);
                }
            }

            return b.ToMesh();
        }

        /// <summary>
        /// Creates a spherepolyhedron with the specified number of divisions
        /// </summary>
        public static TriangularMesh3D CreateSphere(Point3D center, double radius, int div)
        {
            // The sphere starts as an octahedron: six unit points on the axes, with four triangles
            // around the -Z pole (index 4) and four around the +Z pole (index 5).
            var stat = new TriangularMesh3DBuilder(false)
            {
                Positions = {
                new Point3D(-1, 0, 0),
                new Point3D(0, -1, 0),
                new Point3D(1, 0, 0),
                new Point3D(0, 1, 0),
                new Point3D(0, 0, -1),
                new Point3D(0, 0, 1)
                }
            };
            stat.Add(1, 0, 4);
            stat.Add(2, 1, 4);
            stat.Add(3, 2, 4);
            stat.Add(0, 3, 4);

            stat.Add(0, 1, 5);
            stat.Add(1, 2, 5);
            stat.Add(2, 3, 5);
            stat.Add(3, 0, 5);

            TriangularMesh3D mesh = stat.ToMesh();
            // Each pass pushes every vertex onto the unit sphere and then, on every pass but the
            // last, splits each triangle into four. The last pass therefore projects the newest
            // midpoints. div = 1 leaves 8 triangles and div = 3 gives 8·4·4 = 128. div = 0 skips
            // the loop, which is harmless because the octahedron points are already unit length.
            for (int i = 0; i < div; i++)
            {
                // The projected points go back into the array obtained from mesh.Positions, and no
                // new mesh is built from them.
                Point3D[] nodes = mesh.Positions;
                for (int j = 0; j < nodes.Length; j++)
                {
                    Vector3D p = ToVector3D(nodes[j]).Normalized();
                    nodes[j] = ToPoint3D(p);
                }

                if (i != div - 1)
                {
                    mesh = SubdivideSides(mesh);
                }
            }

            //Move to correct center and scale to correct radius
            Point3D[] finalNodes = mesh.Positions;
            for (int i = 0; i < finalNodes.Length; i++)
            {
                // The unit sphere is scaled and moved. With radius 2 and center (5,0,0), the point
                // (1,0,0) becomes (7,0,0).
                finalNodes[i] = center + ToVector3D(finalNodes[i]) * radius;
            }

            return mesh;
        }

        /// <summary>
        /// Creates a copy of the mesh without the parts above the plane
        /// </summary>
        public static TriangularMesh3D Cut(TriangularMesh3D mesh, Plane plane)
        {
            // Only the part that Split reports as below is returned; the above part is dropped.
            Split(mesh, plane, out _, out var below);
            return below;
        }

        /// <summary>
        /// Finds all border, or open edges in a mesh.
        /// Border edges are vertex pairs shared by only one triangle.
        /// </summary>
        /// <returns>List of vertex ids that are border edges</returns>
        public static IEnumerable<int> FindBorderEdges(TriangularMesh3D mesh)
        {
            // The count ignores direction, so a-b and b-a share one key. A count of 1 means
            // exactly one triangle uses the edge. Each border edge is added as a consecutive pair
            // with the smaller id first.
            var edgeCount = FindEdgeCount(mesh, false);

            Collection<int> edges = new Collection<int>();
            foreach (var kvp in edgeCount)
            {
                if (kvp.Value == 1)
                {
                    DecomposeKey(kvp.Key, out uint v0, out uint v1);
                    edges.Add((int)v0);
                    edges.Add((int)v1);
                }
            }
            return edges;
        }


        /// <summary>
        /// Create a dictionary with vertex IDs for duplicate vertices in the mesh
        /// </summary>
        /// <param name="mesh">Mesh to check</param>
        /// <param name="eps">Distance between two points to be considered duplicates</param>
        /// <returns>Dictionary with duplicate vertex ID as key and the unique ID as value</returns>
        public static Dictionary<int, int> FindDuplicateVertices(TriangularMesh3D mesh, double eps)
        {
            // Distances are compared squared, so no square root is taken in the inner test.
            var nodes = mesh.Positions;
            //Compare using squared-values
            double eps2 = eps * eps;

            var stat = new int[mesh.Positions.Length];
            for (int i = 0; i < mesh.Positions.Length; i++)
            {
                stat[i] = i;
            }

            // target lists vertex ids ordered by squared distance from the origin, so vertices
            // that lie close together also lie close together in this order and the inner scan can
            // stop early.
            var target = stat.OrderBy(i =>
            {
                var p = nodes[i];
                return p.X * p.X + p.Y * p.Y + p.Z * p.Z;
            }).ToArray();

            Dictionary<int, int> replacements = new Dictionary<int, int>();

            for (int i = 0; i < target.Length; i++)
            {
                // Each vertex not yet replaced claims the later, unclaimed vertices within eps.
                // The first vertex of a cluster in sorted order becomes the kept id. A kept id can
                // never be claimed later, because later outer passes only claim entries that come
                // after them. Simplify relies on this.
                if (!replacements.ContainsKey(target[i]))
                {
                    Point3D p = nodes[target[i]];

                    for (int j = i + 1; j < target.Length; j++)
                    {
                        if (!replacements.ContainsKey(target[j]))
                        {
                            Point3D p2 = nodes[target[j]];
                            // The test is a strict less-than, so eps = 0 never marks a pair, even
                            // for identical points.
                            double len2 = (p2 - p).LengthSquared;

                            if (len2 < eps2)
                            {
                                replacements.Add(target[j], target[i]);
                            }
                            // The search stops on the sort key: once the distance from the origin
                            // has grown by more than eps, no later vertex can lie within eps.
                            if ((p2 - Point3D.Origin).Length - (p - Point3D.Origin).Length > eps)
                            {
                                //EXIT - Triangles too far away!
                                break;
                            }
                        }
                    }
                }
            }
            // Each key is a duplicate id and its value is the kept id. Vertices with no duplicate
            // do not appear.
            return replacements;
        }

        /// <summary>
        /// Create a list of the edges in the mesh
        /// </summary>
        /// <param name="mesh">Mesh to evaluate</param>
        /// <returns>Edges in the mesh</returns>
        public static IEnumerable<int> FindEdges(TriangularMesh3D mesh)
        {
            // Each triangle gives the edges 0-1, 1-2 and 2-0, stored with the smaller id first.
            // Neighbours that share an edge therefore hit the same key, and each edge is reported
            // only once as a (min, max) pair.
            var indices = mesh.TriangleIndices;

            Collection<int> lines = new Collection<int>();
            HashSet<ulong> existingKeys = new HashSet<ulong>();
            for (int t = 0; t < indices.Length; t += 3)
            {
                for (int i = 0; i < 3; i++)
                {
                    int id0 = indices[t + i];
                    int id1 = indices[t + (i + 1) % 3];

                    int min = Math.Min(id0, id1);
                    int max = Math.Max(id0, id1);
                    var key = ComposeKey((uint)min, (uint)max);

                    if (!existingKeys.Contains(key))
                    {
                        lines.Add(min);
                        lines.Add(max);
                        existingKeys.Add(key);
                    }
                }
            }
            return lines;
        }

        /// <summary>
        /// Create a list of the sharp edges in the mesh, i.e. where the normals of adjacent triangles differ greatly
        /// </summary>
        /// <param name="mesh">Mesh to evaluate</param>
        /// <param name="minimumAngle">Angle to compare against</param>
        /// <returns>Sharp edges in the mesh</returns>
        public static IEnumerable<int> FindSharpEdges(TriangularMesh3D mesh, double minimumAngle)
        {
            // The first triangle that uses an edge stores its unit normal. Each later triangle on
            // that edge is compared with that stored normal only, so an edge shared by more than
            // two triangles can be added more than once.
            var indices = mesh.TriangleIndices;

            //Count triangle normals pr key
            Collection<int> lines = new Collection<int>();
            Dictionary<ulong, Vector3D> normals = new Dictionary<ulong, Vector3D>();
            for (int t = 0; t < indices.Length / 3; t++)
            {
                int tt = t * 3;
                var p0 = mesh.Positions[indices[tt]];
                var p1 = mesh.Positions[indices[tt + 1]];
                var p2 = mesh.Positions[indices[tt + 2]];
                // The direction of the normal follows the winding of the triangle, so neighbours
                // with opposite winding read as nearly 180 degrees apart.
                var tNormal = Vector3D.CrossProduct(p1 - p0, p2 - p0).Normalized();

                for (int i = 0; i < 3; i++)
                {
                    int id0 = indices[tt + i];
                    int id1 = indices[tt + (i + 1) % 3];

                    int min = Math.Min(id0, id1);
                    int max = Math.Max(id0, id1);
                    var key = ComposeKey((uint)min, (uint)max);

                    if (normals.ContainsKey(key))
                    {
                        // The angle is acos of the dot product, in degrees. Perpendicular faces
                        // give dot 0, which is 90 degrees, and are reported when minimumAngle is
                        // below 90. A dot pushed slightly past 1 by rounding makes Math.Acos
                        // return NaN, the comparison is false, and the edge is not reported.
                        var normal = normals[key].Normalized();
                        var dot = Vector3D.DotProduct(tNormal, normal);

                        if (Math.Acos(dot) * 180 / Math.PI > minimumAngle)
                        {
                            lines.Add(min);
                            lines.Add(max);
                        }
                    }
                    else
                    {
                        normals.Add(key, tNormal);
                    }
                }
            }

            return lines;
        }

        /// <summary>
        /// Places the first id in the upper 32 bits and the second in the lower 32 bits. For
        /// example, (2, 5) becomes 2·2^32 + 5 = 8589934597.
        /// </summary>
        private static ulong ComposeKey(uint i0, uint i1)
        {
            return (((ulong)i0) << 32) + i1;
        }

        private static void DecomposeKey(ulong key, out uint i0, out uint i1)
        {
            i0 = (uint)(key >> 32);
            // Shifting left and then right by 32 clears the upper half and leaves the second id.
            i1 = (uint)(key << 32 >> 32);
        }

        /// <summary>
        /// Counts how many triangle sides map to each key. When directional is true, the winding
        /// order is kept, so a-b and b-a are separate keys; otherwise the pair is sorted.
        /// </summary>
        private static Dictionary<ulong, int> FindEdgeCount(TriangularMesh3D mesh, bool directional)
        {
            var indices = mesh.TriangleIndices;

            Dictionary<ulong, int> edgeCount = new Dictionary<ulong, int>();
            for (int t = 0; t < indices.Length / 3; t++)
            {
                int tt = t * 3;
                for (int i = 0; i < 3; i++)
                {
                    var id0 = indices[tt + i];
                    var id1 = indices[tt + (i + 1) % 3];

                    int min, max;
                    if (directional)
                    {
                        min = id0;
                        max = id1;
                    }
                    else
                    {
                        min = Math.Min(id0, id1);
                        // Math.Max(id1, id0) gives the same value as Math.Max(id0, id1), so this
                        // path always stores the sorted pair.
                        max = Math.Max(id1, id0);
                    }
                    var key = ComposeKey((uint)min, (uint)max);

                    if (edgeCount.ContainsKey(key))
                    {
                        edgeCount[key]++;
                    }
                    else
                    {
                        edgeCount.Add(key, 1);
                    }
                }
            }
            return edgeCount;
        }

        /// <summary>
        /// Calculate second moment of area tensor
        /// </summary>
        public static void GetSecondMomentOfAreaTensor(OrientedPlane plane, Point3D center, Point3D start, Point3D end, out double ixx, out double ixy, out double iyy)
        {
            // Integrates one boundary segment from start to end, with both ends taken relative to
            // center. The two axes are the images of unit Y and of negated unit X under
            // plane.GlobalToInput.
            var transform = plane.GlobalToInput;
            var normal = plane.Normal;

            ixx = ixy = iyy = 0;

            var p = start - center;
            var p2 = end - center;
            Vector3D b1 = transform.Transform(Vector3D.UnitY);
            Vector3D b2 = -transform.Transform(Vector3D.UnitX);
            // u is perpendicular to the segment. When the normal is unit length, |u| equals the
            // segment length, and it weights each endpoint in Sma.
            var u = Vector3D.CrossProduct(p2 - p, normal);

            // The three calls use the axis pairs (b1,b1), (b2,b1) and (b2,b2) to fill ixx, ixy and
            // iyy. Each one adds to its out value, which was set to zero above.
            Vector3D a = b1;
            Vector3D b = b1;

            Sma(ref ixx, a, b, p, p2, u);

            a = b2;
            Sma(ref ixy, a, b, p, p2, u);

            b = b2;
            Sma(ref iyy, a, b, p, p2, u);
        }

        /// <summary>
        /// A plane cut through for which all points are above the plane
        /// </summary>
        public static double GetPartVolume(TriangularMesh3D mesh, Plane plane, Point3D origin, out Point3D center, bool correctForSurfaceThickness = false)
        {
            // Builds an OrientedPlane from the plane's normal but through origin rather than
            // plane.Position. The area outputs are thrown away.
            double area;
            Point3D centerOfArea;
            var volume = GetPartVolumeAndArea(mesh, new OrientedPlane(origin, plane.Normal), false, out center, out area, out centerOfArea, correctForSurfaceThickness);
            return volume;
        }

        /// <summary>
        /// A plane cut through for which all points are above the plane
        /// </summary>
        public static double GetPartVolumeAndArea(TriangularMesh3D mesh, OrientedPlane plane, bool calculateArea, out Point3D center, out double area, out Point3D centerOfArea, bool correctForSurfaceThickness = false)
        {
            VolumeIntegrator integrator = new VolumeIntegrator(mesh, false);
            // The integration is centered on the plane's position, and area data is requested only
            // when calculateArea is set.
            VolumeIntegrationResult res = integrator.Integrate(plane, new VolumeIntegrationOptions { CenterOfIntegration = plane.Position, CalculateArea = calculateArea, CorrectForSurfaceThickness = correctForSurfaceThickness });

            center = res.CenterOfVolume;
            area = res.Area;
            centerOfArea = res.CenterOfArea;
            return res.Volume;
        }

        public static double GetSurfaceArea(TriangularMesh3D mesh)
        {
            // Sums the area of each index triple; an empty index array gives 0.
            double area = 0.0;

            var indices = mesh.TriangleIndices;
            var nodes = mesh.Positions;
            for (int i = 0, n = indices.Length; i < n; i += 3)
            {
                area += TriangleHelper.Area(nodes[indices[i]], nodes[indices[i + 1]], nodes[indices[i + 2]]);
            }

            return area;
        }

        private static void Sma(ref double r, Vector3D a, Vector3D b, Vector3D p, Vector3D p2, Vector3D u)
        {
            double pa = Vector3D.DotProduct(a, p);
            double pb = Vector3D.DotProduct(b, p);
            double pa2 = Vector3D.DotProduct(a, p2);
            double pb2 = Vector3D.DotProduct(b, p2);
            double au = Vector3D.DotProduct(u, p);
            double au2 = Vector3D.DotProduct(u, p2);
            r += ((pa2 * (pb + pb2) * au) + (pa * (3 * pb + pb2) * au) + (pa * (pb + pb2) * au2) + (pa2 * (pb + 3 * pb2) * au2)) / 48;
        }

        /// <summary>
        /// Integrate the full part inside the provided mesh
        /// </summary>
        public static double GetVolume(TriangularMesh3D mesh, Point3D origin, out Point3D center, bool correctForSurfaceThickness = false, bool correctOppositeSideOfSurface = false)
        {
            VolumeIntegrator integrator = new VolumeIntegrator(mesh, false);
            // A null plane asks for the whole enclosed part with no cut.
            VolumeIntegrationResult res = integrator.Integrate(null, new VolumeIntegrationOptions { CenterOfIntegration = origin, CorrectForSurfaceThickness = correctForSurfaceThickness, CorrectOppositeSideOfSurface = correctOppositeSideOfSurface });
            center = res.CenterOfVolume;
            return res.Volume;
        }

        /// <summary>
        /// Gets a volume result for the full part inside the provided mesh
        /// </summary>
        public static VolumeResult GetVolumeResult(TriangularMesh3D mesh, Point3D origin, bool correctForSurfaceThickness = false, bool correctOppositeSideOfSurface = false)
        {
            // Gives the same numbers as GetVolume, packed into a VolumeResult.
            var volume = GetVolume(mesh, origin, out Point3D center, correctForSurfaceThickness, correctOppositeSideOfSurface);
            return new VolumeResult { Volume = volume, CenterOfVolume = center };
        }

        public static bool IsClosed(TriangularMesh3D mesh, IList<int> duplicatedEdges, IList<int> borderEdges)
        {
            // Directions are kept here. A count above 1 means two triangles run the same edge in
            // the same direction, and those pairs go to duplicatedEdges. A directed edge with no
            // reverse goes to borderEdges. Both lists are only appended to. A lone triangle
            // (0,1,2) gives three border pairs and false. An empty mesh has no edges and gives
            // true.
            var edgeCount = FindEdgeCount(mesh, true);

            bool isOpen = false;
            foreach (var kvp in edgeCount)
            {
                DecomposeKey(kvp.Key, out uint v0, out uint v1);
                if (kvp.Value != 1)
                {
                    duplicatedEdges.Add((int)v0);
                    duplicatedEdges.Add((int)v1);
                    isOpen = true;
                }

                // Search for an edge in the opposite direction, in which case it is not a border edge
                var reverseKey = ComposeKey(v1, v0);
                if (!edgeCount.TryGetValue(reverseKey, out _))
                {
                    borderEdges.Add((int)v0);
                    borderEdges.Add((int)v1);
                    isOpen = true;
                }
            }

            return !isOpen;
        }

        /// <summary>
        /// Shrink mesh towards geometric center
        /// </summary>
        public static TriangularMesh3D Shrink(TriangularMesh3D mesh, double factor)
        {
            // An empty mesh comes back unchanged, and GetCenterOfVolume is never called for it.
            if (mesh.TriangleIndices.Length == 0)
            {
                return mesh;
            }

            Point3D mean = mesh.GetCenterOfVolume();

            //Translate towards mean
            for (int i = 0; i < mesh.Positions.Length; i++)
            {
                // Each vertex moves along its offset from the center. A factor of 0.5 halves every
                // distance, 1 changes nothing, and values above 1 enlarge. The new points are
                // written into mesh.Positions, and the same object is returned.
                mesh.Positions[i] = mean + ((mesh.Positions[i] - mean) * factor);
            }

            return mesh;
        }

        /// <summary>
        /// Creates a new mesh with duplicated vertices removed.
        /// </summary>
        public static TriangularMesh3D Simplify(TriangularMesh3D mesh, double eps)
        {
            // Kept vertices are copied in their original order and given compacted indices. With
            // five vertices where vertex 2 is merged into 0, the map is 0→0, 1→1, 3→2, 4→3.
            var replacements = FindDuplicateVertices(mesh, eps);
            var nodes = mesh.Positions;
            var indices = mesh.TriangleIndices;

            var b = new TriangularMesh3DBuilder(false);
            var indexReplacements = new Dictionary<int, int>();
            for (int i = 0; i < nodes.Length; i++)
            {
                if (!replacements.ContainsKey(i))
                {
                    indexReplacements.Add(i, b.positions.Count);
                    b.positions.Add(nodes[i]);
                }
            }

            // Each index is first sent to its kept vertex and then to its compacted index. This
            // works because kept ids are never duplicates themselves. A triangle whose corners
            // merge still stays in the list.
            for (int i = 0; i < indices.Length; i++)
            {
                int index = mesh.TriangleIndices[i];

                if (replacements.TryGetValue(index, out var r))
                {
                    b.triangleIndices.Add(indexReplacements[r]);
                }
                else
                {
                    b.triangleIndices.Add(indexReplacements[index]);
                }
            }

            return b.ToMesh();
        }

        public static void Split(TriangularMesh3D mesh, Plane plane, out TriangularMesh3D aboveMesh, out TriangularMesh3D belowMesh)
        {
            Split(mesh, plane, out aboveMesh, out belowMesh, out _);
        }

        public static void Split(TriangularMesh3D mesh, Plane plane, out TriangularMesh3D aboveMesh, out TriangularMesh3D belowMesh, out Point3D[] splitSegments)
        {
            // The mesh's NodeThickness is passed on as per-corner values to interpolate for the
            // below part.
            Split(mesh, plane, mesh.NodeThickness, out aboveMesh, out belowMesh, out splitSegments);
        }

        /// <summary>
        /// Cuts each triangle with the plane into pieces, each flagged above or below, and sends
        /// each piece to the matching builder. nodeValues is read at ti, ti+1 and ti+2, which means
        /// one value per index slot, not one per vertex id.
        /// </summary>
        private static void Split(TriangularMesh3D mesh, Plane plane, double[] nodeValues, out TriangularMesh3D aboveMesh, out TriangularMesh3D belowMesh, out Point3D[] splitSegments)
        {
            var nodes = mesh.Positions;
            var tri = mesh.TriangleIndices;

            TriangularMesh3DBuilder bel = new TriangularMesh3DBuilder(false);
            TriangularMesh3DBuilder abv = new TriangularMesh3DBuilder(false);
            int n = mesh.TriangleCount();

            Vector3D normal = plane.Normal;
            Point3D origo = plane.Position;

            List<Point3D> segments = new List<Point3D>();
            int ti = 0;
            List<double> newNodeValues = null;

            if (nodeValues != null)
            {
                newNodeValues = new List<double>();
            }

            // This is the layout PlaneSplit(tn) reads: slots 0 to 2 hold the triangle corners,
            // slot 3 the plane normal stored as a point, and slot 4 the plane origin. Slots 3 and
            // 4 are set once, outside the loop.
            Point3D[] tn = new Point3D[5];
            tn[3] = new Point3D(normal.X, normal.Y, normal.Z);
            tn[4] = origo;

            for (int i = 0; i < n; i++)
            {
                Point3D[] newNodes;
                bool[] aboves;
                Point3D[] newSegments;

                if (nodeValues == null)
                {
                    // C# evaluates arguments from left to right, so the three ti++ reads give the
                    // corners in order and move ti on by one triangle.
                    TriangleHelper.PlaneSplit(nodes[tri[ti++]], nodes[tri[ti++]], nodes[tri[ti++]], normal, origo, out newNodes, out aboves, out newSegments);
                }
                else
                {
                    tn[0] = nodes[tri[ti]];
                    tn[1] = nodes[tri[ti + 1]];
                    tn[2] = nodes[tri[ti + 2]];

                    var splitResult = TriangleHelper.PlaneSplit(tn);

                    newNodes = splitResult.GetSplitTriangles(tn);
                    aboves = splitResult.IsAbove;
                    newSegments = splitResult.GetSplitSegments(tn);
                    var fractions = splitResult.TriangleFractions;

                    if (fractions != null)
                    {
                        for (int j = 0; j < fractions.Length; j++)
                        {
                            // fractions holds three entries per piece, one per corner, so j / 3 is
                            // the piece index. Each entry weights the three original corners; a
                            // corner halfway along edge 0-1 has weights (0.5, 0.5, 0) and gets the
                            // average of those two values.
                            int abIndex = j / 3;
                            if (!aboves[abIndex])
                            {
                                var fraction = fractions[j];
                                var nv = fraction[0] * nodeValues[ti] + fraction[1] * nodeValues[ti + 1] + fraction[2] * nodeValues[ti + 2];
                                newNodeValues.Add(nv);
                            }
                        }
                    }

                    ti += 3;
                }

                // newNodes holds three points per piece, in the same order as aboves.
                int k = 0;
                for (int j = 0; j < aboves.Length; j++)
                {
                    if (aboves[j])
                    {
                        abv.Add(newNodes[k], newNodes[k + 1], newNodes[k + 2], 0, 0, 0);
                    }
                    else
                    {
                        bel.Add(newNodes[k], newNodes[k + 1], newNodes[k + 2], 0, 0, 0);
                    }

                    k += 3;
                }

                if (newSegments != null)
                {
                    segments.AddRange(newSegments);
                }
            }

            aboveMesh = abv.ToMesh();
            // The below mesh is built straight from the builder lists plus the interpolated
            // values, one per below corner in order, or null when no values were given. The above
            // mesh gets none.
            belowMesh = new TriangularMesh3D(bel.positions, bel.triangleIndices, newNodeValues);
            // The crossing segments from every triangle are joined in triangle order.
            splitSegments = segments.ToArray();
        }

        /// <summary>
        /// Each triangle becomes three that share its midpoint, so the triangle count triples.
        /// </summary>
        public static TriangularMesh3D SubdivideCenter(TriangularMesh3D mesh)
        {
            var pos = mesh.Positions;
            var indices = mesh.TriangleIndices;
            int iCount = indices.Length;

            TriangularMesh3DBuilder b = new TriangularMesh3DBuilder(false);
            // Appending to an empty builder is expected to put the triangles at their original
            // index slots, so slot i + 2 below is the third corner of the current triangle.
            b.Append(mesh);
            for (int i = 0; i < iCount; i += 3)
            {
                int i0 = indices[i];
                int i1 = indices[i + 1];
                int i2 = indices[i + 2];
                var p0 = pos[i0];
                var p1 = pos[i1];
                var p2 = pos[i2];
                var mid = TriangleHelper.Midpoint(p0, p1, p2);

                var ic = b.Positions.Count;
                b.Positions.Add(mid);
                // The original triangle becomes (i0, i1, mid), and (i1, i2, mid) and (i2, i0, mid)
                // are added. All three keep the original winding.
                b.triangleIndices[i + 2] = ic;
                b.triangleIndices.Add(i1);
                b.triangleIndices.Add(i2);
                b.triangleIndices.Add(ic);
                b.triangleIndices.Add(i2);
                b.triangleIndices.Add(i0);
                b.triangleIndices.Add(ic);
            }
            return b.ToMesh();
        }

        /// <summary>
        /// Each triangle becomes four through its edge midpoints. Midpoints are created per
        /// triangle, so an edge shared by two triangles gets two vertices at the same place. The
        /// octahedron goes from 8 triangles and 6 vertices to 32 triangles and 30 vertices.
        /// </summary>
        public static TriangularMesh3D SubdivideSides(TriangularMesh3D mesh)
        {
            TriangularMesh3DBuilder b = new TriangularMesh3DBuilder(false);
            b.Append(mesh);
            int n = mesh.TriangleCount();
            // Only the original n triangles are visited, so the triangles added in this loop are
            // not split again.
            for (int i = 0; i < n; i++)
            {
                int v0 = i * 3;
                int v1 = v0 + 1;
                int v2 = v0 + 2;

                // The corners are read before this triangle's slots are changed, and the rewrite
                // touches only its own slots.
                int i0 = b.triangleIndices[v0];
                int i1 = b.triangleIndices[v1];
                int i2 = b.triangleIndices[v2];

                Point3D p0 = b.positions[i0];
                Point3D p1 = b.positions[i1];
                Point3D p2 = b.positions[i2];

                Point3D p01 = Point3D.Interpolate(ref p0, ref p1, 0.5);
                Point3D p12 = Point3D.Interpolate(ref p1, ref p2, 0.5);
                Point3D p20 = Point3D.Interpolate(ref p2, ref p0, 0.5);

                int ci0 = b.positions.Count;
                b.positions.Add(p01);
                int ci1 = b.positions.Count;
                b.positions.Add(p12);
                int ci2 = b.positions.Count;
                b.positions.Add(p20);

                // The original slot becomes (i0, p01, p20), and (p01, i1, p12), (p12, i2, p20) and
                // (p20, p01, p12) are added. Each keeps the corner order of the parent, so normals
                // keep their direction.
                b.triangleIndices[v1] = ci0;
                b.triangleIndices[v2] = ci2;

                b.triangleIndices.Add(ci0);
                b.triangleIndices.Add(i1);
                b.triangleIndices.Add(ci1);

                b.triangleIndices.Add(ci1);
                b.triangleIndices.Add(i2);
                b.triangleIndices.Add(ci2);

                b.triangleIndices.Add(ci2);
                b.triangleIndices.Add(ci0);
                b.triangleIndices.Add(ci1);
            }
            return b.ToMesh();
        }

        /// <summary>
        /// Apply a transformation to the whole mesh
        /// </summary>
        public static void Transform(TriangularMesh3D mesh, Matrix3D transformation)
        {
            // Each point is replaced in the array returned by mesh.Positions, and nothing is
            // returned.
            var nodes = mesh.Positions;
            for (int i = 0; i < nodes.Length; i++)
            {
                nodes[i] = transformation.Transform(nodes[i]);
            }
        }

        /// <summary>
        /// Copies coordinates between point and vector so CreateSphere can normalize positions and
        /// scale them by the radius.
        /// </summary>
        private static Vector3D ToVector3D(Point3D p)
        {
            return new Vector3D(p.X, p.Y, p.Z);
        }

        private static Point3D ToPoint3D(Vector3D v)
        {
            return new Point3D(v.X, v.Y, v.Z);
        }
    }
}
