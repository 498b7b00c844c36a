using OBBEBEX.One.Geometry;
using GALDALOR.Sesam.Commons.Geometry.Evaluation;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// Defindes a TriangularMesh3DBuilder.
    /// </summary>
    public static class TriangularMesh3DBuilderExtensions
    {
        /// <summary>
        /// Adds a beam to the TriangularMesh.
        /// </summary>
        /// <param name="builder">The builder.</param>
        /// <param name="elementPoints">The nodes of the element.</param>
        /// <param name="localZ">The local axis.</param>
        /// <param name="sectionPoints">The section points.</param>
        /// <param name="outline">The outline.</param>
        /// <param name="endCapTriangles">The end cap triangles.</param>
        /// <param name="shareSideVertices">if set to <c>true</c> [share side vertices].</param>
        /// <param name="shareCapVertices">if set to <c>true</c> [share cap vertices].</param>
        public static void AddBeam(this TriangularMesh3DBuilder builder,
                                   Point3D[] elementPoints,
                                   Vector3D[] localZ,
                                   Point[] sectionPoints,
                                   int[] outline,
                                   int[] endCapTriangles,
                                   bool shareSideVertices,
                                   bool shareCapVertices)
        {
            // Each consecutive pair of element points forms one prism-like segment that adds its
            // own vertices and triangles.
            var nsp = sectionPoints.Length;
            // When localZ has fewer entries than the element points, missing entries fall back to
            // the first one.
            var zaxis = localZ[0];

            for (int i = 0; i < elementPoints.Length - 1; ++i)
            {
                var p1 = elementPoints[i];
                var p2 = elementPoints[i + 1];
                var ndir = (p2 - p1).Normalized();

                var ey1 = zaxis;
                if (localZ.Length > i)
                    ey1 = localZ[i];
                var ey2 = zaxis;
                if (localZ.Length > i + 1)
                    ey2 = localZ[i + 1];
                // ex is the cross product of the local y direction (taken from localZ) and the
                // segment direction. Section X offsets run along ex and section Y offsets along
                // ey.
                var ex1 = Vector3D.CrossProduct(ey1, ndir);
                var ex2 = Vector3D.CrossProduct(ey2, ndir);

                if (!shareSideVertices)
                {
                    int count = builder.Positions.Count;

                    // Each outline pair (k, l) is one edge of the section. Here it gets four
                    // private vertices and two triangles, so neighbouring side faces do not share
                    // normals.
                    for (int j = 0; j < outline.Length; j += 2)
                    {
                        var k = outline[j];
                        var l = outline[j + 1];

                        builder.Positions.Add(p1 + sectionPoints[k].X * ex1 + sectionPoints[k].Y * ey1);
                        builder.Positions.Add(p1 + sectionPoints[l].X * ex1 + sectionPoints[l].Y * ey1);
                        builder.Positions.Add(p2 + sectionPoints[k].X * ex2 + sectionPoints[k].Y * ey2);
                        builder.Positions.Add(p2 + sectionPoints[l].X * ex2 + sectionPoints[l].Y * ey2);

                        // The indices start after the vertices already in the builder and advance
                        // by four for every outline edge.
                        builder.Add(count + 1, count + 0, count + 3);
                        builder.Add(count + 3, count + 0, count + 2);
                        count += 4;
                    }
                }
                else
                {
                    // Vertices are interleaved per section point after the existing ones: offset 2j
                    // lies at p1 and 2j+1 at p2. For example, section point 3 gives offsets 6 and 7.
                    var baseIndex = builder.Positions.Count;
                    for (int j = 0; j < nsp; ++j)
                    {
                        builder.Positions.Add(p1 + sectionPoints[j].X * ex1 + sectionPoints[j].Y * ey1);
                        builder.Positions.Add(p2 + sectionPoints[j].X * ex2 + sectionPoints[j].Y * ey2);
                    }
                    for (int j = 0; j < outline.Length; j += 2)
                    {
                        // Outline entries are section point numbers, so doubling one and adding the
                        // base gives its p1 vertex. Adding 1 gives the matching p2 vertex.
                        var k = baseIndex + outline[j] * 2;
                        var l = baseIndex + outline[j + 1] * 2;

                        builder.Add(l, k, l + 1);
                        builder.Add(l + 1, k, k + 1);
                    }
                }

                if (!shareCapVertices)
                {
                    // The cap vertices are appended after everything added so far, and their
                    // indices are shifted by this offset.
                    var off = builder.Positions.Count;
                    for (var j = 0; j < nsp; ++j)
                    {
                        builder.Positions.Add(p1 + sectionPoints[j].X * ex1 + sectionPoints[j].Y * ey1);
                        builder.Positions.Add(p2 + sectionPoints[j].X * ex2 + sectionPoints[j].Y * ey2);
                    }

                    for (int j = 0; j < endCapTriangles.Length; j += 3)
                    {
                        var k = endCapTriangles[j] * 2 + off; 
                        var l = endCapTriangles[j + 1] * 2+off;  
                        var m = endCapTriangles[j + 2] * 2+off;
                        // The p1 cap uses the reverse winding of the p2 cap, so the two end faces
                        // point in opposite directions.
                        builder.Add(m, l, k);
                        builder.Add(k + 1, l + 1, m + 1);
                    }
                }
                else
                {
                    // With shared side vertices the cap reuses this segment's interleaved side
                    // vertices. Otherwise it first adds its own interleaved copy.
                    var sideOffset = builder.Positions.Count - 2 * nsp;
                    if (!shareSideVertices)
                    {
                        sideOffset = builder.Positions.Count;
                        for (var j = 0; j < nsp; ++j)
                        {
                            builder.Positions.Add(p1 + sectionPoints[j].X * ex1 + sectionPoints[j].Y * ey1);
                            builder.Positions.Add(p2 + sectionPoints[j].X * ex2 + sectionPoints[j].Y * ey2);
                        }
                    }
                    for (int j = 0; j < endCapTriangles.Length; j += 3)
                    {
                        var k = sideOffset + endCapTriangles[j] * 2;    
                        var l = sideOffset + endCapTriangles[j + 1] * 2;
                        var m = sideOffset + endCapTriangles[j + 2] * 2;
                        builder.Add(m, l, k);
                        builder.Add(k + 1, l + 1, m + 1);
                    }
                }
            }
        }
    }
}
