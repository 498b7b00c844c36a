/*
 * Models solid elements of types IHEX, LHEX, IPRI, TPRI, ITET and TETR through static tables that
 * list faces and edges as positions in the element's node list. GetFaceArray and GetLineArray pick
 * the table from ElementType. For each load case, AddDummyHydroPressure records which faces carry
 * hydrostatic pressure and whether the load is positive. The face, triangle, normal and arrow
 * queries read those records back. Mass properties come from the element's surface triangles,
 * integrated as a volume and optionally cut by a plane.
 */
using System.Collections.Generic;
using System.Linq;
using OBBEBEX.One.Geometry;
using GALDALOR.Sesam.Commons.Geometry.Evaluation;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// Presenting a 3D element.
    /// </summary>
    public class Solid : Panel
    { 

        /// <summary>
        /// Initializes a new instance of the <see cref="Solid"/> class.
        /// </summary>
        public Solid()
        {
            // Both dictionaries are keyed by load case number. HydroPressureSide holds one flag
            // per face row, and PositiveHydroPressure holds the sign of the latest load. They
            // start empty and are filled together.
            HydroPressureSide = new Dictionary<int, bool[]>();
            PositiveHydroPressure = new Dictionary<int, bool>();
        }


        /// <summary>
        /// A collection of the parameters defining the IHEX element.
        /// </summary>
        #region IHEX Element Info
        private static readonly int[,] IsoparametricHexahedronFaces = {
            { 6, 7, 0, 8, 12, 19, 18, 11 },
            { 2, 3, 4, 10, 16, 15, 14, 9},
            { 0, 1, 2, 9, 14, 13, 12, 8},
            { 4, 5, 6, 11, 18, 17, 16, 10},
            { 2, 1, 0, 7, 6, 5, 4, 3},
            { 12, 13, 14, 15, 16, 17, 18, 19}
        };

        /// <summary>
        /// Each row is one edge given as three local positions: end, midside and end. Later these
        /// positions go through ToNodeIndices or ToNodeIndex to become node indices.
        /// </summary>
        private static readonly int[,] IsoparametricHexahedronLines = {
            {0, 1, 2},
            {2, 3, 4},
            {4, 5, 6},
            {6, 7, 0},
            {0, 8, 12},
            {2, 9, 14},
            {4, 10, 16},
            {6, 11, 18},
            {12, 13, 14},
            {14, 15, 16},
            {16, 17, 18},
            {18, 19, 12},
        };

        /// <summary>
        /// The first twelve rows repeat the edges. Each remaining row joins only two positions and
        /// uses -1 as a filler third column, because a rectangular array needs rows of equal
        /// length.
        /// </summary>
        private static readonly int[,] IsoparametricHexahedronLoadLines = {
            {0, 1, 2},
            {2, 3, 4},
            {4, 5, 6},
            {6, 7, 0},
            {0, 8, 12},
            {2, 9, 14},
            {4, 10, 16},
            {6, 11, 18},
            {12, 13, 14},
            {14, 15, 16},
            {16, 17, 18},
            {18, 19, 12},
            {7, 3, -1},
            {5, 1, -1},
            {8, 9, -1},
            {1, 13, -1},
            {9, 10, -1},
            {3, 15, -1},
            {10, 11, -1},
            {5, 17, -1},
            {11, 8, -1},
            {7, 19, -1},
            {19, 15, -1},
            {13, 17, -1},
        };
        #endregion IHEX Element Info
        
        /// <summary>
        /// A collection of the parameters defining the IPRI element.
        /// </summary>
        #region IPRI Element Info
        private static readonly int[,] IsoparametricPrismFaces = {
            { 2, 3, 4, 8, 13, 12, 11, 7 },
            { 4, 5, 0, 6, 9, 14, 13, 8 },
            { 0, 1, 2, 7, 11, 10, 9, 6 },
            { 4, 3, 2, 1, 0, 5, -1, -1 }, // bottom
            { 9, 10, 11, 12, 13, 14, -1, -1 } // top
        };

        /// <summary>
        /// Prism edges, three positions each: bottom triangle, then the three verticals, then the
        /// top triangle.
        /// </summary>
        private static readonly int[,] IsoparametricPrismLines = {
            {0, 1, 2},
            {2, 3, 4},
            {4, 5, 0},
            {0, 6, 9},
            {2, 7, 11},
            {4, 8, 13},
            {9, 10, 11},
            {11, 12, 13},
            {13, 14, 9}
        };

        /// <summary>
        /// Same layout as the hexahedron load lines: the nine edges, then two-position rows padded
        /// with -1.
        /// </summary>
        private static readonly int[,] IsoparametricPrismLoadLines = {
            {0, 1, 2},
            {2, 3, 4},
            {4, 5, 0},
            {0, 6, 9},
            {2, 7, 11},
            {4, 8, 13},
            {9, 10, 11},
            {11, 12, 13},
            {13, 14, 9},
            {6, 7, -1},
            {7, 8, -1},
            {3, 12, -1},
            {8, 6, -1},
            {5, 14, -1}
        };
        #endregion IPRI Element Info

        /// <summary>
        /// A collection of the parameters defining the ITET element.
        /// </summary>
        #region ITET Element Info
        private static readonly int[,] IsoparametricTetrahedronFaces = {
        {2, 3, 4, 8, 9, 7},
        {4, 5, 0, 6, 9, 8},
        {0, 1, 2, 7, 9, 6},
        {0, 5, 4, 3, 2, 1}
        };

        /// <summary>
        /// Six three-position edges. The last three all end at position 9.
        /// </summary>
        private static readonly int[,] IsoparametricTetrahedronLines = {
            {0, 1, 2},
            {2, 3, 4},
            {4, 5, 0},
            {0, 6, 9},
            {2, 7, 9},
            {4, 8, 9}
        };
        #endregion ITET Element Info

        /// <summary>
        /// A collection of the parameters defining the LHEX element.
        /// </summary>
        #region LHEX Element Info
        private static readonly int[,] LinearHexahedronFaces = {
            { 4, 5, 6, 7 },
            { 0, 1, 5, 4 },
            { 1, 2, 6, 5 },
            { 2, 3, 7, 6 },
            { 3, 0, 4, 7 },
            { 0, 3, 2, 1 }
        };

        /// <summary>
        /// Twelve edges of two corner positions each: bottom loop, verticals, then top loop.
        /// </summary>
        private static readonly int[,] LinearHexahedronLines = {
            {0, 1},
            {1, 2},
            {2, 3},
            {3, 0},
            {0, 4},
            {1, 5},
            {2, 6},
            {3, 7},
            {4, 5},
            {5, 6},
            {6, 7},
            {7, 4}
        };
        #endregion LHEX Element Info

        /// <summary>
        /// A collection of the parameters defining the TPRI element.
        /// </summary>
        #region TPRI Element Info
        private static readonly int[,] TriangularPrismFaces = {
            { 1, 2, 5, 4 }, // side
            { 2, 0, 3, 5 },
            { 0, 1, 4, 3 },
            { 2, 1, 0, -1 }, // bottom
            { 3, 4, 5, -1 } // top
        };

        /// <summary>
        /// Nine two-position edges: bottom triangle, verticals, then top triangle.
        /// </summary>
        private static readonly int[,] TriangularPrismLines = {
            {0, 1},
            {1, 2},
            {2, 0},
            {0, 3},
            {1, 4},
            {2, 5},
            {3, 4},
            {4, 5},
            {5, 3}
        };
        #endregion TPRI Element Info

        /// <summary>
        /// A collection of the parameters defining the TETR element.
        /// </summary>
        #region TETR Element Info
        private static readonly int[,] TetraederFaces = {
            { 2, 1, 3 },
            { 0, 2, 3 },
            { 1, 0, 3 },
            { 0, 1, 2 }
        };

        /// <summary>
        /// The six edges of a four-node tetrahedron.
        /// </summary>
        private static readonly int[,] TetraederLines = {
            {0, 1},
            {1, 2},
            {2, 0},
            {0, 3},
            {1, 3},
            {2, 3}
        };
        #endregion TETR Element Info

        /// <summary>
        /// The hydro pressure side.
        /// </summary>
        private Dictionary<int, bool[]> HydroPressureSide { get; set; }

        /// <summary>
        /// The positive hydro pressure.
        /// </summary>
        private Dictionary<int, bool> PositiveHydroPressure { get; set; }

        /// <summary>
        /// Gets the number of nodes.
        /// </summary>
        /// <param name="eltyp">The element type.</param>
        /// <returns>The number of nodes for the specific element type.</returns>
        public static int GetNumberOfNodes(int eltyp)
        {
            // Casts the raw type code to ElementType. These counts match the highest position in
            // each face table plus one: 19 → 20 for IHEX, 14 → 15 for IPRI, 9 → 10 for ITET. Any
            // other code gives 0.
            switch ((ElementType)eltyp)
            {
                case ElementType.IHEX:
                   return(20);
                case ElementType.LHEX:
                    return 8;
                case ElementType.IPRI:
                    return(15);
                case ElementType.ITET:
                    return 10;
                case ElementType.TPRI:
                    return 6;
                case ElementType.TETR:
                    return 4;
            default:
                    return 0;
            }
        }

        /// <summary>
        /// Adds hydro pressure conditions to a solid element.
        /// </summary>
        /// <param name="llc">The load load case number.</param>
        /// <param name="side">The side.</param>
        /// <param name="load">The load.</param>
        
        public override void AddDummyHydroPressure(int llc, int side, double load)
        {
            // sstr stays null for element types outside the six solids, and the method then
            // returns without changing anything.
            string sstr = null;

            switch (ElementType)
            {
                // The side code is read as decimal digits, zero-padded to the face count: six for
                // hexahedra, five for prisms, four for tetrahedra. Digit i flags row i of the face
                // table. For example, side 101 on a hexahedron becomes "000101", which flags faces
                // 3 and 5.
                case ElementType.IHEX:
                case ElementType.LHEX:
                    sstr = side.ToString("000000");
                    break;
                case ElementType.IPRI:
                case ElementType.TPRI:
                    sstr = side.ToString("00000");
                    break;
                case ElementType.ITET:
                case ElementType.TETR:
                    sstr = side.ToString("0000");
                    break;
                default:
                    break;
            }
            if (sstr==null)
            { return;}
            var hydroArray = new bool[sstr.Length];
            // Any digit other than '0' counts as a flag, not just '1'.
            for (var i = 0; i < sstr.Length; i++) { hydroArray[i] = (sstr[i] != '0'); }

            // Repeat calls for the same load case OR the new flags into the stored ones, so faces
            // accumulate. Adding "000101" and then "100000" leaves faces 0, 3 and 5 flagged.
            if (HydroPressureSide.TryGetValue(llc, out var value))
            {
                for (int i = 0; i < value.Length; i++)
                {
                    hydroArray[i] = value[i] || hydroArray[i];
                }
            }

            HydroPressureSide[llc] = hydroArray;
            // The sign is replaced on every call, so only the latest load counts. A zero load
            // counts as not positive.
            PositiveHydroPressure[llc] = load > 0.0;
        }

        /// <summary>
        /// Returns the mass matrix with a given parent.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="crossSection">The cross section.</param>
        /// <returns>A MassMatrix object containing the total mass of a given solid element.</returns>
        public override MassMatrix GetMassMatrix(SuperElement parent, Plane? crossSection, double? inputDensity = null)
        {
            // The element's surface triangles and the node points taken from the parent form the
            // mesh that the volume integrator works on.
            var triArray = GetTriangleArray();

            var points = GetPoints(parent);
            var mesh = new TriangularMesh3D(points, triArray);
            var mat = Material;

            // An explicit density overrides the material's density. Material is only read when
            // inputDensity is null.
            var density = inputDensity ?? mat.Density;

            var volIntegrator = new VolumeIntegrator(mesh);
            var options = new VolumeIntegrationOptions()
            {
                CalculateMass = true,
                CenterOfIntegration = Point3D.Origin,
                Density = density
            };
          

            // A cross section reaches the integrator as an oriented plane built from its position
            // and normal. Without one, null is passed.
            OrientedPlane op = null;
            if (crossSection != null)
                op = new OrientedPlane(crossSection.Value.Position, crossSection.Value.Normal);

            // Inertia comes back about the origin, because CenterOfIntegration is set to
            // Point3D.Origin in the options.
            var iRes = volIntegrator.Integrate(op, options);
            // The centre of volume is used as the mass position only when the mass is nonzero.
            // Otherwise the origin is used.
            var Mass = iRes.Mass != 0 ? iRes.CenterOfVolume : Point3D.Origin;
            // The three diagonal and three upper off-diagonal entries of the integrator's tensor
            // are copied as they are, with no change of sign.
            var m = new MassMatrix(iRes.Mass, Mass, 0, 0, 0, 0, 0, 0)
            {
                Ix = iRes.MomentOfInertia[0, 0],
                Iy = iRes.MomentOfInertia[1, 1],
                Iz = iRes.MomentOfInertia[2, 2],

                Ixy = iRes.MomentOfInertia[0, 1],
                Ixz = iRes.MomentOfInertia[0, 2],
                Iyz = iRes.MomentOfInertia[1, 2]
            };
            return m;
        }

        /// <summary>
        /// Gets the hydro pressure side normals.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="llc">The llc.</param>
        /// <param name="centers">The centers.</param>
        /// <param name="normals">The normals.</param>
        public override void GetHydroPressureSideNormals(SuperElement parent, int llc, out Point3D[] centers, out Vector3D[] normals)
        {
            // The indexer throws KeyNotFoundException for a load case that was never added.
            // GetTriangles and GetFaces instead fall back to all faces in that case.
            var hydroPressureSide = HydroPressureSide[llc];

            var faceArray = GetFaceArray();

            var posHydroPressure = PositiveHydroPressure[llc];

            var cs = new List<Point3D>();
            var ns = new List<Vector3D>();

            // Index j of the flag array is a row of the face table.
            for (var j = 0; j < hydroPressureSide.Length; j++)
            {
                if (!hydroPressureSide[j])
                    continue;

                var nodesOnSide = new List<int>();

                // GetUpperBound(1) is the last column index. Entries of -1 pad the shorter prism
                // cap rows and are skipped.
                for (var i = 0; i <= faceArray.GetUpperBound(1); i++)
                {
                    if (faceArray[j, i] >= 0)
                    {
                        nodesOnSide.Add(faceArray[j, i]);
                    }
                }

                var points = GetPoints(parent, nodesOnSide);

                cs.Add(points.GetCenter());
                var n = points.GetNormal();
                // A positive load reverses the face normal. Centres and normals are added in
                // pairs, one pair per flagged face, so the two output arrays stay aligned.
                ns.Add(posHydroPressure ? -n : n);
            }
            centers = cs.ToArray();
            normals = ns.ToArray();
        }

        /// <summary>
        /// Gets the center points.
        /// </summary>
        /// <param name="parent">The parent super element of the element.</param>
        /// <param name="llc">The load case.</param>
        /// <returns>The center points of the hydro pressure sides.</returns>
        public override Point3D[] GetCenterPoints(SuperElement parent, int llc)
        {
            // Only the centres are kept. An unknown load case throws, as it does in
            // GetHydroPressureSideNormals.
            GetHydroPressureSideNormals(parent, llc, out Point3D[] centers, out Vector3D[] _);
            return centers;
        }

        /// <summary>
        /// Gets the triangles.
        /// </summary>
        /// <param name="llc">The load case.</param>
        /// <returns>The node indices of the triangles.</returns>
        public override int[] GetTriangles(int llc)
        {
            var triangles = new List<int>();
            // When the load case is absent, hydroPressureSide stays null, no face is skipped, and
            // every face is triangulated.
            HydroPressureSide.TryGetValue(llc, out var hydroPressureSide);
            var faceArray = GetFaceArray();

            for (int j = 0; j <= faceArray.GetUpperBound(0); j++)
            {
                if ((hydroPressureSide != null) && (!hydroPressureSide[j]))
                    continue;

                var cornerNodes = new List<int>();

                for (int i = 0; i <= faceArray.GetUpperBound(1); i++)
                {
                    if (faceArray[j, i] >= 0)
                        cornerNodes.Add(faceArray[j, i]);
                }

                // Triangles are collected as local positions and converted to node indices once,
                // at the end.
                cornerNodes.TriangulatePolygon(triangles, true);
            }
            return ToNodeIndices(triangles);
        }

        /// <summary>
        /// Gets the faces.
        /// </summary>
        /// <param name="llc">The load case.</param>
        /// <returns>A collection of faces.</returns>
        public IList<int[]> GetFaces(int llc)
        {
            // Convenience overload that fills a new list and returns it.
            var faces = new List<int[]>();
            GetFaces(llc, faces);
            return faces;
        }

        /// <summary>
        /// Gets the faces.
        /// </summary>
        /// <param name="llc">The load case.</param>
        /// <param name="faces">A collection of faces.</param>
        public override void GetFaces(int llc, IList<int[]> faces)
        {
            // The caller's list is cleared first, so afterwards it holds only this element's
            // faces.
            faces.Clear();
            HydroPressureSide.TryGetValue(llc, out var hydroPressureSide);

            var faceArray = GetFaceArray();

            for (var j = 0; j < faceArray.GetLength(0); j++)
            {
                if ((hydroPressureSide != null) && (!hydroPressureSide[j]))
                    continue;

                var face = new List<int>();
                for (var i = 0; i < faceArray.GetLength(1); i++)
                {
                    // Drops the -1 padding. For example, the TPRI bottom row {2, 1, 0, -1} gives a
                    // three-node face.
                    if (faceArray[j, i] != -1)
                        face.Add(faceArray[j, i]);
                }
                // Each face is stored as its own array of node indices.
                faces.Add(ToNodeIndices(face));
            }
        }

        /// <summary>
        /// Check if it is contained in a load case.
        /// </summary>
        /// <param name="llc">The load case to check.</param>
        /// <returns>Returns a value indicating whether a the load case is present.</returns>
        public override bool IsContainedInLoadCase(int llc)
        {
            // Membership is judged by PositiveHydroPressure. AddDummyHydroPressure sets it in the
            // same call as HydroPressureSide, so both hold the same keys.
            return PositiveHydroPressure.ContainsKey(llc);
        }

        /// <summary>
        /// Gets the face array.
        /// </summary>
        /// <returns>The face array.</returns>
        protected override int[,] GetFaceArray()
        {
            // Returns null for any other type. The methods in this class use the result directly,
            // so the element must be one of the six solid types.
            switch (ElementType)
            {
                case ElementType.IHEX:
                    return IsoparametricHexahedronFaces;
                case ElementType.LHEX:
                    return LinearHexahedronFaces;
                case ElementType.IPRI:
                    return IsoparametricPrismFaces;
                case ElementType.TPRI:
                    return TriangularPrismFaces;
                case ElementType.ITET:
                    return IsoparametricTetrahedronFaces;
                case ElementType.TETR:
                    return TetraederFaces;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gets the line array.
        /// </summary>
        /// <returns>The line array.</returns>
        protected override int[,] GetLineArray()
        {
            // Picks the edge table by type, returning null for any other type, like GetFaceArray.
            switch (ElementType)
            {
                case ElementType.IHEX:
                    return IsoparametricHexahedronLines;
                case ElementType.LHEX:
                    return LinearHexahedronLines;
                case ElementType.IPRI:
                    return IsoparametricPrismLines;
                case ElementType.TPRI:
                    return TriangularPrismLines;
                case ElementType.ITET:
                    return IsoparametricTetrahedronLines;
                case ElementType.TETR:
                    return TetraederLines;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gets the hydro pressure arrows.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="lc">The load case.</param>
        /// <returns>The hydro pressure arrows.</returns>
        public override IList<Ray3D> GetHydroPressureArrows(SuperElement parent, int lc)
        {
            // Load case 0 skips the membership check. Either way, the lookup below returns null
            // unless flags were stored for that case.
            if (lc != 0 && !IsContainedInLoadCase(lc))
                return null;

            if (!HydroPressureSide.TryGetValue(lc, out var sides))
                return null;

            var faceArray = GetFaceArray();
            var result = new List<Ray3D>();

            for (var side = 0; side < faceArray.GetUpperBound(0) + 1; side++)
            {
                if (!sides[side])
                    continue;
                
                var nodeIndices = new List<int>();

                for (var node = 0; node < faceArray.GetUpperBound(1) + 1; node++)
             
                {
                    if (faceArray[side, node] != -1)
                        nodeIndices.Add(ToNodeIndex(faceArray[side, node]));
                }

                var points = parent.GetNodePoints(nodeIndices);
                var center = points.GetCenter();
                // The arrow starts at the face centre with a unit normal. Unlike
                // GetHydroPressureSideNormals, it is not reversed for a positive load.
                var normal = points.GetNormal().Normalized();

                result.Add(new Ray3D(center, normal));
            }

            return result;
        }
    }

}
