using System;
using System.Collections.Generic;
using System.Linq;
using OBBEBEX.One.Geometry;
using GALDALOR.Sesam.Commons.Geometry.Evaluation;
namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// A plate element.
    /// </summary>
    public class Plate : Panel

    {
        /// <summary>
        /// Gets the positive hydro pressure on each load case.
        /// </summary>
        /// <value>The positive hydro pressure.</value>
        public Dictionary<int, bool> PositiveHydroPressure { get; private set; }

        /// <summary>
        /// Gets the thicknesses.
        /// </summary>
        /// <value>
        /// The thicknesses.
        /// </value>
        public Thickness[] Thicknesses { get; set; }
        /// <summary>
        /// Face order alternates corner and midside nodes, giving the eight-node boundary loop in
        /// sequence.
        /// </summary>
        private static readonly int[,] AxisymmetricQuadShellFaces = new int[,] { { 0, 4, 1, 5, 2, 6, 3, 7 } };

        /// <summary>
        /// Each row is a three-node border line; a -2 in the middle slot is kept as it stands by
        /// the table.
        /// </summary>
        private static readonly int[,] AxisymmetricQuadShellLines = new int[,] { { 1, 5, 2 }, { 4, 6, -2 }, { 0, 7, 3 }, { 0, 4, 1 }, { 7, 5, -2 }, { 3, 6, 2 } };

        /// <summary>
        /// Six triangles: four corner triangles around the midside nodes plus two covering the
        /// inner quad of midside nodes.
        /// </summary>
        private static readonly int[] AxisymmetricQuadShellTriangles = new[] { 0, 4, 7, 4, 1, 5, 5, 2, 6, 6, 3, 7, 4, 5, 6, 4, 6, 7 };
        private static readonly int[,] CurvedQuadShellFaces = new int[,] { { 0, 1, 2, 3, 4, 5, 6, 7 } };

        private static readonly int[,] CurvedQuadShellLines = new int[,] { { 2, 3, 4 }, { 1, 5, -2 }, { 0, 7, 6 }, { 6, 5, 4 }, { 7, 3, -2 }, { 0, 1, 2 } };

        /// <summary>
        /// Curved quad nodes are stored in boundary order, so corners are at even positions and
        /// midside nodes at odd ones.
        /// </summary>
        private static readonly int[] CurvedQuadShellTriangles = new[] { 0, 1, 7, 1, 2, 3, 3, 4, 5, 5, 6, 7, 1, 3, 5, 1, 5, 7 };
        private static readonly int[,] CurvedTriangularShellFaces = new int[,] { { 0, 3, 1, 4, 2, 5 } };

        private static readonly int[,] CurvedTriangularShellLines = new int[,] { { 1, 4, 2 }, { 0, 5, 2 }, { 0, 3, 1 } };

        /// <summary>
        /// Four triangles: three corner triangles and the central triangle of midside nodes.
        /// </summary>
        private static readonly int[] CurvedTriangularShellTriangles = new[] { 0, 3, 5, 3, 1, 4, 3, 4, 5, 5, 4, 2 };
        private static readonly int[,] NineNodedShellFaces = new int[,] { { 0, 1, 2, 3, 4, 5, 6, 7 } };

        private static readonly int[,] NineNodedShellLines = new int[,] { { 2, 3, 4 }, { 1, 8, 5 }, { 0, 7, 6 }, { 6, 5, 4 }, { 7, 8, 3 }, { 0, 1, 2 } };

        /// <summary>
        /// Eight triangles fanning around the centre node at local index 8.
        /// </summary>
        private static readonly int[] NineNodedShellTriangles = new[] { 0, 1, 7, 1, 8, 7, 1, 2, 8, 2, 3, 8, 7, 8, 6, 8, 5, 6, 8, 3, 5, 3, 4, 5 };
        private static readonly int[,] QuadShellFaces = new int[,] { { 0, 1, 2, 3 } };
        private static readonly int[,] QuadShellLines = new int[,] { { 0, 1 }, { 1, 2 }, { 2, 3 }, { 3, 0 } };
        /// <summary>
        /// The quad is split along its 1–3 diagonal into two triangles with the same winding.
        /// </summary>
        private static readonly int[] QuadShellTriangles = new[] { 0, 1, 3, 3, 1, 2 };
        private static readonly int[,] TriangleShellFaces = new int[,] { { 0, 1, 2 } };

        private static readonly int[,] TriangleShellLines = new int[,] { { 1, 2 }, { 0, 2 }, { 0, 1 } };

        private static readonly int[] TriangleShellTriangles = new[] { 0, 1, 2 };

        /// <summary>
        /// Initializes a new instance of the <see cref="Plate" /> class.
        /// </summary>
        public Plate()
        {
            PositiveHydroPressure = new Dictionary<int, bool>();
        }

        /// <summary>
        /// Gets number of nodes needed to define a plate segment of a certain element type.
        /// </summary>
        /// <param name="eltyp">Element type.</param>
        /// <returns>Number of nodes.</returns>
        public static int GetNumberOfNodes(int eltyp)
        {
            // Returns 0 for unknown element types so callers can detect unsupported plates.
            switch ((ElementType)eltyp)
            {
                case ElementType.FQUS:
                case ElementType.AXLQ:
                case ElementType.FQUS2:
                    return 4;

                case ElementType.FTRS:
                case ElementType.AXCS:
                case ElementType.FTAS:
                    return 3;

                case ElementType.SCQS:
                case ElementType.MCQS:
                case ElementType.LCQS:
                case ElementType.AXQQ:
                    return 8;

                case ElementType.SCTS:
                case ElementType.MCTS:
                case ElementType.LCTS:
                case ElementType.AXLS:
                    return 6;

                case ElementType.HCQS:
                    return 9;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Adds dummy hydro pressure to the plate for the load case
        /// </summary>
        /// <param name="llc">Load collect number.</param>
        /// <param name="side">The side of the plate.</param>
        /// <param name="load">Pressure applied to the plate.</param>
        public override void AddDummyHydroPressure(int llc, int side, double load)
        {
            // The first pressure registered for a load case fixes its sign; later calls for the
            // same case are ignored. Zero load counts as positive.
            if (PositiveHydroPressure.ContainsKey(llc)) return;
            PositiveHydroPressure[llc] = load >= 0;
        }

        /// <summary>
        /// Gets the center points for the stress elements.
        /// </summary>
        /// <param name="parent">Super element node point provider</param>
        /// <param name="llc">Load collect number.</param>
        /// <returns>Center points.</returns>
        public override Point3D[] GetCenterPoints(SuperElement parent, int llc)
        {
            // Only load cases that have a registered hydro pressure yield a center point; all
            // others return null.
            if (!PositiveHydroPressure.ContainsKey(llc)) return null;
            return new[] { PolygonHelper.GetCenter(GetPoints(parent)) };
        }

        ///<inheritdoc/>
        public override void GetFaces(int llc, IList<int[]> faces)
        {
            faces.Clear();
            // Load case 0 means "all", so faces are returned regardless of registered pressures.
            if (llc != 0 && !IsContainedInLoadCase(llc)) return;
            var faceArray = GetFaceArray();
            var faceCount = faceArray.GetLength(0);
            var size = faceArray.GetLength(1);
            for (int i = 0; i < faceCount; i++)
            {
                var list = new List<int>(size);
                for (int j = 0; j < size; j++)
                {
                    // Face tables must be fully populated; a -1 slot is treated as an invalid
                    // table rather than skipped as it is for arrows.
                    if (faceArray[i, j] == -1) throw new InvalidOperationException();
                    list.Add(ToNodeIndex(faceArray[i, j]));
                }
                faces.Add(list.ToArray());
            }
        }

        ///<inheritdoc/>
        public override IList<Ray3D> GetHydroPressureArrows(SuperElement parent, int lc)
        {
            if (lc != 0 && !IsContainedInLoadCase(lc)) return null;
            var faceArray = GetFaceArray();
            var arrows = new List<Ray3D>();
            for (int i = 0; i <= faceArray.GetUpperBound(0); i++)
            {
                var nodeIndices = new List<int>();
                for (int j = 0; j <= faceArray.GetUpperBound(1); j++)
                {
                    if (faceArray[i, j] == -1) continue;
                    nodeIndices.Add(ToNodeIndex(faceArray[i, j]));
                }

                // Reversing the node order flips the polygon normal, so a positive pressure points
                // the arrow to the opposite side from the table winding. Load case 0 keeps the
                // table winding.
                if (lc != 0 && PositiveHydroPressure[lc])
                    nodeIndices.Reverse();
                var nodePoints = parent.GetNodePoints(nodeIndices);
                var origin = PolygonHelper.GetCenter(nodePoints);
                var dir = PolygonHelper.GetNormal(nodePoints).Normalized();
                arrows.Add(new Ray3D(origin, dir));
            }
            return arrows;
        }

        ///<inheritdoc /> 
        public override void GetHydroPressureSideNormals(SuperElement parent, int loadCaseNo, out Point3D[] centers, out Vector3D[] normals)
        {
            bool addI;
            if (!PositiveHydroPressure.TryGetValue(loadCaseNo, out addI))
            {
                centers = null;
                normals = null;
                return;
            }
            var pts = GetPoints(parent);
            var c = PolygonHelper.GetCenter(pts);
            var n = PolygonHelper.GetNormal(pts);
            // A negative pressure flips the normal to the opposite side of the plate.
            if (!addI) n *= -1;
            centers = new[] { c };
            normals = new[] { n };
        }

        /// <summary>
        /// Gets the thicknesses of the node points
        /// if the plate only has one thickness, which is used for all nodes, the number of thicknesses in the array is 1.
        /// </summary>
        /// <returns>The thicknesses of the plate element.</returns>
        public double[] GetNodeThicknesses()
        {
            int n = NodeIndices.Length;
            double[] thicknesses = new double[n];
            // Without thicknesses every node reads zero rather than failing.
            if (Thicknesses == null) return thicknesses;
            for (int i = 0; i < n; i++)
            {
                // Nodes past the end of Thicknesses reuse the first value, so a single shared
                // thickness fills every node; e.g. one thickness of 0.02 on a 4-node plate gives
                // {0.02, 0.02, 0.02, 0.02}.
                thicknesses[i] = i < Thicknesses.Length ? Thicknesses[i].Value : Thicknesses[0].Value;
            }
            return thicknesses;
        }

        /// <summary>
        /// Gets the mass matrix for this element.
        /// </summary>
        /// <param name="parent">Parent super element.</param>
        /// <param name="crossSection">Optional cutting plane; only the part on its secondary side is counted.</param>
        /// <param name="inputDensity">Density used for the calculation. Only used if the element has not been assigned a material.</param>
        /// <returns>The mass matrix.</returns>
        public override MassMatrix GetMassMatrix(SuperElement parent, Plane? crossSection, double? inputDensity = null)
        {
            var triangles = GetTriangleArray();
            var pts = GetPoints(parent);
            // Thicknesses are taken unreversed (load case 0) so they line up with the unreversed
            // triangle array passed to the mesh.
            var ts = GetTrianglesNodeThickness(0);
            var mesh = new TriangularMesh3D(pts, triangles, ts);
            // A plate without thickness has no mass, so an empty matrix is returned even when a
            // density was supplied.
            if (Thicknesses == null || Thicknesses.Length < 1)
                return new MassMatrix();
            var material = Material;
            if (material == null && inputDensity == null)
            {
                return new MassMatrix();
            }
            // An explicit density overrides the material's density; when it is null the material
            // is known to be non-null here.
            var tempDensity = inputDensity ?? material.Density;
            if (crossSection == null) // model mass
                return ElementHelper.GetShellMassMatrix(pts, triangles, ts, tempDensity);
            var plane = crossSection.Value;
            // When every node lies on the cutting plane (within 1e-08), splitting yields nothing
            // useful, so half the density is used and the element's mass is shared equally between
            // the two sides of the cut.
            if (pts.All(x => plane.IsPointInPlane(x, 1e-08)))
                return ElementHelper.GetShellMassMatrix(pts, triangles, ts, 0.5 * tempDensity);
            // Only the secondary part is counted; the primary part and the cut points are
            // discarded. The node thicknesses travel with the mesh so the split triangles keep
            // interpolated thickness.
            TriangularMesh3DHelper.Split(mesh, plane, out TriangularMesh3D primaryPart, out TriangularMesh3D secondaryPart, out Point3D[] cutPoints);
            return ElementHelper.GetShellMassMatrix(secondaryPart.Positions, secondaryPart.TriangleIndices, secondaryPart.NodeThickness, tempDensity);
        }

        ///<inheritdoc/>
        public override int[] GetTriangles(int llc)
        {
            if (llc != 0)
            {
                if (!IsContainedInLoadCase(llc)) return null;
                // Negative pressure reverses the winding so the triangle normals face the loaded
                // side, consistent with the flipped normals in GetHydroPressureSideNormals.
                bool reverse = !PositiveHydroPressure[llc];
                return GetTrianglesInternal(reverse);
            }
            return GetTrianglesInternal(false);
        }

        /// <summary>
        /// The plate thicknesses of the triangles.
        /// </summary>
        /// <param name="llc">Load collect number.</param>
        /// <returns>Thicknesses.</returns>
        public double[] GetTrianglesNodeThickness(int llc)
        {
            double[] nodeThicknesses = GetNodeThicknesses();
            if (llc != 0 && !IsContainedInLoadCase(llc)) return null;
            // Only positive load case numbers can reverse the order; for load case 0 the triangles
            // keep their table order.
            bool reverse = llc > 0 && !PositiveHydroPressure[llc];
            var triangles = GetTriangleArray();
            // Reversing the whole flat index array flips each triangle's winding and also reverses
            // the triangle order, so the thickness list matches what GetTriangles returns for the
            // same load case only if that list is reversed the same way.
            if (reverse)
                triangles = triangles.Reverse().ToArray();
            var res = new double[triangles.Length];
            for (int i = 0; i < res.Length; i++)
            {
                // Each entry is indexed by local node position, so the result has one thickness
                // per triangle corner, e.g. three per triangle for a quad's 6 entries.
                res[i] = nodeThicknesses[triangles[i]];
            }
            return res;
        }

        /// <inheritdoc/>
        public override bool IsContainedInLoadCase(int llc) =>
            PositiveHydroPressure.ContainsKey(llc);

        /// <summary>
        /// Gets the normals of each triangle point. Formatted the same way as the triangle indices array: [t0p0, t0p1, t0p2, t1p0, t1p1, ...].
        /// </summary>
        /// <param name="parent">Parent super element.</param>
        /// <param name="triangleIndices">Triangle indices to give the normals for.</param>
        /// <returns>Normals for triangles.</returns>
        [Obsolete("Use triangle vectors instead.")]
        public Vector3D[] GetNormals(SuperElement parent, int[] triangleIndices)
        {
            int count = triangleIndices.Length;
            var res = new Vector3D[count / 3];
            // The loop bound uses i * 3 < count, so a trailing partial triangle would index past
            // the array; callers pass complete triples.
            for (int i = 0; i * 3 < count; i++)
            {
                var p0 = parent.GetNodePoint(triangleIndices[i * 3]);
                var p1 = parent.GetNodePoint(triangleIndices[i * 3 + 1]);
                var p2 = parent.GetNodePoint(triangleIndices[i * 3 + 2]);
                res[i] = Vector3D.CrossProduct(p1 - p0, p2 - p0).Normalized();
            }
            return res;
        }

        /// <summary>
        /// Gets the surface area of this plate
        /// </summary>
        /// <param name="parent">Parent super element.</param>
        /// <returns>The surface area.</returns>
        public double GetArea(SuperElement parent)
        {
            // The triangles are expanded to one point per corner, so consecutive triples of points
            // form one triangle each.
            var pts = GetPoints(parent, GetTriangles(0));
            double area = 0;
            for (int i = 0; i < pts.Length; i += 3)
            {
                area += TriangleHelper.Area(pts[i], pts[i + 1], pts[i + 2]);
            }
            return area;
        }

        /// <summary>
        /// Sets the initial references.
        /// </summary>
        /// <param name="elref">The element data reference.</param>
        /// <param name="temporaryData">The temporary data.</param>
        internal override void SetReferences(ElementDataReference elref, SuperElementLoader temporaryData)
        {
            base.SetReferences(elref, temporaryData);
            var gn = elref.GeoNo;
            // A positive geometry number gives one shared thickness; a missing thickness leaves
            // Thicknesses untouched.
            if (gn > 0)
            {
                Thickness thickness = temporaryData.GetThickness(gn);
                if (thickness != null)
                {
                    Thicknesses = new[] { thickness };
                }
            }
            else if (gn == -1)
            {
                var nodeThicknesses = elref.GeoNos.Select(geoNo => temporaryData.GetThickness(geoNo)).ToArray();
                if (nodeThicknesses.All(t => t != null))
                {
                    Thicknesses = nodeThicknesses;
                }
            }
        }

        /// <summary>
        /// The faces of the element.
        /// </summary>
        /// <returns>Order of face vertices (segment).</returns>
        protected override int[,] GetFaceArray()
        {
            switch (ElementType)
            {
                case ElementType.AXLQ:
                case ElementType.FQUS:
                case ElementType.FQUS2:
                    return QuadShellFaces;
                case ElementType.FTRS:
                case ElementType.FTAS:
                case ElementType.AXCS:
                    return TriangleShellFaces;
                case ElementType.SCTS:
                case ElementType.MCTS:
                case ElementType.LCTS:
                case ElementType.AXLS:
                    return CurvedTriangularShellFaces;
                case ElementType.SCQS:
                case ElementType.MCQS:
                case ElementType.LCQS:
                    return CurvedQuadShellFaces;
                case ElementType.AXQQ:
                    return AxisymmetricQuadShellFaces;
                case ElementType.HCQS:
                    return NineNodedShellFaces;
                default:
                    return null;
            }
        }

        /// <summary>
        /// The lines constituting the border of the element.
        /// </summary>
        /// <returns>Order of line vertices (segment).</returns>
        protected override int[,] GetLineArray()
        {
            switch (ElementType)
            {
                case ElementType.AXLQ:
                case ElementType.FQUS:
                case ElementType.FQUS2:
                    return QuadShellLines;
                case ElementType.FTRS:
                case ElementType.FTAS:
                case ElementType.AXCS:
                    return TriangleShellLines;
                case ElementType.SCTS:
                case ElementType.MCTS:
                case ElementType.LCTS:
                case ElementType.AXLS:
                    return CurvedTriangularShellLines;
                case ElementType.SCQS:
                case ElementType.MCQS:
                case ElementType.LCQS:
                    return CurvedQuadShellLines;
                case ElementType.AXQQ:
                    return AxisymmetricQuadShellLines;
                case ElementType.HCQS:
                    return NineNodedShellLines;
                default:
                    return null;
            }
        }

        /// <summary>
        /// The triangles constituting the element.
        /// </summary>
        /// <returns>Order of triangle vertices.</returns>
        protected override int[] GetTriangleArray()
        {
            switch (ElementType)
            {
                case ElementType.AXLQ:
                case ElementType.FQUS:
                case ElementType.FQUS2:
                    return QuadShellTriangles;
                case ElementType.FTRS:
                case ElementType.FTAS:
                case ElementType.AXCS:
                    return TriangleShellTriangles;
                case ElementType.SCTS:
                case ElementType.MCTS:
                case ElementType.LCTS:
                case ElementType.AXLS:
                    return CurvedTriangularShellTriangles;
                case ElementType.SCQS:
                case ElementType.MCQS:
                case ElementType.LCQS:
                    return CurvedQuadShellTriangles;
                case ElementType.AXQQ:
                    return AxisymmetricQuadShellTriangles;
                case ElementType.HCQS:
                    return NineNodedShellTriangles;
                default:
                    return null;
            }
        }
    }
}
