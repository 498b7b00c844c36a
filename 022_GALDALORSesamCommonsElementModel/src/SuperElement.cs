/*
 * Holds a finite-element super element in memory: nodes, elements, materials, thicknesses,
 * sections, load cases, sets and concepts, loaded from a SIF stream through a loader and written
 * back as SIF cards by Save. Most data sits in lists indexed by zero-based node position, while
 * elements sit at position ElementNumber-1 and callers see them through filtered, lazily evaluated
 * views. Mass is summed per element and per node and can be cut by a plane. Plates and solids are
 * triangulated per load case, and the default-option mesh is cached until Scale clears it. Scale
 * rescales every stored length, mass and moment in place.
 */
using OBBEBEX.One.Geometry;
using GALDALOR.Sesam.Commons.Geometry.Evaluation;
using GALDALOR.Sesam.Commons.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    public class SuperElement
    {
        private string forceUnit;
        private string tempUnit;
        private string lengthUnit;
        private string massUnit;
        /// <summary>
        /// Cache of default-option meshes keyed by load case. Triangulate(int) and Scale both lock
        /// on it, and Scale clears it so no mesh built at the old scale is handed out.
        /// </summary>
        private readonly Dictionary<int, TriangularMesh3D> meshFromLoadCase = new Dictionary<int, TriangularMesh3D>();

        /// <summary>
        /// These node lists are parallel and indexed by zero-based node position; Nodes zips them
        /// by index, so they must keep equal lengths.
        /// </summary>
        private List<int> externalNodeNumbers = new List<int>();
        private List<Point3D> nodeCoordinates = new List<Point3D>();
        private List<Vector3D> eccentricities = new List<Vector3D>();
        private List<double[]> nodeMasses = new List<double[]>();
        private List<BeamElementData> beamElementData = new List<BeamElementData>();
        private List<NodeBoundaryCondition> boundaryConditionNodes = new List<NodeBoundaryCondition>();
        private List<ElementMassMatrix> elementMassMatrices = new List<ElementMassMatrix>();
        /// <summary>
        /// Slot ElementNumber-1 holds each element, so the list can contain null gaps; Elements
        /// filters them out.
        /// </summary>
        private List<Element> elements = new List<Element>();
        private List<Set> sets = new List<Set>();
        private List<LoadCase> loadCases = new List<LoadCase>();
        private List<StructureConcept> concepts = new List<StructureConcept>();
        private List<Material> materials = new List<Material>();
        private List<Thickness> thicknesses = new List<Thickness>();
        private List<BeamSection> beamSections = new List<BeamSection>();

        /// <summary>
        /// Starts with level 1, model dimension 3 and no hierarchy root; units stay null unless a
        /// load sets them.
        /// </summary>
        public SuperElement()
        {
            SuperElementLevel = 1;
            SuperElementModelDimension = 3;
            HierarchyRoot = null;
        }

        /// <summary>
        /// Unlike the public constructor, this one also creates a hierarchy root node for the given
        /// type.
        /// </summary>
        internal SuperElement(int superElementType, int superElementLevel)
        {
            SuperElementLevel = superElementLevel;
            HierarchyRoot = new SuperElementHierarchyNode(1, superElementType, 1);
            SuperElementTypeNumber = superElementType;
            SuperElementModelDimension = 3;
        }

        /// <summary>
        /// Each typed view filters Elements again on every enumeration, so it reflects later
        /// AddElement calls and never yields null slots.
        /// </summary>
        public IEnumerable<Beam> Beams
        {
            get { return Elements.Where(e => e is Beam).Cast<Beam>(); }
        }
        public IEnumerable<NodeBoundaryCondition> BoundaryConditonNodes
        {
            get { return boundaryConditionNodes; }
        }
        public IEnumerable<LoadCase> LoadCases
        {
            get { return loadCases; }
        }
        public IEnumerable<Set> Sets
        {
            get { return sets; }
        }
        public IEnumerable<StructureConcept> Concepts
        {
            get { return concepts; }
        }
        public IEnumerable<Element> Elements
        {
            get { return elements.Where(e => e != null); }
        }
        /// <summary>
        /// Returns the live list, so changes made by callers alter the node data that Nodes and
        /// Save use.
        /// </summary>
        public List<int> ExternalNodeNumbers
        {
            get { return externalNodeNumbers; }
        }
        public SuperElementHierarchyNode HierarchyRoot { get; private set; }
        public IList<Point3D> NodeCoordinates
        {
            get { return nodeCoordinates; }
        }
        public IList<double[]> NodeMasses
        {
            get { return nodeMasses; }
        }
        /// <summary>
        /// Builds fresh Node objects on each enumeration, pairing coordinate i with external number
        /// i and mass i; NodeNumber is the one-based position, so index 0 becomes node 1.
        /// </summary>
        public IEnumerable<Node> Nodes
        {
            get
            {
                return nodeCoordinates.Select((t, i) => new Node
                {
                    ExternalNodeNumber = externalNodeNumbers[i],
                    Mass = nodeMasses[i],
                    NodeNumber = i + 1,
                    Position = t
                });
            }
        }
        public IEnumerable<Plate> Plates
        {
            get { return Elements.Where(e => e is Plate).Cast<Plate>(); }
        }
        public IEnumerable<OneNodedMassElement> PointMasses { get {
            return Elements.Where(e => e is OneNodedMassElement).Cast<OneNodedMassElement>();
        } }

        public IEnumerable<GroundSpring> GroundSprings
        {
            get
            {
                return Elements.OfType<GroundSpring>();
            }
        }

        public IEnumerable<TwoNodedSpring> TwoNodedSprings
        {
            get
            {
                return Elements.OfType<TwoNodedSpring>();
            }
        }

        public IEnumerable<Solid> Solids
        {
            get
            {
                return Elements.Where(e => e is Solid).Cast<Solid>();
            }
        }
        public IEnumerable<Material> Materials
        {
            get
            {
                return materials;
            }
        }
        public IEnumerable<Thickness> Thicknesses
        {
            get
            {
                return thicknesses;
            }
        }
        public IEnumerable<BeamSection> BeamSections
        {
            get
            {
                return beamSections;
            }
        }

        public int SuperElementLevel { get; set; }
        public int SuperElementTypeNumber { get; set; }
        public int SuperElementModelDimension { get; set; }

        public bool ThrowExceptionOnError { get; set; }

        [Obsolete("Use the overloaded method instead.")]
        public static SuperElement Load(Stream stream,
                                        EventHandler<SifReader.ReadProgressEventArgs> progressChanged = null,
                                        EventHandler<ErrorArgs> errorHandler = null, bool throwExceptionOnError = false)
        {
            // Packs the loose parameters into an options object and defers to the options
            // overload.
            return Load(stream, new SuperElementLoadingOptions
            {
                ProgressChanged = progressChanged,
                ErrorHandler = errorHandler,
                ThrowExceptionOnError = throwExceptionOnError
            });
        }

        public static SuperElement Load(Stream stream, SuperElementLoadingOptions options)
        {
            // The error flag is copied from the options before loading; a null options argument
            // throws NullReferenceException here.
            var superElement = new SuperElement
            {
                ThrowExceptionOnError = options.ThrowExceptionOnError
            };
            superElement.LoadInternal(stream, options);
            return superElement;
        }

        /// <summary>
        /// Writes cards in a fixed order: IDENT, optional DATE, node cards, element cards,
        /// thicknesses, materials, load-case names and pressures, and finally IEND followed by a
        /// flush.
        /// </summary>
        public void Save(SifWriter w, string info = null)
        {
            w.WriteCard("IDENT", SuperElementLevel, SuperElementTypeNumber, SuperElementModelDimension);

            if(info!=null)
            {
                // The DATE card is given the line count of the info text, so "a\nb" counts as 2
                // lines.
                var lines = info.Split('\n').Count();
                w.WriteTextCard("DATE", info, 1, 0, lines, 72);
            }

            foreach (var node in Nodes)
            {
                w.WriteCard("GNODE", node.ExternalNodeNumber, node.NodeNumber, 6, 123456);

                w.WriteCard("GCOORD", new[]
                {
                    node.NodeNumber,
                    node.Position.X,
                    node.Position.Y,
                    node.Position.Z
                });
            }

            // Snapshots materials and thicknesses so that a reference written on an element card
            // is the same one-based position used later for GELTH and MISOSEL.
            var mats = Materials.ToArray();
            var ths = Thicknesses.ToArray();
            foreach (var element in Elements)
            {
                var card = new List<double>
                {
                    element.ExternalElementNumber,
                    element.ElementNumber,
                    (double) element.ElementType,
                    0
                };
                foreach (var index in element.NodeIndices)
                    card.Add(index + 1);

                w.WriteCard("GELMNT1", card);
                
                // Array.IndexOf returns -1 for a material not in the list, so m1 becomes 0; the
                // first material gives 1.
                int m1 = Array.IndexOf(mats, element.Material)+1;
                int m2 = 0;
                int m3 = 0;
                int m4 = 0;
                int m5 = 0;
                int m6 = 0;
                List<int> throps = new List<int>();
                var plate = element as Plate;
                if(plate!=null)
                {
                    foreach(var th in plate.Thicknesses)
                    {
                        double val = th.Value;
                        // Thicknesses are matched by value, not by reference; each plate thickness
                        // whose value occurs in the array adds its one-based position.
                        var index = ths.IndexOf(t => t.Value.Equals(val));
                        if (index!=-1)
                            throps.Add(index + 1);
                    }
                }
                // A single match is written as its position; otherwise the negated match count is
                // written, so two matches give -2 and none gives 0.
                int t3 = throps.Count == 1 ? throps[0] : -throps.Count;
                int t4 = 0;
                int t5 = 0;
                int t6 = 0;
                var c = new List<double>
                {
                    element.ElementNumber,
                    m1,
                    m2,
                    m3,
                    m4,
                    m5,
                    m6,
                    0,
                    t3,
                    t4,
                    t5,
                    t6
                };
                w.WriteCard("GELREF1", c);
            }

            foreach(var th in ths)
            {
                // Array.IndexOf returns the first equal entry, so this is the one-based position
                // used by GELREF1.
                int i = Array.IndexOf(ths, th) + 1;
                w.WriteCard("GELTH", i, th.Value, th.NumberOfIntegrationPoints);
            }

            foreach (var mat in mats)
            {
                int i = Array.IndexOf(mats, mat) + 1;
                w.WriteCard("MISOSEL", i, 0, 0, mat.Density, 0, 0);
                if (mat.Name != null)
                    w.WriteTextCard("TDMATER", mat.Name, 4, i, 108, 0);
            }

            // Iterates a copy of the load cases; the load-case number serves as the index for both
            // TDLOAD and BEUSLO.
            foreach (var lc in LoadCases.ToArray())
            {
                var name = lc.Name;
                var index = lc.LoadCaseNumber;
                w.WriteTextCard("TDLOAD", name, 4, index, 103, 0);

                foreach (var element in Elements)
                {
                    var pl = element as Plate;
                    bool positive;
                    // Only plates with a hydro-pressure flag for this load case get a BEUSLO card;
                    // the flag chooses +1 or -1.
                    if (pl != null && pl.PositiveHydroPressure.TryGetValue(index, out positive))
                    {
                        int nodes = pl.NodeIndices.Length;
                        int n3 = 0;
                        int n4 = 2;
                        double newline = positive ? 1 : -1;
                        // Three values carry the sign, and the fourth carries it only for plates
                        // with more than three nodes; a triangle gets 0 there.
                        w.WriteCard("BEUSLO", index, 3, 0.0, 0.0, element.ElementNumber, nodes, n3, n4, newline, newline, newline, nodes > 3 ? newline : 0);
                    }
                }
            }

            w.WriteCard("IEND", new double[4]);
            w.Flush();
        }

        public Rect3D GetBoundingBox()
        {
            // Starts from Rect3D.Empty and unions each element's bounds, so a model without
            // elements returns Empty.
            return Elements.Aggregate(Rect3D.Empty, (current, element) => Rect3D.Union(current, element.GetBounds(this)));
        }

        public bool HasDummyHydroPressure(int loadCase)
        {
            // True as soon as any plate or solid belongs to the load case.
            if (Plates.Any(plate => plate.IsContainedInLoadCase(loadCase)))
                return true;

            if (Solids.Any(solid => solid.IsContainedInLoadCase(loadCase)))
                return true;

            return false;
        }

        /// <summary>
        /// Sums the mass of elements and node masses in the local frame given by parentToLocal and
        /// returns the total in the parent frame. With a plane, the plane is first moved into the
        /// local frame, elements get it to cut themselves, and node masses are filtered by side.
        /// </summary>
        public MassMatrix GetMassMatrix(Plane? plane, Matrix3D parentToLocal, Dictionary<int, MassMatrix> elementMassResults = null, Action<double> progressAction = null)
        {
            var massMatrix = new MassMatrix();
            Matrix3D localToParent = parentToLocal.Inverse();
            Plane? transformedPlane = plane.HasValue
                                          ? new Plane(parentToLocal.Transform(plane.Value.Position),
                                                      parentToLocal.Transform(plane.Value.Normal))
                                          : default(Plane?);
            // Progress is reported as count/totalCount after each element and before each node
            // mass.
            int totalCount = elements.Count + nodeMasses.Count;
            double count = 0;
            foreach (Element element in Elements)
            {
                MassMatrix elementMassMatrix = element.GetMassMatrix(this, transformedPlane);
                massMatrix.Add(elementMassMatrix);
                if (elementMassResults != null)
                    elementMassResults.Add(element.ElementNumber, elementMassMatrix);

                if (progressAction != null)
                {
                    count++;
                    progressAction(count / totalCount);
                }
            }

            for (int i = 0; i < nodeMasses.Count; i++)
            {
                if (progressAction != null)
                {
                    count++;
                    progressAction(count/totalCount);
                }

                // Null entries mark nodes without mass; they still count toward progress.
                if (nodeMasses[i] == null)
                    continue;

                MassMatrix nodeMass = MassMatrix.FromArray(nodeMasses[i]);
                if (!transformedPlane.HasValue)
                {
                    massMatrix.AddPointMass(nodeCoordinates[i], nodeMass);
                }
                else
                {
                    // With side values of -0.5, 0.0000005 and 0.2, the first node adds its full
                    // mass, the second half its mass, and the third nothing.
                    double pointSide = transformedPlane.Value.GetPointSide(nodeCoordinates[i]);
                    if (pointSide <= -1e-6)
                    {
                        massMatrix.AddPointMass(nodeCoordinates[i], nodeMass);
                    }
                    else if (Math.Abs(pointSide) < 1e-6)
                    {
                        // Nodes lying on the plane contribute half their mass
                        var nodeMass2 = new MassMatrix(nodeMass.Mass/2.0, nodeMass.CenterOfGravity,
                                                       nodeMass.RadiusOfGyrationX, nodeMass.RadiusOfGyrationY,
                                                       nodeMass.RadiusOfGyrationZ, nodeMass.CentrifugalMomentXY,
                                                       nodeMass.CentrifugalMomentXZ, nodeMass.CentrifugalMomentYZ);
                        massMatrix.AddPointMass(nodeCoordinates[i], nodeMass2);
                    }
                }
            }

            // Maps the summed result back with the inverse of parentToLocal.
            return massMatrix.Transform(localToParent);
        }

        /// <summary>
        /// The numbers are used directly as zero-based indices into the coordinate list, unlike the
        /// one-based Node.NodeNumber.
        /// </summary>
        public Point3D[] GetNodePoints(IList<int> nodeNumbers)
        {
            var points = new Point3D[nodeNumbers.Count];
            for (int i = 0; i < nodeNumbers.Count; i++)
            {
                points[i] = nodeCoordinates[nodeNumbers[i]];
            }
            return points;
        }

        public Point3D GetNodePoint(int nodeNumber)
        {
            return nodeCoordinates[nodeNumber];
        }

        public Point3D GetNodePointWithEccentricity(int nodeNumber, int eccentricityIndex)
        {
            // A negative eccentricity index means the node has no offset.
            if(eccentricityIndex < 0)
                return nodeCoordinates[nodeNumber];
            return nodeCoordinates[nodeNumber] + eccentricities[eccentricityIndex];
        }

        public StructureConcept GetConcept(int conceptNumber)
        {
            // Returns null when no concept has that number.
            return concepts.FirstOrDefault(c => c.ConceptNumber == conceptNumber);
        }

        /// <summary>
        /// Rescales in place. Lengths are multiplied by lengthScaleFactor, masses by
        /// density×length³ and mass moments by that times length². For example, factors 0.001 and
        /// 1000 give a mass factor of 1000×1e-9 = 1e-6 and a moment factor of 1e-12.
        /// </summary>
        public void Scale(double lengthScaleFactor, double densityScaleFactor)
        {
            lock (meshFromLoadCase)
            {
                // Cleared first so that a cached mesh at the old coordinates is never returned.
                meshFromLoadCase.Clear();
            }

            for (int i = 0; i < nodeCoordinates.Count; i++)
            {
                nodeCoordinates[i] = new Point3D(nodeCoordinates[i].X * lengthScaleFactor, nodeCoordinates[i].Y * lengthScaleFactor, nodeCoordinates[i].Z * lengthScaleFactor);
            }

            for (int i = 0; i < eccentricities.Count; i++)
            {
                eccentricities[i] = eccentricities[i] * lengthScaleFactor;
            }

            var forceScaleFactor = densityScaleFactor * lengthScaleFactor * lengthScaleFactor * lengthScaleFactor;
            var momentScaleFactor = forceScaleFactor * lengthScaleFactor * lengthScaleFactor;

            foreach (var node in NodeMasses)
            {
                if (node == null)
                    continue;

                node[0] *= forceScaleFactor;
                node[1] *= forceScaleFactor;
                node[2] *= forceScaleFactor;
                // Entries 0-2 are scaled as mass, and entries 3-5 as moments when present; an
                // array longer than 3 must have at least 6 entries.
                if (node.Length > 3)
                {
                    node[3] *= momentScaleFactor;
                    node[4] *= momentScaleFactor;
                    node[5] *= momentScaleFactor;
                }
            }

            foreach (var eleMassMatrix in elementMassMatrices)
            {
                eleMassMatrix.Scale(lengthScaleFactor, densityScaleFactor);
            }

            foreach (var beamEle in beamElementData)
            {
                beamEle.Scale(lengthScaleFactor, densityScaleFactor);
            }

            foreach (var material in materials)
            {
                material.Density *= densityScaleFactor;
            }

            foreach (var thickness in thicknesses)
            {
                thickness.Scale(lengthScaleFactor);
            }

            foreach (var section in beamSections)
            {
                section.Scale(lengthScaleFactor, densityScaleFactor);
            }

            // Only the root and its direct children are rescaled; deeper descendants keep their
            // transforms.
            if (HierarchyRoot != null)
            {
                HierarchyRoot.Transform = Scale(HierarchyRoot.Transform, lengthScaleFactor);
                foreach (var child in HierarchyRoot.Children)
                {
                    child.Transform = Scale(child.Transform, lengthScaleFactor);
                }
            }
        }

        /// <summary>
        /// Copies the matrix and scales only the translation offsets; rotation and projection terms
        /// stay unchanged.
        /// </summary>
        private static Matrix3D Scale(Matrix3D originalTransform, double lengthFactor)
        {
            return new Matrix3D(originalTransform.M11, originalTransform.M12, originalTransform.M13, originalTransform.M14,
                    originalTransform.M21, originalTransform.M22, originalTransform.M23, originalTransform.M24, originalTransform.M31, originalTransform.M32,
                    originalTransform.M33, originalTransform.M34, originalTransform.OffsetX * lengthFactor, originalTransform.OffsetY * lengthFactor,
                    originalTransform.OffsetZ * lengthFactor, originalTransform.M44);
        }

        public TriangularMesh3D Triangulate(int loadCase, IEnumerable<int> excludedElementNumbers)
        {
            // A null exclusion list falls back to default options.
            var options = excludedElementNumbers != null ? new TriangulationOptions { ExcludedElementNumbers = excludedElementNumbers } : new TriangulationOptions();
            return this.Triangulate(loadCase, options).Mesh;
        }
        /// <summary>
        /// Returns the cached mesh for this load case when one exists; otherwise it builds one with
        /// default options and stores it, all under the cache lock.
        /// </summary>
        public TriangularMesh3D Triangulate(int loadCase)
        {
            lock (meshFromLoadCase)
            {
                TriangularMesh3D mesh;
                if (meshFromLoadCase.TryGetValue(loadCase, out mesh))
                    return mesh;

                mesh = Triangulate(loadCase, new TriangulationOptions()).Mesh;
                meshFromLoadCase[loadCase] = mesh;
                return mesh;
            }
        }

        /// <summary>
        /// Collects triangle indices of plates and solids into one mesh sharing nodeCoordinates as
        /// positions, so indices are zero-based node positions. Elements not in the load case are
        /// skipped when loadCase is positive, while zero or below takes every element. A thickness
        /// is added alongside each index, and when tagging, each element number is added once per
        /// triangle.
        /// </summary>
        public Triangulation Triangulate(int loadCase, TriangulationOptions options)
        {
            // For load case 1 the whole index sequence is reversed, which flips the vertex order
            // of each triangle: [a,b,c,d,e,f] becomes [f,e,d,c,b,a].
            bool isReversed = loadCase == 1;
            var builder = new TriangularMesh3DBuilder(true)
            {
                Positions = nodeCoordinates
            };
            List<object> tags = null;
            bool tagTriangles = options.TagTriangles;
            if (tagTriangles)
                tags = new List<object>();

            foreach (Element element in Elements.Where(e => !options.ExcludedElementNumbers.Contains(e.ElementNumber)))
            {
                // Beams, springs and point masses contribute no triangles.
                if (!(element is Plate || element is Solid))
                    continue;

                if (loadCase > 0)
                {
                    if (!element.IsContainedInLoadCase(loadCase))
                        continue;
                }

                if (element is Plate && !options.TriangulatePlates)
                    continue;

                if (element is Solid && !options.TriangulateSolids)
                    continue;

                IEnumerable<int> elementTriangles = element.GetTriangles(loadCase);
                if (elementTriangles == null)
                    continue;

                if (isReversed)
                    elementTriangles = elementTriangles.Reverse();

                var plate = element as Plate;
                double[] platesNodeTh = null;
                if(plate!=null)
                    platesNodeTh = plate.GetTrianglesNodeThickness(loadCase);

                int ind = 0;
                foreach (int node in elementTriangles)
                {
                    builder.TriangleIndices.Add(node);
                    // Non-plates, and plates without per-node thickness, get 0.0 so the thickness
                    // list stays as long as the index list.
                    if(platesNodeTh != null)
                        builder.NodeThickness.Add(platesNodeTh[ind]);
                    else
                        builder.NodeThickness.Add(0.0);
                    // Every third index starts a triangle, so indices 0, 3 and 6 each add one tag.
                    if (tagTriangles && ind % 3 == 0)
                        tags.Add(element.ElementNumber);
                    ind++;
                }
            }

            if (!tagTriangles)
                return new Triangulation(builder.ToMesh());
            return new Triangulation(builder.ToMesh(), tags.ToArray());
        }

        /// <summary>
        /// Appends the outer geometry of each beam that has a section whose name is not in
        /// excludeSections; beams without a section are always skipped.
        /// </summary>
        public TriangularMesh3D TriangulateBeams(BeamMeshOptions options, IEnumerable<string> excludeSections)
        {
            var set = new HashSet<string>(excludeSections);
            var builder = new TriangularMesh3DBuilder(false);
            foreach (var beam in Beams)
            {
                if (beam.Section == null || set.Contains(beam.Section.Name))
                    continue;
                var mesh = beam.GetOuterGeometry(this, options);
                if (mesh != null)
                    builder.Append(mesh);
            }
            // Fills one zero thickness per triangle index so the thickness list matches the index
            // list.
            builder.NodeThickness = new List<double>();
            for(int i = 0; i < builder.TriangleIndices.Count; i++)
            {
                // dummy
                builder.NodeThickness.Add(0.0);
            }
            return builder.ToMesh();
        }

        /// <summary>
        /// Passes an empty exclusion list, so every beam with a section is meshed.
        /// </summary>
        public TriangularMesh3D TriangulateBeams(BeamMeshOptions options)
        {
            var set = new List<string>();
            return TriangulateBeams(options, set);
        }

        public string GetLengthUnit()
        {
            return lengthUnit;   
        }

        public string GetForceUnit()
        {
            return forceUnit;
        }
        public string GetMassUnit()
        {
            return massUnit;
        }

        public string GetTempUnit()
        {
            return tempUnit;
        }

        /// <summary>
        /// Element numbers are one-based; this returns null for a gap and throws for a number
        /// beyond the list.
        /// </summary>
        public Element GetElement(int i)
        {
            return elements[i - 1];
        }

        public T GetElement<T>(int i) where T:Element
        {
            // Returns null when the slot is empty or holds a different element type.
            return GetElement(i) as T;
        }

        public void AddElement(Element e)
        {
            // Places the element at ElementNumber-1, matching the lookup in GetElement.
            elements.AddOrSet(e, e.ElementNumber - 1);
        }

        /// <summary>
        /// Runs the loader once, then replaces every field with what it read. UpdateElements runs
        /// after the node data is taken and before GetElements, and UpdateConcepts runs before
        /// GetConcepts.
        /// </summary>
        private void LoadInternal(ISifReader reader, SuperElementLoadingOptions options)
        {
            //Load super element cards from stream
            var superElementLoader = new SuperElementLoader(options);

            superElementLoader.Load(reader, options);

            SuperElementLevel = superElementLoader.SuperElementLevel;
            SuperElementTypeNumber = superElementLoader.SuperElementTypeNumber;
            SuperElementModelDimension = superElementLoader.SuperElementModelDimension;

            //Initialize
            nodeCoordinates = superElementLoader.GetNodeCoordinates();
            externalNodeNumbers = superElementLoader.GetExternalNodeNumbers();
            nodeMasses = superElementLoader.GetNodeMasses();
            beamElementData = superElementLoader.GetBeamElementData();
            eccentricities = superElementLoader.GetEccentricities();
            elementMassMatrices = superElementLoader.GetElementMassMatrices();
            boundaryConditionNodes = superElementLoader.GetBoundaryConditionsNodes();

            superElementLoader.UpdateElements();

            elements = superElementLoader.GetElements();
            superElementLoader.UpdateConcepts();
            concepts = superElementLoader.GetConcepts().ToList();
            loadCases = superElementLoader.GetLoadCases().ToList();
            // With IgnoreSets the loaded sets are dropped and an empty list is used.
            if(!options.IgnoreSets)
                sets = superElementLoader.GetSets().ToList();
            else 
                sets = new List<Set>();

            HierarchyRoot = superElementLoader.GetHierarchy();

            materials = superElementLoader.GetMaterials().ToList();
            thicknesses = superElementLoader.GetThicknesses().ToList();
            beamSections = superElementLoader.GetBeamSections().ToList();

            lengthUnit = superElementLoader.GetLengthUnit();
            forceUnit = superElementLoader.GetForceUnit();
            massUnit = superElementLoader.GetMassUnit();
            tempUnit = superElementLoader.GetTempUnit();
        }

        /// <summary>
        /// The progress handler is attached only for the duration of this load. If loading throws,
        /// the detach step is skipped, although the using block still disposes the reader.
        /// </summary>
        private void LoadInternal(Stream stream, SuperElementLoadingOptions options)
        {
            using (var reader = new SifReader(stream))
            {
                if (options.ProgressChanged != null)
                    reader.ProgressChanged += options.ProgressChanged;
                LoadInternal(reader, options);
                if (options.ProgressChanged != null)
                    reader.ProgressChanged -= options.ProgressChanged;
            }
        }
    }

    /// <summary>
    /// Carries the card being processed together with a message built by string.Format, so
    /// placeholders must match the args or formatting throws.
    /// </summary>
    public class SuperElementException : Exception
    {
        public SuperElementException(SifCard card, string message, params object[] args)
            : base(string.Format(message, args))
        {
            Card = card;
        }

        public SifCard Card { get; set; }
    }
}
