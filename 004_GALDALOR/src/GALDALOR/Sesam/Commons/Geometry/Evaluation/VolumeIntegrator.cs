/*
 * Computes volume, centre of volume, cut-plane area and its centroid, second moment of area, mass
 * and inertia of a triangle mesh, either whole or only the part on one side of an oriented plane.
 * Each triangle, or each piece left after splitting it by the plane, forms a tetrahedron with one
 * shared apex, and the tetrahedra's signed volumes and moments are summed. Integrate either runs
 * one sequential pass over all triangles or a Parallel.For over contiguous triangle ranges. Both
 * paths call IntegratePart, which returns raw first moments, and then divide those by volume or
 * area. The lazily filled bounds cache is the only field written after construction.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OBBEBEX.One.Geometry;

namespace GALDALOR.Sesam.Commons.Geometry.Evaluation
{
    /// <summary>
    /// Class that calculates volume properties. Thread-safe.
    /// </summary>
    public class VolumeIntegrator : IVolumeIntegrator
    {
        /// <summary>
        /// Creates a new instance of <see cref="VolumeIntegrator"/> from triangulation. Overload used 
        /// when mesh is built from triangulation
        /// </summary>
        /// <param name="triangulation">The triangulation.</param>
        /// <param name="parallelize">If true, the integrator will parallelize the integration.</param>
        public VolumeIntegrator(Triangulation triangulation, bool parallelize) : this(triangulation.Mesh, parallelize) {
            // Tags are set only through this constructor; with the mesh-only constructor
            // TriangleTags stays null and every logged TriangleResult gets a null tag. Tags are
            // looked up by original triangle index, so the list needs an entry for each triangle
            // when triangle logging is on.
            TriangleTags = triangulation.TriangleTags;
        }
        /// <summary>
        /// Cache for GetBounds, where Rect3D.Empty means not yet computed; a mesh whose own bounds
        /// come back empty is therefore measured again on every call.
        /// </summary>
        private Rect3D bounds = Rect3D.Empty;

        /// <summary>
        /// Creates a new instance of <see cref="VolumeIntegrator"/>.
        /// </summary>
        /// <param name="mesh">The triangular mesh.</param>
        /// <param name="parallelize">If true, the integrator will parallelize the integration.</param>
        public VolumeIntegrator(TriangularMesh3D mesh, bool parallelize = false) {
            // Mesh is assigned here and nowhere else in this class.
            Mesh = mesh ?? throw new ArgumentNullException("mesh");
            Parallelize = parallelize;
        }

        /// <summary>
        /// The geometry that is integrated.
        /// </summary>
        public TriangularMesh3D Mesh { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the integrator should parallelize the calculation.
        /// </summary>
        public bool Parallelize { get; private set; }
        
        /// <summary>
        /// Gets the list of triangle tags that are added from parent in case VolumeIntegrator is based on Triangulation.
        /// </summary>
        public IList<object> TriangleTags { get; private set; }
        
        /// <summary>
        /// Computes the mesh bounds on first use and returns the cached value afterwards;
        /// IntegratePart uses them to scale the tolerance for deciding whether the centre of
        /// integration lies on the plane.
        /// </summary>
        public Rect3D GetBounds() {
            if (bounds.IsEmpty) {
                bounds = Mesh.GetBounds();
            }
            return bounds;
        }

        #region Integration

        /// <summary>
        /// Integrates the region below the given oriented plane.
        /// </summary>
        /// <param name="plane">The plane.</param>
        /// <param name="options">The options.</param>
        /// <returns></returns>
        public VolumeIntegrationResult Integrate(OrientedPlane plane, VolumeIntegrationOptions options) {
            // Both branches end with normalized centres. The sequential path divides one part's
            // raw moments itself, while the parallel path leaves that to AggregateResult after
            // summing the per-processor parts.
            if (!Parallelize) {
                return IntegrateSequential(plane, options);
            }
            else {
                return IntegrateParallel(plane, options);
            }
        }

        private VolumeIntegrationResult IntegrateSequential(OrientedPlane plane, VolumeIntegrationOptions options) {
            // The triangle count comes from the index array at three indices per triangle, so
            // integer division ignores a trailing incomplete triple.
            int nTriangles = Mesh.TriangleIndices.Length / 3;

            // IntegratePart returns first moments in CenterOfVolume and CenterOfArea, not centres,
            // so they are divided below.
            VolumeIntegrationResult result = IntegratePart(plane, options, 0, nTriangles);

            double A = result.Area;
            double V = result.Volume;
            // Dividing the volume moment by the volume gives the centroid: a moment of (2, 4, 6)
            // with volume 2 gives (1, 2, 3). A zero volume or area yields Point3D.Undefined
            // instead of dividing by zero.
            result.CenterOfVolume = V != 0 ? new Point3D(result.CenterOfVolume.X / V, result.CenterOfVolume.Y / V, result.CenterOfVolume.Z / V) : Point3D.Undefined;
            result.CenterOfArea = A != 0 ? new Point3D(result.CenterOfArea.X / A, result.CenterOfArea.Y / A, result.CenterOfArea.Z / A) : Point3D.Undefined;
            return result;
        }

        private VolumeIntegrationResult IntegrateParallel(OrientedPlane plane, VolumeIntegrationOptions options) {
            // One bucket per logical processor; each Parallel.For iteration writes only its own
            // slot of partResults.
            var nBuckets = Environment.ProcessorCount;
            var partResults = new VolumeIntegrationResult[nBuckets];

            int N = Mesh.TriangleCount();

            // The remainder triangles go one each to the first buckets. Example: N = 10 over 4
            // buckets gives extraTriangles = 2 and trianglesPerPart = 2, so the ranges are [0,3),
            // [3,6), [6,8) and [8,10), which are contiguous and cover every triangle once. With
            // fewer triangles than buckets, some buckets get empty ranges and return zero sums.
            int extraTriangles = N % nBuckets;
            int trianglesPerPart = N / nBuckets;
            Parallel.For(0, nBuckets, (i) => {
                int nTriangles;
                int firstTriangleInclusive;

                if (i < extraTriangles) {
                    nTriangles = trianglesPerPart + 1;
                    firstTriangleInclusive = i * nTriangles;
                }
                else {
                    nTriangles = trianglesPerPart;
                    // Buckets past the remainder start after the i buckets before them: i *
                    // trianglesPerPart, plus one extra triangle for each of the first
                    // extraTriangles buckets.
                    firstTriangleInclusive = i * trianglesPerPart + extraTriangles;
                }

                int lastTriangleExclusive = firstTriangleInclusive + nTriangles;

                partResults[i] = IntegratePart(plane, options, firstTriangleInclusive, lastTriangleExclusive);
            });

            // Exceptions thrown by IntegratePart inside Parallel.For, such as the option checks,
            // reach the caller wrapped in an AggregateException rather than as the
            // ArgumentException itself.
            return AggregateResult(options, partResults);
        }

        /// <summary>
        /// Sums the parts' raw moments, areas, masses, inertia components, logged triangles and
        /// bounds, then normalizes the centres once using the totals; summing raw moments weights
        /// each part by its own volume or area without extra bookkeeping.
        /// </summary>
        private VolumeIntegrationResult AggregateResult(VolumeIntegrationOptions options, VolumeIntegrationResult[] partResults) {
            double xIa = 0;
            double yIa = 0;
            double zIa = 0;

            double xA = 0;
            double yA = 0;
            double zA = 0;

            double Ixx = 0;
            double Iyy = 0;
            double Izz = 0;
            double Ixy = 0;
            double Ixz = 0;
            double Iyz = 0;


            double I0 = 0;
            double I1 = 0;
            double I12 = 0;

            double[,] secondMomentOfAreaMatrix = new double[2, 2];
            double[,] momentOfInertiaMatrix = new double[3, 3];

            var calculateSecondMoment = options.CalculateSecondMoment;
            var calculateMass = options.CalculateMass;
            var calculateArea = options.CalculateArea;
            var logTriangles = options.LogTriangleResults;
            var tris = new List<VolumeIntegrationResult.TriangleResult>();

            Rect3D boundsOfIntegratedVolume = Rect3D.Empty;
            bool calculateBoundsOfIntegratedVolume = options.CalculateBoundsOfIntegratedVolume;

            Rectangle boundsOfPlaneIntersection = Rectangle.Empty;
            bool calculateBoundsOfPlaneIntersection = options.CalculateBoundsOfPlaneIntersection;

            int nBuckets = partResults.Length;
            for (int i = 0; i < nBuckets; i++) {
                var r = partResults[i];
                double Vol = r.Volume;
                // Part results hold unnormalized moments here; an undefined point is skipped and
                // not added to the sums.
                if (!Point3D.IsUndefined(r.CenterOfVolume)) {
                    xIa += r.CenterOfVolume.X;
                    yIa += r.CenterOfVolume.Y;
                    zIa += r.CenterOfVolume.Z;
                }

                I0 += Vol;

                if (calculateArea) {
                    var A = r.Area;
                    if (!Point3D.IsUndefined(r.CenterOfArea)) {
                        xA += r.CenterOfArea.X;
                        yA += r.CenterOfArea.Y;
                        zA += r.CenterOfArea.Z;
                    }
                    I1 += A;
                }

                // Mass is summed whether or not CalculateMass is set; parts that skipped mass
                // leave it at zero.
                I12 += r.Mass;

                if (calculateSecondMoment) {
                    // Only the upper triangle of the 2x2 matrix is summed; the lower-left entry is
                    // mirrored once after the loop.
                    secondMomentOfAreaMatrix[0, 0] += r.SecondMomentOfArea[0, 0];
                    secondMomentOfAreaMatrix[0, 1] += r.SecondMomentOfArea[0, 1];
                    secondMomentOfAreaMatrix[1, 1] += r.SecondMomentOfArea[1, 1];
                }

                if (calculateMass) {
                    Ixx += r.Ix;
                    Iyy += r.Iy;
                    Izz += r.Iz;
                    Ixy += r.Ixy;
                    Ixz += r.Ixz;
                    Iyz += r.Iyz;

                }

                if (logTriangles) {
                    tris.AddRange(r.TriangleResults);
                }

                if (calculateBoundsOfIntegratedVolume) {
                    // Union grows the running box in place through the ref argument.
                    Rect3D.Union(ref boundsOfIntegratedVolume, r.BoundsOfIntegratedVolume);
                }

                if (calculateBoundsOfPlaneIntersection) {
                    Rectangle.Union(ref boundsOfPlaneIntersection, r.BoundsOfPlaneIntersection);
                }
            }

            if (calculateSecondMoment) {
                secondMomentOfAreaMatrix[1, 0] = secondMomentOfAreaMatrix[0, 1];
            }

            // A total volume of zero gives an undefined centre of volume.
            var cv = I0 != 0 ? new Point3D(xIa / I0, yIa / I0, zIa / I0) : Point3D.Undefined;
            if (calculateArea) {
                // A zero total area sets each coordinate of the area centre to NaN.
                if (I1 == 0) {
                    xA = yA = zA = double.NaN;
                }
                else {
                    xA /= I1;
                    yA /= I1;
                    zA /= I1;
                }
            }

            if (calculateMass) {
                // The inertia tensor is symmetric, so each off-diagonal sum fills both mirrored
                // entries.
                momentOfInertiaMatrix[0, 0] = Ixx;
                momentOfInertiaMatrix[1, 1] = Iyy;
                momentOfInertiaMatrix[2, 2] = Izz;

                momentOfInertiaMatrix[1, 0] = momentOfInertiaMatrix[0, 1] = Ixy;
                momentOfInertiaMatrix[2, 0] = momentOfInertiaMatrix[0, 2] = Ixz;
                momentOfInertiaMatrix[2, 1] = momentOfInertiaMatrix[1, 2] = Iyz;
            }

            VolumeIntegrationResult r2 = new VolumeIntegrationResult(options.CenterOfIntegration) {
                Area = I1,
                CenterOfVolume = cv,
                CenterOfArea = new Point3D(xA, yA, zA),
                SecondMomentOfArea = secondMomentOfAreaMatrix,
                Volume = I0,
                MomentOfInertia = momentOfInertiaMatrix,
                Mass = I12,
                BoundsOfIntegratedVolume = boundsOfIntegratedVolume,
                BoundsOfPlaneIntersection = boundsOfPlaneIntersection,
            };

            if (logTriangles) {
                r2.TriangleResults.AddRange(tris);
            }

            return r2;
        }

        /// <summary>
        /// Integrates the triangles in [firstTriangleInclusive, lastTriangleExclusive) and returns
        /// sums rather than averages: CenterOfVolume holds the first moment of volume and
        /// CenterOfArea the first moment of cut area, which the callers divide by Volume and Area.
        /// Its accumulators and split context are locals, so each call, including each parallel
        /// bucket, has its own.
        /// </summary>
        private VolumeIntegrationResult IntegratePart(OrientedPlane plane, VolumeIntegrationOptions options, int firstTriangleInclusive, int lastTriangleExclusive) {
            #region Check input
            if (Mesh == null)
                throw new InvalidOperationException("Mesh is not specified.");
            #endregion

            Rect3D boundsOfIntegratedVolume = Rect3D.Empty;
            Rectangle boundsOfPlaneIntersection = Rectangle.Empty;

            // Without a plane the identity is used, so bounds stay in mesh coordinates; with a
            // plane every bounded point is mapped through InputToGlobal.
            Matrix3D planeTransform = plane != null ? plane.InputToGlobal : Matrix3D.Identity;
            #region Get options
            var logTriangles = options.LogTriangleResults;
            var density = options.Density;

            var targetMesh = Mesh;
            Point3D origo = options.CenterOfIntegration;
            // TetrahedronHelper's moments are about the global origin, so the corners are passed
            // moved by -origo to give the moments about the centre of integration.
            Vector3D origoOffset = (Vector3D)origo;
            var calculateArea = options.CalculateArea;
            var calculateSecondMoment = options.CalculateSecondMoment;
            var calculateMass = options.CalculateMass;
            var calculateBoundsOfIntegratedVolume = options.CalculateBoundsOfIntegratedVolume;
            var calculateBoundsOfPlaneIntersection = options.CalculateBoundsOfPlaneIntersection;
            // Thickness correction needs both the option and per-corner thickness data on the
            // mesh; without NodeThickness it is off.
            var correctForShellThickness = options.CorrectForSurfaceThickness && Mesh.NodeThickness != null;

            // All option checks run before any triangle is visited, so bad options fail even for
            // an empty range. The centre must be defined for second moments and inertia, and the
            // density must not be NaN for mass.
            if (calculateSecondMoment && Point3D.IsUndefined(options.CenterOfIntegration)) {
                throw new ArgumentException("Center of moments is not specified. It must be specified in order to calculate second moment of area");
            }
            if (calculateMass && Point3D.IsUndefined(options.CenterOfIntegration)) {
                throw new ArgumentException("Center of moments is not specified. It must be specified in order to calculate the moment of inertia");
            }
            if (calculateMass && double.IsNaN(options.Density)) {
                throw new ArgumentException("Density is not specified. It must be specified in order to calculate the moment of inertia");
            }
            #endregion

            #region Prepare result
            // areaInside and xA..zA collect the cut area and its first moment, Ia..Ic the first
            // moment of volume, Id the mass, and Ix..Iyz the inertia components about the centre
            // of integration.
            double areaInside = 0;
            double xA = 0;
            double yA = 0;
            double zA = 0;

            double Ia = 0;
            double Ib = 0;
            double Ic = 0;
            double Id = 0;

            double Ix = 0;
            double Iy = 0;
            double Iz = 0;
            double Ixy = 0;
            double Ixz = 0;
            double Iyz = 0;

            double[,] secondMomentOfAreaMatrix = new double[2, 2];
            double[,] momentOfInertiaMatrix = new double[3, 3];
            #endregion

            Vector3D planeNormal = Vector3D.Undefined;
            Point3D integrationPoint;
            Point3D rotOrigo = Point3D.Undefined;
            #region Determine points
            if (plane != null) {
                planeNormal = plane.Normal;
                // The normal must have unit length within 1e-12 on its squared length, because it
                // is used directly as a projection direction for cut areas and for rotOrigo.
                if (Math.Abs(planeNormal.LengthSquared - 1) > 1e-12) {
                    throw new ArgumentException("Plane normal is not normalized.");
                }
                Rect3D b = GetBounds();
                // The on-plane tolerance scales with the largest side of the mesh bounds: a mesh
                // 200 units across gets 1e-8 * 200 = 2e-6.
                double diag = Math.Max(b.SizeX, Math.Max(b.SizeY, b.SizeZ));
                if (plane.Plane.IsPointInPlane(origo, 1e-8 * diag)) {
                    // When the centre of integration lies on the plane, it serves both as apex and
                    // as second-moment origin. Any apex inside the plane gives zero volume to
                    // tetrahedra over the missing cut face, so the cap needs no triangles of its
                    // own.
                    integrationPoint = rotOrigo = origo;
                }
                else {
                    // Otherwise the plane position is the apex, and rotOrigo is the centre
                    // projected onto the plane along the normal. Example: centre (0,0,0), plane
                    // position (3,1,5), normal (0,0,1): the dot product is 5, so rotOrigo is
                    // (0,0,5).
                    integrationPoint = plane.Position;

                    if (calculateSecondMoment) {
                        rotOrigo = origo + Vector3D.DotProduct(planeNormal, integrationPoint - origo) * planeNormal;
                    }
                }
            }
            else {
                // Without a plane the centre itself is the apex; for a closed, consistently wound
                // surface the summed signed volume does not depend on where the apex is.
                integrationPoint = origo;
            }
            double x = integrationPoint.X;
            double y = integrationPoint.Y;
            double z = integrationPoint.Z;
            #endregion

            #region Do integration
            double sum = 0, v1x, v1y, v1z, v2x, v2y, v2z, v3x, v3y, v3z, detJ, xMid, yMid, zMid;
            // tio walks TriangleIndices three entries per triangle, starting at the first triangle
            // of this range.
            int tio = firstTriangleInclusive * 3;

            #region Localize references
            var positions = targetMesh.Positions;
            var triangles = targetMesh.TriangleIndices;
            var thickness = targetMesh.NodeThickness;
            var triangleResults = logTriangles ? new List<VolumeIntegrationResult.TriangleResult>() : null;
            Point3D[] splitSegments = null;
            // One split context serves every triangle of the range; its corner fields are
            // overwritten in each iteration before PlaneSplit reads them.
            var splitContext = new TriangleHelper.PlaneSplitContext(planeNormal, new Point3D(x, y, z));
            #endregion

            for (int t = firstTriangleInclusive; t < lastTriangleExclusive; t++) {
                Point3D[] splitTriangles = null;
                int nSplitTriangles;
                int nFractions = 0;
                Point3D p1, p2, p3;
                double t1 = 0, t2 = 0, t3 = 0;
                // trianglePtr keeps the triangle's first index slot before tio advances, and
                // NodeThickness is read at that slot. Thickness is therefore stored per triangle
                // corner, parallel to TriangleIndices, not per position.
                int trianglePtr = tio;
                if (correctForShellThickness) {
                    t1 = thickness[trianglePtr];
                    t2 = thickness[trianglePtr + 1];
                    t3 = thickness[trianglePtr + 2];
                }
                if (plane != null) {
                    p1 = positions[triangles[tio++]];
                    p2 = positions[triangles[tio++]];
                    p3 = positions[triangles[tio++]];

                    splitContext.p0x = p1.X;
                    splitContext.p0y = p1.Y;
                    splitContext.p0z = p1.Z;
                    splitContext.p1x = p2.X;
                    splitContext.p1y = p2.Y;
                    splitContext.p1z = p2.Z;
                    splitContext.p2x = p3.X;
                    splitContext.p2y = p3.Y;
                    splitContext.p2z = p3.Z;
                    // PlaneSplit returns how many triangle pieces are kept. A count of zero skips
                    // both volume branches below, so that triangle adds no volume, mass or moment,
                    // though its cut segment can still add area.
                    nSplitTriangles = TriangleHelper.PlaneSplit(splitContext);

                    var split = splitContext.Result;
                    // If the split leaves the triangle unchanged, the original corners and
                    // thicknesses are kept.
                    if (split.IsTriangleChanged) {
                        splitTriangles = split.GetSplitTrianglesFast(splitContext, nSplitTriangles);
                        // A single piece replaces the corners, so the single-piece branch below
                        // treats it like an unsplit triangle; several pieces go to the loop
                        // further down.
                        if (nSplitTriangles == 1) {
                            p1 = splitTriangles[0];
                            p2 = splitTriangles[1];
                            p3 = splitTriangles[2];

                            // Correct quadrature thickness to follow triangle splitting
                            if (correctForShellThickness) {
                                // Thicknesses are mapped from the original corners to the piece's
                                // corners so the shell correction follows the clipped triangle.
                                var threePoints = split.GetNodeValues(thickness[trianglePtr], thickness[trianglePtr + 1], thickness[trianglePtr + 2]);
                                t1 = threePoints[0];
                                t2 = threePoints[1];
                                t3 = threePoints[2];
                            }
                        }
                    }

                    // nFractions stays zero unless area or second moment is requested and is reset
                    // for every triangle, so splitSegments is read only when this triangle
                    // produced new segments.
                    if (calculateArea || calculateSecondMoment) {
                        nFractions = split.NumberOfSegmentFractions;
                        if (nFractions > 0) {
                            splitSegments = split.GetSplitSegmentsFast(splitContext);
                        }
                    }
                }
                else {
                    p1 = positions[triangles[tio++]];
                    p2 = positions[triangles[tio++]];
                    p3 = positions[triangles[tio++]];

                    // Without a plane every triangle counts whole, as one piece.
                    nSplitTriangles = 1;
                }

                // Single-piece branch: an unsplit triangle, a one-piece clip, or any triangle when
                // there is no plane.
                if (nSplitTriangles == 1) {
                    if (calculateBoundsOfIntegratedVolume) {
                        Rect3D.Union(ref boundsOfIntegratedVolume, planeTransform.Transform(p1));
                        Rect3D.Union(ref boundsOfIntegratedVolume, planeTransform.Transform(p2));
                        Rect3D.Union(ref boundsOfIntegratedVolume, planeTransform.Transform(p3));
                    }

                    if (calculateBoundsOfPlaneIntersection) {
                        var p1g = planeTransform.Transform(p1);
                        var p2g = planeTransform.Transform(p2);
                        var p3g = planeTransform.Transform(p3);

                        // A corner counts as lying in the cut when its transformed Z is within
                        // 1e-8 of zero; only such corners extend the 2D intersection bounds, using
                        // their transformed X and Y.
                        if (Math.Abs(p1g.Z) < 1e-8) {
                            Rectangle.Union(ref boundsOfPlaneIntersection, new Point(p1g.X, p1g.Y));
                        }
                        if (Math.Abs(p2g.Z) < 1e-8) {
                            Rectangle.Union(ref boundsOfPlaneIntersection, new Point(p2g.X, p2g.Y));
                        }
                        if (Math.Abs(p3g.Z) < 1e-8) {
                            Rectangle.Union(ref boundsOfPlaneIntersection, new Point(p3g.X, p3g.Y));
                        }
                    }

                    // P1
                    v1x = p1.X - x;
                    // Corner vectors are taken relative to the apex at the integration point.
                    v1y = p1.Y - y;
                    v1z = p1.Z - z;

                    // P2
                    v2x = p2.X - x;
                    v2y = p2.Y - y;
                    v2z = p2.Z - z;

                    // P3
                    v3x = p3.X - x;
                    v3y = p3.Y - y;
                    v3z = p3.Z - z;

                    // Det
                    detJ = (v1z * (v2x * v3y - v2y * v3x)
                                 + v1y * (v2z * v3x - v2x * v3z)
                                 + v1x * (v2y * v3z - v2z * v3y));
                    // detJ is the triple product v1·(v2×v3), and one sixth of it is the signed
                    // tetrahedron volume, whose sign follows the triangle winding. Example:
                    // corners (1,0,0), (0,1,0), (0,0,1) with the apex at the origin give a triple
                    // product of 1 and a volume of 1/6.
                    detJ *= 1 / 6.0;
                    sum += detJ;

                    // A tetrahedron's centroid is the mean of its four corners, the three triangle
                    // corners plus the apex; weighting it by detJ builds the first moment that is
                    // later divided by the total volume.
                    xMid = (p1.X + p2.X + p3.X + x) / 4.0;
                    yMid = (p1.Y + p2.Y + p3.Y + y) / 4.0;
                    zMid = (p1.Z + p2.Z + p3.Z + z) / 4.00;

                    Ia += xMid * detJ;
                    Ib += yMid * detJ;
                    Ic += zMid * detJ;

                    if (logTriangles) {
                        // Tags are looked up by the original triangle index t, so every piece of a
                        // split triangle carries its parent's tag.
                        object tag = TriangleTags != null ? TriangleTags[t] : null;
                        Point3D center = new Point3D(xMid, yMid, zMid);

                        triangleResults.Add(new VolumeIntegrationResult.TriangleResult(p1, p2, p3, center, tag, detJ));
                    }

                    if (calculateMass) {
                        // Mass is signed volume times density; the inertia terms are also weighted
                        // by density and use corners shifted by the centre of integration.
                        double m = detJ * density;
                        Id += m;
                        Ix += density * TetrahedronHelper.Ixx(p1 - origoOffset, p2 - origoOffset, p3 - origoOffset, integrationPoint - origoOffset);
                        Iy += density * TetrahedronHelper.Iyy(p1 - origoOffset, p2 - origoOffset, p3 - origoOffset, integrationPoint - origoOffset);
                        Iz += density * TetrahedronHelper.Izz(p1 - origoOffset, p2 - origoOffset, p3 - origoOffset, integrationPoint - origoOffset);
                        Ixy += density * TetrahedronHelper.Ixy(p1 - origoOffset, p2 - origoOffset, p3 - origoOffset, integrationPoint - origoOffset);
                        Ixz += density * TetrahedronHelper.Ixz(p1 - origoOffset, p2 - origoOffset, p3 - origoOffset, integrationPoint - origoOffset);
                        Iyz += density * TetrahedronHelper.Iyz(p1 - origoOffset, p2 - origoOffset, p3 - origoOffset, integrationPoint - origoOffset);
                    }

                    if (correctForShellThickness) {
                        Vector3D normal = Vector3D.CrossProduct(p2 - p1, p3 - p1);
                        // Zero-area or NaN cross products skip the correction, which also avoids
                        // normalizing a zero vector.
                        if (!double.IsNaN(normal.Length) && normal.Length > 0) {
                            // The area is half the cross-product length;
                            // CorrectOppositeSideOfSurface flips its sign, so the thickness volume
                            // and moments are subtracted instead of added.
                            var area = (options.CorrectOppositeSideOfSurface ? -1 : 1) * 0.5 * normal.Length;
                            normal = normal.Normalized();

                            #region Tri-6
                            {
                                // This term is including the effect on the volume due to the shell thickness in exact way (if area of shell element is correct).
                                var t12 = (t1 * t1 + t2 * t2 + t3 * t3 + t1 * t2 + t1 * t3 + t2 * t3);
                                var t12Dn = (2 * (2 * t1 + t2 + t3));
                                var t12Dm = (2 * (t1 + 2 * t2 + t3));
                                var t12Dp = (2 * (t1 + t2 + 2 * t3));

                                var t12Fact = area * (1.0 / 48);

                                // Adds area times half the mean corner thickness: for area 2 and
                                // thickness 0.3 at every corner, 2 * 0.9 / 6 = 0.3.
                                var volumeTerm = 1.0 / 6.0 * area * (t1 + t2 + t3);
                                sum += volumeTerm;

                                // For a uniform thickness t, t12 = 6t² and each weight is 8t, so
                                // the added moment is area*(t/2) times (centroid + normal*t/4):
                                // the layer's volume is placed a quarter of the thickness out
                                // along the normal.
                                Ia += (t12Dn * p1.X + t12Dm * p2.X + t12Dp * p3.X + normal.X * t12) * t12Fact;
                                Ib += (t12Dn * p1.Y + t12Dm * p2.Y + t12Dp * p3.Y + normal.Y * t12) * t12Fact;
                                Ic += (t12Dn * p1.Z + t12Dm * p2.Z + t12Dp * p3.Z + normal.Z * t12) * t12Fact;
                            }
                            #endregion
                        }
                    }

                    // The split loop below is only for triangles cut into several pieces; the
                    // cut line of this triangle still goes to the area below.
                }

                // j steps through splitTriangles three points per piece, and the loop condition
                // lets it run only when there is more than one piece.
                int j = 0;
                for (int k = 0; nSplitTriangles > 1 && k < nSplitTriangles; k++) {
                    p1 = splitTriangles[j];
                    p2 = splitTriangles[j + 1];
                    p3 = splitTriangles[j + 2];

                    if (calculateBoundsOfIntegratedVolume) {
                        Rect3D.Union(ref boundsOfIntegratedVolume, planeTransform.Transform(p1));
                        Rect3D.Union(ref boundsOfIntegratedVolume, planeTransform.Transform(p2));
                        Rect3D.Union(ref boundsOfIntegratedVolume, planeTransform.Transform(p3));
                    }

                    // P1
                    v1x = p1.X - x;
                    v1y = p1.Y - y;
                    v1z = p1.Z - z;

                    // P2
                    v2x = p2.X - x;
                    v2y = p2.Y - y;
                    v2z = p2.Z - z;

                    // P3
                    v3x = p3.X - x;
                    v3y = p3.Y - y;
                    v3z = p3.Z - z;

                    // Det
                    detJ = (v1z * (v2x * v3y - v2y * v3x)
                                 + v1y * (v2z * v3x - v2x * v3z)
                                 + v1x * (v2y * v3z - v2z * v3y));
                    detJ *= 1 / 6.0;
                    // Each piece forms its own tetrahedron with the same apex, so the pieces
                    // together contribute the clipped part of the triangle.
                    sum += detJ;

                    xMid = (p1.X + p2.X + p3.X + x) / 4.0;
                    yMid = (p1.Y + p2.Y + p3.Y + y) / 4.0;
                    zMid = (p1.Z + p2.Z + p3.Z + z) / 4.0;

                    if (logTriangles) {
                        object tag = TriangleTags != null ? TriangleTags[t] : null;
                        Point3D center = new Point3D(xMid, yMid, zMid);

                        triangleResults.Add(new VolumeIntegrationResult.TriangleResult(p1, p2, p3, center, tag, detJ));
                    }

                    Ia += xMid * detJ;
                    Ib += yMid * detJ;
                    Ic += zMid * detJ;

                    if (calculateMass) {
                        double m = detJ * density;
                        Id += m;
                        Ix += density * TetrahedronHelper.Ixx(p1 - origoOffset, p2 - origoOffset, p3 - origoOffset, integrationPoint - origoOffset);
                        Iy += density * TetrahedronHelper.Iyy(p1 - origoOffset, p2 - origoOffset, p3 - origoOffset, integrationPoint - origoOffset);
                        Iz += density * TetrahedronHelper.Izz(p1 - origoOffset, p2 - origoOffset, p3 - origoOffset, integrationPoint - origoOffset);
                        Ixy += density * TetrahedronHelper.Ixy(p1 - origoOffset, p2 - origoOffset, p3 - origoOffset, integrationPoint - origoOffset);
                        Ixz += density * TetrahedronHelper.Ixz(p1 - origoOffset, p2 - origoOffset, p3 - origoOffset, integrationPoint - origoOffset);
                        Iyz += density * TetrahedronHelper.Iyz(p1 - origoOffset, p2 - origoOffset, p3 - origoOffset, integrationPoint - origoOffset);
                    }

                    if (correctForShellThickness) {
                        Vector3D normal = Vector3D.CrossProduct(p2 - p1, p3 - p1);
                        if (!double.IsNaN(normal.Length) && normal.Length > 0) {
                            // GetNodeValues returns three thickness values per piece in the same
                            // order as splitTriangles, so j indexes both arrays alike.
                            var ths = splitContext.Result.GetNodeValues(thickness[trianglePtr], thickness[trianglePtr + 1], thickness[trianglePtr + 2]);
                            t1 = ths[j];
                            t2 = ths[j + 1];
                            t3 = ths[j + 2];
                            var area = (options.CorrectOppositeSideOfSurface ? -1 : 1) * 0.5 * normal.Length;
                            normal = normal.Normalized();

                            #region Tri-6
                            {
                                // This term is including the effect on the volume due to the shell thickness in exact way (if area of shell element is correct).
                                var t12 = (t1 * t1 + t2 * t2 + t3 * t3 + t1 * t2 + t1 * t3 + t2 * t3);
                                var t12Dn = (2 * (2 * t1 + t2 + t3));
                                var t12Dm = (2 * (t1 + 2 * t2 + t3));
                                var t12Dp = (2 * (t1 + t2 + 2 * t3));

                                var t12Fact = area * (1.0 / 48);

                                var volumeTerm = 1.0 / 6.0 * area * (t1 + t2 + t3);
                                sum += volumeTerm;

                                Ia += (t12Dn * p1.X + t12Dm * p2.X + t12Dp * p3.X + normal.X * t12) * t12Fact;
                                Ib += (t12Dn * p1.Y + t12Dm * p2.Y + t12Dp * p3.Y + normal.Y * t12) * t12Fact;
                                Ic += (t12Dn * p1.Z + t12Dm * p2.Z + t12Dp * p3.Z + normal.Z * t12) * t12Fact;
                            }
                            #endregion
                        }
                    }

                    // Advance to the next piece's three corners.
                    j += 3;
                }

                if (calculateArea && nFractions > 0) {
                    // The cut segment and the apex, which lies in the plane, span a triangle. Half
                    // its cross product projected on the normal is the triangle's signed area, and
                    // summing these over a closed cut line gives the enclosed cut area. Example:
                    // apex (0,0,0), segment from (1,0,0) to (0,1,0) and normal (0,0,1) give dS =
                    // 0.5, with centroid (1/3, 1/3, 0).
                    var norm = Vector3D.CrossProduct(splitSegments[0] - integrationPoint, splitSegments[1] - integrationPoint);
                    double dS = 0.5 * Vector3D.DotProduct(planeNormal, norm);
                    areaInside += dS;
                    double c_x = (x + splitSegments[0].X + splitSegments[1].X) / 3.0;
                    double c_y = (y + splitSegments[0].Y + splitSegments[1].Y) / 3.0;
                    double c_z = (z + splitSegments[0].Z + splitSegments[1].Z) / 3.0;

                    xA += dS * c_x;
                    yA += dS * c_y;
                    zA += dS * c_z;
                }
                if (calculateSecondMoment && nFractions > 0) {
                    double Iuu, Iuv, Ivv;
                    // The same segment adds its second-moment components about rotOrigo; only the
                    // upper triangle is stored, and it is mirrored after the loop.
                    TriangularMesh3DHelper.GetSecondMomentOfAreaTensor(plane, rotOrigo, splitSegments[0], splitSegments[1], out Iuu, out Iuv, out Ivv);

                    secondMomentOfAreaMatrix[0, 0] += Iuu;
                    secondMomentOfAreaMatrix[0, 1] += Iuv;
                    secondMomentOfAreaMatrix[1, 1] += Ivv;
                }
            }
            #endregion

            if (calculateSecondMoment) {
                secondMomentOfAreaMatrix[1, 0] = secondMomentOfAreaMatrix[0, 1];
            }

            if (calculateMass) {
                momentOfInertiaMatrix[0, 0] = Ix;
                momentOfInertiaMatrix[1, 1] = Iy;
                momentOfInertiaMatrix[2, 2] = Iz;
                momentOfInertiaMatrix[1, 0] = momentOfInertiaMatrix[0, 1] = Ixy;
                momentOfInertiaMatrix[2, 0] = momentOfInertiaMatrix[0, 2] = Ixz;
                momentOfInertiaMatrix[2, 1] = momentOfInertiaMatrix[1, 2] = Iyz;
            }

            // CenterOfVolume and CenterOfArea carry raw first moments here; IntegrateSequential or
            // AggregateResult turn them into centres.
            VolumeIntegrationResult r = new VolumeIntegrationResult(options.CenterOfIntegration) {
                Area = areaInside,
                CenterOfVolume = new Point3D(Ia, Ib, Ic),
                CenterOfArea = new Point3D(xA, yA, zA),
                SecondMomentOfArea = secondMomentOfAreaMatrix,
                Volume = sum,
                MomentOfInertia = momentOfInertiaMatrix,
                Mass = Id,
                BoundsOfIntegratedVolume = boundsOfIntegratedVolume,
                BoundsOfPlaneIntersection = boundsOfPlaneIntersection,
            };

            if (logTriangles) {
                // Logged triangles are copied only when LogTriangleResults is set; otherwise
                // triangleResults stays null and is never read.
                r.TriangleResults.AddRange(triangleResults);
            }

            return r;
        }
        #endregion // Integration
    }
}
