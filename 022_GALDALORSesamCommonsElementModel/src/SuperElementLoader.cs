/*
 * Builds an in-memory finite element super-element model from a stream of cards read through an
 * ISifReader. Load pulls cards until the reader returns null, and AddCard sends each card to a
 * handler chosen by its Ident string. Each handler fills one of the lists or number-keyed
 * dictionaries held as fields, and idents without a case are ignored. After the loop, Load gives
 * every beam geometry a section and attaches section names. The public getters then expose the
 * collected data and report missing numbers through the loading options, while UpdateConcepts and
 * UpdateElements link concepts and elements to that data once Load has finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBBEBEX.One.Geometry;
using GALDALOR.Sesam.Commons.IO;
using Complex = System.Numerics.Complex;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// Fields are never cleared, so one instance holds the data of one Load call. Reading a second
    /// stream into the same instance would mix both, and repeated numbers would make the
    /// Dictionary.Add calls throw.
    /// </summary>
    internal class SuperElementLoader
    {
        /// <summary>
        /// Used only as the target of ReportError; Load receives its own options argument, which is
        /// what the IgnoreSets checks read.
        /// </summary>
        private readonly SuperElementLoadingOptions loadingOptions;
        /// <summary>
        /// External node numbers in the order GNODE cards arrive; list index plus one is the
        /// internal node number AddNode expects on each card.
        /// </summary>
        private readonly List<int> externalNodeNumbers = new List<int>();
        /// <summary>
        /// Kept index-aligned with externalNodeNumbers: AddNode appends a null slot per node and
        /// AddNodeMass replaces it, so a node without a BNMASS card keeps null here.
        /// </summary>
        private readonly List<double[]> nodeMasses = new List<double[]>();
        private readonly List<NodeBoundaryCondition> boundaryConditonsNodes = new List<NodeBoundaryCondition>();
        /// <summary>
        /// Indexed by element number minus one, so GetElement can find an element by position
        /// instead of searching.
        /// </summary>
        private readonly List<Element> elements = new List<Element>();
        private readonly List<Set> sets = new List<Set>();
        /// <summary>
        /// Indexed by node number minus one; AddCoord pads gaps with Point3D.Undefined so later
        /// nodes keep their positions.
        /// </summary>
        private readonly List<Point3D> nodeCoordinates = new List<Point3D>();
        private readonly List<Vector3D> eccentricities = new List<Vector3D>();

        /// <summary>
        /// Holds TDLOAD names that arrived before their load case existed; AddSurfaceLoads copies
        /// them onto the load case when it creates or reuses it.
        /// </summary>
        private readonly Dictionary<int, string> loadCaseNames = new Dictionary<int, string>();
        /// <summary>
        /// Keyed by the Element object itself; filled by AddReference while reading and consumed by
        /// UpdateElements afterwards.
        /// </summary>
        private readonly Dictionary<Element, ElementDataReference> elementReferences = new Dictionary<Element, ElementDataReference>();
        /// <summary>
        /// Load cases are created only by BEUSLO surface load cards, so a stream with TDLOAD names
        /// but no surface loads ends with no load cases.
        /// </summary>
        private readonly Dictionary<int, LoadCase> loadCaseMap = new Dictionary<int, LoadCase>();
        private readonly Dictionary<int, Vector3D> localCoordinateSystemMap = new Dictionary<int, Vector3D>();
        private readonly Dictionary<int, ElementMassMatrix> elementMassMatrixMap = new Dictionary<int, ElementMassMatrix>();
        /// <summary>
        /// Shared by MGSPRNG cards, keyed by stiffness matrix number, and MSHGLSP cards, keyed by
        /// element number, so a number used by both throws from Dictionary.Add.
        /// </summary>
        private readonly Dictionary<int, ElementStiffnessMatrix> stiffnessMatrixMap = new Dictionary<int, ElementStiffnessMatrix>();
        private readonly Dictionary<int, string> sectionNames = new Dictionary<int, string>();
        private readonly Dictionary<int, Material> materialMap = new Dictionary<int, Material>();
        /// <summary>
        /// BNTRCOS rotations served by GetTransformation; separate from transformations below,
        /// which holds HSUPTRAN matrices used only while building the hierarchy.
        /// </summary>
        private readonly Dictionary<int, Matrix3D> transformationMap = new Dictionary<int, Matrix3D>();
        private readonly Dictionary<int, Thickness> thicknessMap = new Dictionary<int, Thickness>();
        private readonly Dictionary<int, BeamElementData> beamElementDataMap = new Dictionary<int, BeamElementData>();
        private readonly Dictionary<int, BeamSection> beamSectionMap = new Dictionary<int, BeamSection>();
        private readonly Dictionary<int, Matrix3D> transformations = new Dictionary<int, Matrix3D>();

        // Concept related members
        private readonly Dictionary<int, StructureConcept> conceptMap = new Dictionary<int, StructureConcept>();
        /// <summary>
        /// Concept property data forms a chain: property lists refer to selectors, and selectors
        /// refer to attribute sets, each keyed by the number in field 1 of its card.
        /// </summary>
        private readonly Dictionary<int, string> conceptNames = new Dictionary<int, string>();
        private readonly Dictionary<int, ConceptPropertyAttributes> conceptPropertyAttributes = new Dictionary<int, ConceptPropertyAttributes>();
        private readonly Dictionary<int, ConceptPropertyList> conceptPropertyLists = new Dictionary<int, ConceptPropertyList>();
        private readonly Dictionary<int, ConceptPropertySelector> conceptPropertySelectors = new Dictionary<int, ConceptPropertySelector>();

        /// <summary>
        /// Hierarchy nodes keyed by the value from HIERARCH field 1; the parent field of later
        /// HIERARCH cards is looked up in this map.
        /// </summary>
        private readonly Dictionary<int, SuperElementHierarchyNode> hierarchyMap = new Dictionary<int, SuperElementHierarchyNode>();
        /// <summary>
        /// Nodes built from GELMNT2 cards; GetHierarchy attaches them as children of the root when
        /// asked.
        /// </summary>
        private readonly List<SuperElementHierarchyNode> Gelmnt2HierarchyList = new List<SuperElementHierarchyNode>();
        /// <summary>
        /// Set by a HIERARCH card whose parent field is zero. It stays null when there is none, and
        /// GetHierarchy then builds a default root.
        /// </summary>
        private SuperElementHierarchyNode hierarchyRoot;
        /// <summary>
        /// These four unit strings stay null unless a UNITS card is read.
        /// </summary>
        private string forceUnit;
        private string tempUnit;
        private string lengthUnit;
        private string massUnit;

        public SuperElementLoader(SuperElementLoadingOptions loadingOptions)
        {
            this.loadingOptions = loadingOptions;
        }

        public int SuperElementModelDimension { get; private set; }
        public int SuperElementTypeNumber { get; private set; }
        public int SuperElementLevel { get; private set; }

        /// <summary>
        /// Reads until ReadCard returns null, so the whole card stream is consumed in one call. The
        /// two passes after the loop run only once every card is known, which lets GBEAMG, section
        /// and TDSECT cards appear in any order.
        /// </summary>
        public void Load(ISifReader reader, SuperElementLoadingOptions options)
        {
            // Read all cards and handle them
            while (true)
            {
                SifCard card = reader.ReadCard();
                if ( card == null )
                    break;
                AddCard(card, options);                
            }

            // Each GBEAMG geometry without its own section card gets a GeneralSection carrying
            // only its Area, so GetBeamSection succeeds for every beam data number. Example:
            // GBEAMG 7 with no GIORH 7 leaves section 7 as a GeneralSection.
            foreach (var beamElementData in this.beamElementDataMap)
            {
                var id = beamElementData.Key;
                if ( this.beamSectionMap.ContainsKey(id) ) 
                    continue;
                var section = new GeneralSection()
                {
                    GeometryNumber = id,
                    Area = beamElementData.Value.Area
                };
                this.beamSectionMap.Add(id, section);
            }

            // TDSECT names are applied here rather than when read, because a name card may come
            // before its section; names for numbers with no section are never used.
            foreach (var beamSection in this.beamSectionMap)
            {
                var id = beamSection.Key;
                var section = beamSection.Value;
                if ( sectionNames.ContainsKey(id) )
                    section.Name = sectionNames[id];
            }
        }

        /// <summary>
        /// Forwards to the constructor's options. The getters pass a null card because a missing
        /// lookup has no card to point at.
        /// </summary>
        public void ReportError(SifCard card, string format, params object[] args)
        {
            loadingOptions.ReportError( card, format, args);
        }

        /// <summary>
        /// Returns the loader's own list rather than a copy, so changes made by a caller are seen
        /// by the loader and by later callers; the other list getters behave the same.
        /// </summary>
        public List<int> GetExternalNodeNumbers()
        {
            return externalNodeNumbers;
        }

        public List<double[]> GetNodeMasses()
        {
            return nodeMasses;
        }

        public List<NodeBoundaryCondition> GetBoundaryConditionsNodes()
        {
            return boundaryConditonsNodes;
        }

        /// <summary>
        /// ToList builds a new list on each call, unlike the list getters above, so changes to it
        /// do not reach the map.
        /// </summary>
        public List<BeamElementData> GetBeamElementData()
        {
            return beamElementDataMap.Values.ToList();
        }

        public List<ElementMassMatrix> GetElementMassMatrices()
        {
            return elementMassMatrixMap.Values.ToList();
        }

        /// <summary>
        /// A missing transformation is reported and the identity matrix returned, so callers carry
        /// on with no rotation instead of failing.
        /// </summary>
        public Matrix3D GetTransformation(int transno)
        {
            Matrix3D ret;
            if (!transformationMap.TryGetValue(transno, out ret))
            {
                ReportError(null, "Local coordinate system transformation {0} not found.", transno);
                return Matrix3D.Identity;
            }
            return ret;
        }

        /// <summary>
        /// Returns null after reporting only when the geometry has neither a section card nor
        /// GBEAMG data, since Load has already turned all beam data into sections.
        /// </summary>
        public BeamSection GetBeamSection(int geometryNumber)
        {
            BeamSection value;
            if (!beamSectionMap.TryGetValue(geometryNumber, out value))
            {
                ReportError(null, "Beam section {0} not found.", geometryNumber);
                return null;
            }
            return value;
        }

        /// <summary>
        /// A missing GUNIVEC number is reported and Vector3D.Undefined returned in place of a
        /// direction.
        /// </summary>
        public Vector3D GetLocalZ(int transno)
        {
            Vector3D ret;
            if (!localCoordinateSystemMap.TryGetValue(transno, out ret))
            {
                ReportError(null, "Local coordinate system {0} not found.", transno);
                return Vector3D.Undefined;
            }
            return ret;
        }

        /// <summary>
        /// Serves both MGMASS and MGLMASS matrices, which share one map keyed by element number.
        /// </summary>
        public ElementMassMatrix GetMassElement(int matno)
        {
            ElementMassMatrix ret;
            if (!elementMassMatrixMap.TryGetValue(matno, out ret))
            {
                ReportError(null, "Mass matrix {0} not found.", matno);
                return null;
            }
            return ret;
        }

        /// <summary>
        /// Looks up MGSPRNG and MSHGLSP matrices alike, since both are stored in
        /// stiffnessMatrixMap.
        /// </summary>
        public ElementStiffnessMatrix GetStiffnessMatrix(int matno)
        {
            ElementStiffnessMatrix ret;
            if (!stiffnessMatrixMap.TryGetValue(matno, out ret))
            {
                ReportError(null, "Stiffness matrix {0} not found.", matno);
                return null;
            }

            return ret;
        }

        /// <summary>
        /// A material exists once any material property card or TDMATER name has used its number.
        /// </summary>
        public Material GetMaterial(int matno)
        {
            Material ret;
            if (!materialMap.TryGetValue(matno, out ret))
            {
                ReportError(null, "Material {0} not found.", matno);
                return null;
            }
            return ret;
        }

        public BeamElementData GetBeamElementData(int geometryNumber)
        {
            BeamElementData ret;
            if (!beamElementDataMap.TryGetValue(geometryNumber, out ret))
            {
                ReportError(null, "Beam element data {0} not found.", geometryNumber);
                return null;
            }
            return ret;
        }

        public Thickness GetThickness(int geono)
        {
            Thickness ret;
            if (!thicknessMap.TryGetValue(geono, out ret))
            {
                ReportError(null, "Thickness {0} not found.", geono);
                return null;
            }
            return ret;
        }

        /// <summary>
        /// Falls back to LC followed by the number, the same default that GetOrCreateLoadCase
        /// assigns, so unknown and unnamed load cases read alike. Example: 12 gives LC12.
        /// </summary>
        public string GetLoadCaseName(int lc)
        {
            LoadCase loadCase;
            if (!loadCaseMap.TryGetValue(lc, out loadCase))
            {
                return String.Format("LC{0}", lc);
            }
            return loadCase.Name;
        }

        /// <summary>
        /// The sort is deferred LINQ and runs each time the result is enumerated.
        /// </summary>
        public IEnumerable<int> GetSortedLoadCases()
        {
            return loadCaseMap.Keys.OrderBy(i => i);
        }

        public IEnumerable<LoadCase> GetLoadCases()
        {
            return loadCaseMap.Values;
        }

        /// <summary>
        /// Element numbers are one-based, so number 1 is at index 0; numbers past the end of the
        /// list give null.
        /// </summary>
        public Element GetElement(int i)
        {
            if (i - 1 < elements.Count)
                return elements[i - 1];
            return null;
        }

        /// <summary>
        /// Returns null for elements that had no GELREF1 card.
        /// </summary>
        public ElementDataReference GetReferences(Element element)
        {
            ElementDataReference reference;
            if (elementReferences.TryGetValue(element, out reference))
                return reference;
            return null;
        }

        /// <summary>
        /// Builds the result on demand. With no HIERARCH root, a node with level 1, this stream's
        /// IDENT type and dimension 1 is created. All GELMNT2 nodes are then added as its children.
        /// When a HIERARCH root exists, that same object is returned with the children added to it.
        /// </summary>
        public SuperElementHierarchyNode GetHierarchy()
        {
            SuperElementHierarchyNode node = hierarchyRoot;
            if (hierarchyRoot == null)
            {
                node = new SuperElementHierarchyNode(1, SuperElementTypeNumber, 1);
            }

            foreach (SuperElementHierarchyNode sebaseNode in Gelmnt2HierarchyList)
            {
                node.AddChild(sebaseNode);
            }

            return node;
        }

        /// <summary>
        /// Uses the dictionary indexer, so a number without an SCONCEPT card throws
        /// KeyNotFoundException instead of being reported.
        /// </summary>
        public List<StructureConcept> GetJoints(IEnumerable<int> joints)
        {
            return joints.Select(i => conceptMap[i]).ToList();
        }

        /// <summary>
        /// Walks from the concept's property list to each selector it references, then to each
        /// attribute set that selector references, yielding attributes in that nested order. As an
        /// iterator it runs only when enumerated. A concept without a list yields nothing, but an
        /// unknown selector or attribute number throws during enumeration.
        /// </summary>
        public IEnumerable<ConceptPropertyAttributes> GetPropertyAttributes(int ConceptNumber)
        {
            ConceptPropertyList propertyList;
            if (!conceptPropertyLists.TryGetValue(ConceptNumber, out propertyList))
                yield break;

            foreach (var selectorRef in propertyList.selectors)
            {
                ConceptPropertySelector selector = conceptPropertySelectors[selectorRef.ReferenceNumber];
                foreach (var attributeRef in selector.attributes)
                {
                    ConceptPropertyAttributes attributes = conceptPropertyAttributes[attributeRef.ReferenceNumber];
                    yield return attributes;
                }
            }
        }

        /// <summary>
        /// Lazy Select: the lookups, and any KeyNotFoundException for unknown numbers, happen only
        /// when the result is enumerated.
        /// </summary>
        public IEnumerable<StructureConcept> GetConceptParts(IList<int> parts)
        {
            return parts.Select(i => conceptMap[i]);
        }

        public IEnumerable<StructureConcept> GetConcepts()
        {
            return conceptMap.Values;
        }

        public IEnumerable<Material> GetMaterials()
        {
            return materialMap.Values;
        }

        public IEnumerable<Thickness> GetThicknesses()
        {
            return thicknessMap.Values;
        }

        public IEnumerable<BeamSection> GetBeamSections()
        {
            return beamSectionMap.Values;
        }

        /// <summary>
        /// Returns null when no TDSCONC card named the concept.
        /// </summary>
        public string GetConceptName(int conceptNumber)
        {
            string result;
            if (conceptNames.TryGetValue(conceptNumber, out result))
                return result;
            return null;
        }

        /// <summary>
        /// The returned list includes any Point3D.Undefined padding that AddCoord inserted for
        /// missing node numbers.
        /// </summary>
        public List<Point3D> GetNodeCoordinates()
        {
            return nodeCoordinates;
        }

        public List<Vector3D> GetEccentricities()
        {
            return eccentricities;
        }

        // This method will fix pointer links between objects (C# references).
        // It should only be called once after the full file have been read.
        public void UpdateConcepts()
        {
            // Passes this loader so each concept can resolve its numbers through the getters
            // above.
            foreach (var item in conceptMap.Values)
                item.Initialize(this);
        }

        /// <summary>
        /// Call after Load, once every GELREF1 card has been read; elements without a reference are
        /// left untouched.
        /// </summary>
        public void UpdateElements()
        {
            foreach (var item in elements)
            {
                if (item != null)
                {
                    var reference = GetReferences(item);

                    if (reference != null)
                        item.SetReferences(reference, this);
                }
            }
        }

        public List<Element> GetElements()
        {
            return elements;
        }

        public IEnumerable<Set> GetSets()
        {
            return sets;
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
        /// Reads GBEAMG values from field 2 onward, skipping field 1; a repeated geometry number
        /// throws from Dictionary.Add.
        /// </summary>
        private void AddBeamData(SifCard card)
        {
                int geometryNumber = (int) card[0];
                double Area = card[2];
                double Ix = card[3];
                double Iy = card[4];
                double Iz = card[5];
                double Iyz = card[6];
                double Wxmin = card[7];
                double Wymin = card[8];
                double Wzmin = card[9];
                double ShearAreaY = card[10];
                double ShearAreaZ = card[11];
                double ShearCenterY = card[12];
                double ShearCenterZ = card[13];
                double StaticAreaMomentY = card[14];
                double StaticAreaMomentZ = card[15];

                BeamElementData element = new BeamElementData()
                {
                    Area = Area,
                    Ix = Ix,
                    Iy = Iy,
                    Iz = Iz,
                    Iyz = Iyz,
                    Wxmin = Wxmin,
                    Wymin = Wymin,
                    Wzmin = Wzmin,
                    ShearAreaY = ShearAreaY,
                    ShearAreaZ = ShearAreaZ,
                    ShearCenterY = ShearCenterY,
                    ShearCenterZ = ShearCenterZ,
                    StaticAreaMomentY = StaticAreaMomentY,
                    StaticAreaMomentZ = StaticAreaMomentZ
                };
                beamElementDataMap.Add(geometryNumber, element);
        }

        private void AddBeamSection(SifCard card)
        {
            // Stays null for GLSECR, and then the block at the end stores nothing.
            BeamSection beamSection = null;
            var ident = card.Ident;
            // Each branch reads fixed field positions for its section type. Trailing integration
            // point counts are optional and default to 0 when the card is shorter. Example: a
            // 7-field GBARM card takes the Y count from field 6 and sets the Z count to 0.
            if (ident == "GBARM") //Solid rectangular beam section
            {
                double Height = card[1];
                double WidthTop = card[2];
                double WidthBottom = card[3];
                double ShearFactorY = card[4];
                double ShearFactorZ = card[5];
                //Verifying if the NR of integration points are given in the sif file, otherwise setting then to zero
                int NrOfIntegrationPointsY = card.Length > 6 ? (int)card[6] : 0;
                int NrOfIntegrationPointsZ = card.Length > 7 ? (int)card[7] : 0;
                beamSection = new MassiveBarSection()
                {
                    Height = Height,
                    WidthTop = WidthTop,
                    WidthBottom = WidthBottom,
                    ShearFactorY = ShearFactorY,
                    ShearFactorZ = ShearFactorZ,
                    NumberOfIntegrationPointsY = NrOfIntegrationPointsY,
                    NumberOfIntegrationPointsZ = NrOfIntegrationPointsZ,
                };
            }
            else if (ident == "GBOX") //Box section
            {
                double height = card[1];
                double wallThickness = card[2];
                double topFlangeThickness = card[3];
                double bottomFlangeThickness = card[4];
                double width = card[5];
                double shearFactorY = card[6];
                double shearFactorZ = card[7];
                //Verifying if the NR of integration points are given in the sif file, otherwise setting then to zero
                int NrOfIntegrationPointsY = card.Length > 8 ? (int)card[8] : 0;
                int NrOfIntegrationPointsZ = card.Length > 9 ? (int)card[9] : 0;
                beamSection = new BoxSection()
                {
                    Height = height,
                    WallThickness = wallThickness,
                    BottomFlangeThickness = topFlangeThickness,
                    TopFlangeThickness = bottomFlangeThickness,
                    Width = width,
                    ShearFactorY = shearFactorY,
                    ShearFactorZ = shearFactorZ,
                    NumberOfIntegrationPointsY = NrOfIntegrationPointsY,
                    NumberOfIntegrationPointsZ = NrOfIntegrationPointsZ,
                };
            }
            else if (ident == "GCHAN") //Channel Section
            {
                double Height = card[1];
                double WebThickness = card[2];
                double FlangeWidth = card[3];
                double FlangeThickness = card[4];
                double ShearFactorY = card[5];
                double ShearFactorZ = card[6];
                // Field 7 is not read; field 8 holds the web orientation, where 0 means Left and
                // any other value Right.
                int webOrientation = (int)card[8];
                //Verifying if the NR of integration points are given in the sif file, otherwise setting then to zero
                int NrOfIntegrationPointsY = card.Length > 9 ? (int)card[9] : 0;
                int NrOfIntegrationPointsZ = card.Length > 10 ? (int)card[10] : 0;
                beamSection = new ChannelSection()
                {
                    Height = Height,
                    WebThickness = WebThickness,
                    FlangeWidth = FlangeWidth,
                    FlangeThickness = FlangeThickness,
                    ShearFactorY = ShearFactorY,
                    ShearFactorZ = ShearFactorZ,
                    WebOrientation = webOrientation == 0 ? WebOrientation.Left : WebOrientation.Right,
                    NumberOfIntegrationPointsY = NrOfIntegrationPointsY,
                    NumberOfIntegrationPointsZ = NrOfIntegrationPointsZ,
                };
            }
            else if (ident == "GCHANR") //Curved Channel section
            {
                double Height = card[1];
                double WebThickness = card[2];
                double FlangeWidth = card[3];
                double FlangeThickness = card[4];
                double ShearFactorY = card[5];
                double ShearFactorZ = card[6];
                int webOrientation = (int)card[8];
                // Same layout as GCHAN plus a curvature radius in field 9, which moves the
                // integration point counts to fields 10 and 11.
                double CurvatureRadius = card[9];
                //Verifying if the NR of integration points are given in the sif file, otherwise setting then to zero
                int NrOfIntegrationPointsY = card.Length > 10 ? (int)card[10] : 0;
                int NrOfIntegrationPointsZ = card.Length > 11 ? (int)card[11] : 0;
                beamSection = new ChannelSectionWithInsideCurvature()
                {
                    Height = Height,
                    WebThickness = WebThickness,
                    FlangeWidth = FlangeWidth,
                    FlangeThickness = FlangeThickness,
                    ShearFactorY = ShearFactorY,
                    ShearFactorZ = ShearFactorZ,
                    WebOrientation = webOrientation == 0 ? WebOrientation.Left : WebOrientation.Right,
                    NumberOfIntegrationPointsY = NrOfIntegrationPointsY,
                    NumberOfIntegrationPointsZ = NrOfIntegrationPointsZ,
                    CurvatureRadius = CurvatureRadius
                };
            }
            else if (ident == "GLSEC") //L-Section
             {
                double Height = card[1];
                double WebThickness = card[2];
                double FlangeWidth = card[3];
                double FlangeThickness = card[4];
                double ShearFactorY = card[5];
                double ShearFactorZ = card[6];
                // Unlike the channel branches, this integer is cast straight to WebOrientation, so
                // its value must match the enum's numbering.
                int webOrientation = (int)card[7];
                //Verifying if the NR of integration points are given in the sif file, otherwise setting then to zero
                int NrOfIntegrationPointsY = card.Length > 8 ? (int)card[8] : 0;
                int NrOfIntegrationPointsZ = card.Length > 9 ? (int)card[9] : 0;
                beamSection = new LSection()
                {
                    Height = Height,
                    WebThickness = WebThickness,
                    FlangeWidth = FlangeWidth,
                    FlangeThickness = FlangeThickness,
                    ShearFactorY = ShearFactorY,
                    ShearFactorZ = ShearFactorZ,
                    WebOrientation = (WebOrientation)webOrientation,
                    NumberOfIntegrationPointsY = NrOfIntegrationPointsY,
                    NumberOfIntegrationPointsZ = NrOfIntegrationPointsZ,
                };
            }
            else if(ident == "GLSECR") //Curved L-Section
            {
                // Reported, with beamSection left null, so no section is stored for this geometry
                // number.
                ReportError(card, "Not supported.");
            }
            else if (ident == "GIORH") //I or H-Section
            {
                double Height = card[1];
                double WebThickness = card[2];
                double TopFlangeWidth = card[3];
                double TopFlangeThickness = card[4];
                double BottomFlangeWidth = card[5];
                double BottomFlangeThickness = card[6];
                double ShearFactorY = card[7];
                double ShearFactorZ = card[8];
                //Verifying if the NR of integration points are given in the sif file, otherwise setting then to zero
                int NrOfIntegrationPointsTop = card.Length > 9 ? (int)card[9] : 0;
                int NrOfIntegrationPointsBottom = card.Length > 10 ? (int)card[10] : 0;
                int NrOfIntegrationPointsBeam = card.Length > 11 ? (int)card[11] : 0;
                beamSection = new IorHSection()
                {
                    Height = Height,
                    WebThickness = WebThickness,
                    TopFlangeWidth = TopFlangeWidth,
                    TopFlangeThickness = TopFlangeThickness,
                    BottomFlangeWidth = BottomFlangeWidth,
                    BottomFlangeThickness = BottomFlangeThickness,
                    ShearFactorY = ShearFactorY,
                    ShearFactorZ = ShearFactorZ,
                    NumberOfIntegrationPointsTop = NrOfIntegrationPointsTop,
                    NumberOfIntegrationPointsBottom = NrOfIntegrationPointsBottom,
                    NumberOfIntegrationPointsBeam = NrOfIntegrationPointsBeam
                };
            }
            else if (ident == "GIORHR") //Curved I or H-Section
            {
                double Height = card[1];
                double WebThickness = card[2];
                double TopFlangeWidth = card[3];
                double TopFlangeThickness = card[4];
                double BottomFlangeWidth = card[5];
                double BottomFlangeThickness = card[6];
                double ShearFactorY = card[7];
                double ShearFactorZ = card[8];
                // The two radii in fields 9 and 10 push the three counts to fields 11 to 13.
                double CurvatureRadiusTop = card[9];
                double CurvatureRadiusBottom = card[10];
                //Verifying if the NR of integration points are given in the sif file, otherwise setting then to zero
                int NrOfIntegrationPointsTop = card.Length > 11 ? (int)card[11] : 0;
                int NrOfIntegrationPointsBottom = card.Length > 12 ? (int)card[12] : 0;
                int NrOfIntegrationPointsBeam = card.Length > 13 ? (int)card[13] : 0;
                beamSection = new IorHSectionWithInsideCurvature()
                {
                    Height = Height,
                    WebThickness = WebThickness,
                    TopFlangeWidth = TopFlangeWidth,
                    TopFlangeThickness = TopFlangeThickness,
                    BottomFlangeWidth = BottomFlangeWidth,
                    BottomFlangeThickness = BottomFlangeThickness,
                    ShearFactorY = ShearFactorY,
                    ShearFactorZ = ShearFactorZ,
                    NumberOfIntegrationPointsTop = NrOfIntegrationPointsTop,
                    NumberOfIntegrationPointsBottom = NrOfIntegrationPointsBottom,
                    NumberOfIntegrationPointsBeam = NrOfIntegrationPointsBeam,
                    CurvatureRadiusTop = CurvatureRadiusTop,
                    CurvatureRadiusBottom = CurvatureRadiusBottom
                };
            }
            else if (ident == "GPIPE") //Bow And Tubing beam section
            {
                double InnerDiameter = card[1];
                double OuterDiameter = card[2];
                double Thickness = card[3];
                double ShearFactorY = card[4];
                double ShearFactorZ = card[5];
                //Verifying if the NR of integration points are given in the sif file, otherwise setting then to zero
                int NrOfCircumferentialIntegrationPoints = card.Length > 6 ? (int)card[6] : 0;
                int NrOfRadialIntegrationPoints = card.Length > 7 ? (int)card[7] : 0;
                beamSection = new PipeSection()
                {
                    InnerDiameter = InnerDiameter,
                    OuterDiameter = OuterDiameter,
                    Thickness = Thickness,
                    ShearFactorY = ShearFactorY,
                    ShearFactorZ = ShearFactorZ,
                    NumberOfCircumferentialIntegrationPoints = NrOfCircumferentialIntegrationPoints,
                    NumberOfRadialIntegrationPoints = NrOfRadialIntegrationPoints
                };
            }
            else if (ident == "GUSYI") //Unsymmetrical I beam section
            {
                double Height = card[1];
                double WebThickness = card[2];
                double TopFlangeWidth = card[3];
                // Each half width sits right after its full width, so the shear factors land in
                // fields 9 and 10.
                double TopFlangeHalfWidth = card[4];
                double TopFlangeThickness = card[5];
                double BottomFlangeWidth = card[6];
                double BottomFlangeHalfWidth = card[7];
                double BottomFlangeThickness = card[8];
                double ShearFactorY = card[9];
                double ShearFactorZ = card[10];
                //Verifying if the NR of integration points are given in the sif file, otherwise setting then to zero
                int NrOfIntegrationPointsTop = card.Length > 11 ? (int)card[11] : 0;
                int NrOfIntegrationPointsBottom = card.Length > 12 ? (int)card[12] : 0;
                int NrOfIntegrationPointsBeam = card.Length > 13 ? (int)card[13] : 0;

                beamSection = new UnsymmetricalISection()
                {
                    Height = Height,
                    WebThickness = WebThickness,
                    TopFlangeWidth = TopFlangeWidth,
                    TopFlangeHalfWidth = TopFlangeHalfWidth,
                    TopFlangeThickness = TopFlangeThickness,
                    BottomFlangeWidth = BottomFlangeWidth,
                    BottomFlangeHalfWidth = BottomFlangeHalfWidth,
                    BottomFlangeThickness = BottomFlangeThickness,
                    ShearFactorY = ShearFactorY,
                    ShearFactorZ = ShearFactorZ,
                    NumberOfIntegrationPointsTop = NrOfIntegrationPointsTop,
                    NumberOfIntegrationPointsBottom = NrOfIntegrationPointsBottom,
                    NumberOfIntegrationPointsBeam = NrOfIntegrationPointsBeam,
                };
            }

            // Field 0 is the geometry number for every section type. It is copied onto the section
            // so the section carries it, and a repeated number throws from Dictionary.Add.
            if (beamSection != null)
            {
                int geometryNumber = (int)card[0];
                beamSection.GeometryNumber = geometryNumber;
                beamSectionMap.Add(geometryNumber, beamSection);
            }
        }

        private void AddThickness(SifCard card)
        {
            int geometryNumber = (int)card[0];
            var thickness = card[1];
            
            // Without a third field the thickness is tied to material number 0.
            int mat = card.Length > 2 ? (int) card[2] : 0;
            var geo = new Thickness(thickness, mat);
            thicknessMap.Add(geometryNumber, geo);
        }

        private void AddTransformation(SifCard card)
        {
            int transno = (int)card[0];
            double x1 = card[1];
            double y1 = card[2];
            double z1 = card[3];
            double x2 = card[4];
            double y2 = card[5];
            double z2 = card[6];
            double x3 = card[7];
            double y3 = card[8];
            double z3 = card[9];
            // Fields 1 to 3, 4 to 6 and 7 to 9 become the three vectors passed to
            // FromVectorsAndOffset, with Vector3D.Null as the offset.
            var x = new Vector3D(x1, y1, z1);
            var y = new Vector3D(x2, y2, z2);
            var z = new Vector3D(x3, y3, z3);
            var m = Matrix3D.FromVectorsAndOffset(x, y, z, Vector3D.Null);
            transformationMap.Add(transno, m);
        }

		private void AddTwoNodedMassElement(SifCard card)
		{
			int elemno = (int)card[0];
			int dim1 = (int)card[2];
			int dim2 = (int)card[3];
			// The card must hold two full square matrices after its four header fields, and the
			// long casts keep dim*dim from overflowing int. Example: dim1 2 and dim2 3 need at
			// least 4 + 4 + 9 = 17 fields.
			if (dim1 < 0 || dim2 < 0 || card.Length < 4 + (long)dim1 * dim1 + (long)dim2 * dim2)
			{
				ReportError(card, "Wrong number of fields.");
				return;
			}
			double[,] M1 = new double[dim1, dim1];
			double[,] M2 = new double[dim2, dim2];
			// Values are read with the row index j changing fastest, filling each matrix column by
			// column. For dim1 2, card[4] is M1[0,0], card[5] is M1[1,0] and card[6] is M1[0,1];
			// M2 continues straight after M1.
			int c = 4;
			for (int i = 0; i < dim1; i++)
			{
				for (int j = 0; j < dim1; j++)
				{
					M1[j, i] = card[c++];
				}
			}
			for (int i = 0; i < dim2; i++)
			{
				for (int j = 0; j < dim2; j++)
				{
					M2[j, i] = card[c++];
				}
			}

			elementMassMatrixMap.Add(elemno, new TwoNodedElementMassMatrix()
			{
				MassMatrix1 = M1,
				MassMatrix2 = M2
			});
		}

        private void AddEccentricity(SifCard card)
        {
            int node = (int)card[0];
            var eccentricity = new Vector3D(card[1], card[2], card[3]);
            // Stored at node number minus one through AddOrSet, so node 1 is at index 0.
            eccentricities.AddOrSet( eccentricity, node - 1);
        }

        private void AddHierarchy(SifCard card)
        {
            int superElementLevel = (int)card[1];
            int superElementType = (int)card[2];
            int superElementModelDimension = (int)card[3];
            // A positive number must refer to an HSUPTRAN card read earlier, because the indexer
            // throws for unknown keys; zero or below means no transform.
            int transformationNumber = (int)card[5];
            int parent = (int)card[6];

            SuperElementHierarchyNode node = new SuperElementHierarchyNode(superElementLevel, superElementType, superElementModelDimension);
            if (transformationNumber > 0)
                node.Transform = transformations[transformationNumber];

            // Parent 0 marks the root, and a later root card replaces an earlier one. Any other
            // parent must already be in hierarchyMap, so parent cards must come before their
            // children.
            if (parent == 0)
            {
                hierarchyRoot = node;
            }
            else
            {
                hierarchyMap[parent].AddChild(node);
            }

            // Keyed by the value from field 1, which later cards use as their parent; a repeated
            // key throws.
            hierarchyMap.Add(superElementLevel, node);
        }

        private void AddGelmnt2Hierarchy(SifCard card)
        {
            int superElementLevel = (int)card[0];
            int superElementNumber = (int)card[1];
            int superElementType = (int)card[2];
            int SuperElementModelDimension = (int)card[3];
            // A GELMNT2 card whose type matches any HIERARCH node is skipped. Only HIERARCH cards
            // read before it count in this check.
            if(hierarchyMap.Any(superElementHierarchyNode=>superElementType == superElementHierarchyNode.Value.SuperElementType))
                return;
            // Fields 4 to 15 supply twelve of the sixteen constructor arguments in groups of
            // three; the fourth argument of each group is 0, 0, 0 and finally 1.
            var transform = new Matrix3D(card[4], card[5], card[6], 0,
                                         card[7], card[8], card[9], 0,
                                         card[10], card[11], card[12], 0,
                                         card[13], card[14], card[15], 1);
            SuperElementHierarchyNode node = new SuperElementHierarchyNode(superElementType) { Transform = transform };
            Gelmnt2HierarchyList.Add(node);
        }

        private void AddHierarchyTransformation(SifCard card)
        {
            // All sixteen matrix values come from fields 2 to 17 in constructor argument order;
            // the transformation number is in field 1.
            var transformationMatrix = new Matrix3D(card[2], card[3], card[4], card[5],
                                                    card[6], card[7], card[8], card[9],
                                                    card[10], card[11], card[12], card[13],
                                                    card[14], card[15], card[16], card[17]);
            int transformationNumber = (int)card[1];
            transformations.Add(transformationNumber, transformationMatrix);
        }
        
        /// <summary>
        /// Names may arrive before or after their load case exists. An existing case is renamed at
        /// once; otherwise the name waits in loadCaseNames, and a later TDLOAD for the same number
        /// overwrites the waiting name.
        /// </summary>
        private void AddLoadCaseName(SifTextCard card)
        {
            int lc = (int) card[1];
            LoadCase loadCase;
            if (loadCaseMap.TryGetValue(lc, out loadCase))
            {
                loadCase.Name = card.Text;
            }
            else
            {
                loadCaseNames[lc] = card.Text;
            }
        }

        private LoadCase GetOrCreateLoadCase(int lc)
        {
            LoadCase loadCase;
            if (loadCaseMap.TryGetValue(lc, out loadCase))
                return loadCase;

            // A new load case is named LC plus its number until a TDLOAD name is applied.
            loadCase = new LoadCase() {LoadCaseNumber = lc, Name = "LC" + lc};
            loadCaseMap[lc] = loadCase;
            return loadCase;
        }

        private Material GetOrCreateMaterial(int matNo)
        {
            Material material;
            if (materialMap.TryGetValue(matNo, out material))
                return material;
            
            // A material first seen through a property card is named MAT plus its number until a
            // TDMATER card renames it.
            material = new Material() {MaterialNumber = matNo, Name = "MAT" + matNo};
            materialMap[matNo] = material;
            return material;
        }

        private void AddLocalCoordinateSystem(SifCard card)
        {
            int transno = (int)card[0];
            double x = card[1];
            double y = card[2];
            double z = card[3];
            // A repeated GUNIVEC number throws from Dictionary.Add.
            localCoordinateSystemMap.Add(transno, new Vector3D(x, y, z));
        }

        private void AddMaterial(SifCard card)
        {
            int materialNumber = (int)card[0];
            Material material = GetOrCreateMaterial(materialNumber);
            // Each property is read only when the ident has a known position for it and the card
            // reaches that field, so a short card leaves earlier values untouched. Example:
            // MISOSEL reads Young's modulus from field 1, Poisson's ratio from 2 and density from
            // 3.
            int densityIndex = GetDensityIndex(card.Ident);
            if (densityIndex != -1 && card.Length>densityIndex)
                material.Density = card[densityIndex];
            int youngsModulusIndex = GetYoungsModulusIndex(card.Ident);
            if (youngsModulusIndex != -1 && card.Length > youngsModulusIndex)
                material.YoungsModulus = card[youngsModulusIndex];
            int poissonsRatioIndex = GetPoissonsRatioIndex(card.Ident);
            if (poissonsRatioIndex != -1 && card.Length > poissonsRatioIndex)
                material.PoissonsRatio = card[poissonsRatioIndex];
            int totalYieldStrengthLogicIndex = GetYieldStrengthLogicIndex(card.Ident);
            // Only MISOSEL has these positions: yield strength is read from field 7, and only when
            // the card also reaches field 6.
            if (totalYieldStrengthLogicIndex != -1 && card.Length > totalYieldStrengthLogicIndex)
            {
                int totalYieldStrengthIndex = GetYieldStrengthIndex(card.Ident);
                if (totalYieldStrengthIndex != -1 && card.Length > totalYieldStrengthIndex)
                    material.YieldStrength = card[totalYieldStrengthIndex];
            }
        }

        /// <summary>
        /// Maps each material ident to the field holding its density, or -1 when density is not
        /// read for that ident.
        /// </summary>
        private int GetDensityIndex(string ident)
        {
            switch (ident)
            {
                case "MISOAL":
                    return 4;
                case "MISOHL":
                    return 1;
                case "MISOHNL":
                    return 1;
                case "MISOPL":
                    return 3;
                case "MISOSEL":
                    return 3;
                case "MISTEL":
                    return 4;
                case "MORSMEL":
                    return 4;
                case "MORSSEL":
                    return 4;
                case "MORSSOL":
                    return 1;
                case "MTENONL":
                    return 4;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Only three idents carry a Young's modulus here; other material cards leave it unset.
        /// </summary>
        private int GetYoungsModulusIndex(string ident)
        {
            switch (ident)
            {
                    
                case "MISOSEL":
                    return 1;
                case "MISTEL":
                    return 1;
                case "MTENONL":
                    return 17;
                default:
                    return -1;
            }
        }

        private int GetYieldStrengthIndex(string ident)
        {
            return ident == "MISOSEL" ? 7 : -1;
        }

        private int GetYieldStrengthLogicIndex(string ident)
        {
            return ident == "MISOSEL" ? 6 : -1;
        }

        /// <summary>
        /// Poisson's ratio positions exist for the same three idents as Young's modulus.
        /// </summary>
        private int GetPoissonsRatioIndex(string ident)
        {
            switch (ident)
            {
                case "MISOSEL":
                    return 2;
                case "MISTEL":
                    return 3;
                case "MTENONL":
                    return 2;
                default:
                    return -1;
            }
        }

        private void AddMaterialName(SifTextCard card)
        {
            int materialNumber = (int) card[1];
            // Naming creates the material if needed, so TDMATER may come before or after the
            // material's property card.
            GetOrCreateMaterial(materialNumber).Name = card.Text;
        }

        private void AddOneNodedMassElement(SifCard card)
        {
            int elemno = (int)card[0];
            int dim = (int)card[1];
            // Only one triangle is stored, so a dim by dim matrix needs dim(dim+1)/2 values after
            // the two header fields. Example: dim 6 needs 2 + 21 = 23 fields. The long arithmetic
            // avoids int overflow for large dim.
            if (dim < 0 || card.Length < 2 + (long)dim * (dim + 1) / 2)
            {
                ReportError(card, "Wrong number of fields.");
                return;
            }

            double[,] M = new double[dim, dim];
            int c = 2;
            // For column i the loop reads rows i to dim-1 and mirrors each value across the
            // diagonal, so the matrix is symmetric. With dim 3, card[2] to card[4] fill column 0,
            // card[5] and card[6] rows 1 and 2 of column 1, and card[7] entry [2,2].
            for (int i = 0; i < dim; i++)
            {
                for (int j = i; j < dim; j++)
                {
                    M[j, i] = card[c++];
                    M[i, j] = M[j, i];
                }
            }

            // Keyed by element number in the map shared with MGLMASS; a repeat throws from
            // Dictionary.Add.
            elementMassMatrixMap.Add(elemno, new OneNodedElementMassMatrix() { MassMatrix = MassMatrix.FromMatrix(M) });
        }

        private void AddGroundSpringElement(SifCard card)
        {
            int stiffnessMatrixNumber = (int)card[0];
            int dim = (int)card[1];
            // Same triangle layout as MGMASS: dim 3 needs 2 + 6 = 8 fields.
            if (dim < 0 || card.Length < 2 + (long)dim * (dim + 1) / 2)
            {
                ReportError(card, "Wrong number of fields.");
                return;
            }

            double[,] k = new double[dim, dim];
            int c = 2;
            for (int i = 0; i < dim; i++)
            {
                for (int j = i; j < dim; j++)
                {
                    k[j, i] = card[c++];
                    k[i, j] = k[j, i];
                }
            }

            stiffnessMatrixMap.Add(stiffnessMatrixNumber, new ElementStiffnessMatrix(k));
        }


        private void AddTwoNodedSpringElement(SifCard card)
        {
            int elemno = (int)card[0];
            int spacedim = (int)card[2];
            int link_dim = (int)card[3];

            // The matrix covers both dimensions together. Example: spacedim 6 and link_dim 6 give
            // a 12 by 12 matrix, which needs 4 + 78 = 82 fields.
            long fullDim = (long)spacedim + link_dim;
            if (spacedim < 0 || link_dim < 0 || card.Length < 4 + fullDim * (fullDim + 1) / 2)
            {
                ReportError(card, "Wrong number of fields.");
                return;
            }

            int dim = spacedim + link_dim;
            double[,] k = new double[dim, dim];
            int c = 4;
            // Read after the four header fields in the same column-by-column triangle order, with
            // mirroring as in the one-noded cards.
            for (int i = 0; i < dim; i++)
            {
                for (int j = i; j < dim; j++)
                {
                    k[j, i] = card[c++];
                    k[i, j] = k[j, i];
                }
            }

            stiffnessMatrixMap.Add(elemno, new ElementStiffnessMatrix(k));
        }
        
        private void AddReference(SifCard card)
        {
            if ( card.Length < 8)
                ReportError(card, "Required fields missing.");
            int elementNo = (int)card[0];
            // A reference to an element not yet created is dropped without a report, so GELREF1
            // must come after the element's GELMNT1 card.
            Element element = GetElement(elementNo);
            if (element == null)
                return;
            int nNodes = element.GetNumberOfNodes();
            ElementDataReference reference = new ElementDataReference(card, nNodes); 
            // A second GELREF1 for the same element throws from Dictionary.Add.
            elementReferences.Add(element, reference);
        }

        private void AddSectionName(SifTextCard card)
        {
            int sectionNumber = (int)card[1];
            // Names are only stored here and Load attaches them to sections at the end; a repeated
            // number throws.
            sectionNames.Add(sectionNumber, card.Text);
        }

        private void AddSurfaceLoads(SifCard card)
        {
            int lc = (int) card[0];
            int loadType = (int) card[1];
            int loadTypeImag = (int) card[2];
            var unit = card[3];
            int elementNo = (int) card[4];
            int nRealParameters = (int) card[5];
            var modification = card[6];
            int NOEDIM = (int)card[7];
            // Parameters follow field 7. The real parts come first, then, when field 2 is nonzero,
            // the same number of imaginary parts. Example: 4 parameters with imaginary parts need
            // 8 + 8 = 16 fields.
            if (nRealParameters < 0 || card.Length < 8 + (long)nRealParameters * (loadTypeImag != 0 ? 2 : 1))
            {
                ReportError(card, "Wrong number of fields.");
                return;
            }
            Complex[] parameters = new Complex[nRealParameters];
            int c = 8;
            for (int i = 0; i < nRealParameters; i++)
            {
                parameters[i] = new Complex(card[c++], 0);
            }

            if (loadTypeImag != 0)
            {
                for (int i = 0; i < nRealParameters; i++)
                {
                    parameters[i] = new Complex(parameters[i].Real, card[c++]);
                }
            }

            // The load case is created before the element check, so a load on a missing element
            // still registers its load case. A waiting TDLOAD name is applied again on every load
            // for that case.
            var loadCase = GetOrCreateLoadCase(lc);
            string name;
            if (loadCaseNames.TryGetValue(lc, out name))
            {
                loadCase.Name = name;
            }
            Element element = GetElement(elementNo);
            if (element == null)
            {
                ReportError(card, "Could not find element {0}.", elementNo);
                return;
            }
                
            // Only load type 3 affects the element, receiving field 7 and the real part of the
            // first parameter; other types only create the load case.
            if (loadType == 3 && parameters.Length > 0) // hydrostatic pressure
            {
                element.AddDummyHydroPressure(lc, NOEDIM, parameters[0].Real);
            }
        }

        private void AddConcept(SifCard card)
        {
            // Field 0 is not read; the concept number is field 1. The part list starts at field 7
            // and the parent list follows it directly, so 2 parts and 1 parent occupy fields 7, 8
            // and 9.
            int conceptNumber = (int) card[1];
            int conceptType = (int) card[2];
            int conceptRole = (int) card[3];
            int noElements = (int) card[4];
            // Missing part and parent counts default to 0, giving empty lists.
            int noParts = card.Length > 5 ? (int) card[5] : 0;
            int noParentConcepts = card.Length > 6 ? (int) card[6] : 0;
            var nodes = new List<int>();
            int c = 7;
            for (int i = 0; i < noParts; i++)
            {
                int part = (int) card[c++];
                nodes.Add(part);
            }
            var parentConcepts = new List<int>();
            for (int i = 0; i < noParentConcepts; i++)
            {
                int parent = (int) card[c++];
                parentConcepts.Add(parent);
            }
            StructureConcept concept = new StructureConcept(conceptNumber, (ConceptType) conceptType, (ConceptRole) conceptRole, noElements, nodes , parentConcepts);
            conceptMap.Add(concept.ConceptNumber, concept);
        }

        private void AddConceptFiniteElementRepresentation(SifCard card)
        {
            if ( card.Length < 3 )
            {
                ReportError(card, "Wrong number of fields.");
                return;
            }
            int conceptNumber = (int) card[1];
            StructureConcept concept;
            if (!conceptMap.TryGetValue(conceptNumber, out concept))
            {
                ReportError(card, "StructureConcept not found.");
                return;
            }
            // The rest of the card is a run of groups: element type, count, then that many
            // numbers. Type 1 adds node numbers and type 2 element numbers. Type 3 or any other
            // type is still consumed so the next group lines up. Example: fields 2 onward of 2, 1,
            // 1, 5, 2, 2, 10, 11 give node 5 and elements 10 and 11.
            int nRepr = (int)card[2];
            int c = 3;
            for (int i = 0; i < nRepr; i++)
            {
                int elementType = (int)card[c++];
                var nums = (int)card[c++];
                for (int j = 0; j < nums; j++)
                {
                    int elmNo = (int)card[c++];
                    switch (elementType)
                    {
                        case 1:
                            concept.nodes.Add(elmNo);
                            break;
                        case 2:
                            concept.elements.Add(elmNo);
                            break;
                        case 3:
                            break;
                    }
                }
            }
        }

        private void AddConceptHydrodynamicAttributes(SifCard card)
        {
            HydrodynamicConceptPropertyAttributes attr = new HydrodynamicConceptPropertyAttributes();
            int attributesNumber = (int) card[1];
            int numProperties = (int) card[2];
            int c = 3;
            // Properties come as pairs of ident number and value, starting at field 3.
            for (int j = 0; j < numProperties; j++)
            {
                int propIdentNumber = (int)card[c++];
                double propValue = card[c++];
                attr.SetProperty(propIdentNumber, propValue);
            }

            // A repeated attribute set number throws from Dictionary.Add.
            conceptPropertyAttributes.Add(attributesNumber, attr);
        }

        private void AddConceptName(SifTextCard card)
        {
            // Names sit in their own map, so TDSCONC may come before or after its SCONCEPT card.
            conceptNames.Add((int) card[1], card.Text);
        }

        private void AddConceptPropertyList(SifCard card)
        {
            ConceptPropertyList propertyList = new ConceptPropertyList();

            int propertyListNumber = (int) card[1];
            int numSelectors = (int) card[2];
            int c = 3;
            // Selector references come as number and multiplicity pairs from field 3;
            // GetPropertyAttributes resolves the numbers later.
            for (int i = 0; i < numSelectors; i++)
            {
                int selectorRefNumber = (int) card[c++];
                int selectorRefMult = (int) card[c++];
                propertyList.selectors.Add(new ConceptPropertySelectorRef(selectorRefNumber, selectorRefMult));
            }

            conceptPropertyLists.Add(propertyListNumber, propertyList);
        }

        private void AddConceptPropertySelector(SifCard card)
        {
            var propertySelector = new ConceptPropertySelector();
            int propertySelectorNumber = (int) card[1];
            int noAttributes = (int) card[2];
            int c = 3;
            // Attribute references come as number and multiplicity pairs from field 3. They point
            // into conceptPropertyAttributes and are resolved only when GetPropertyAttributes is
            // enumerated.
            for (int i = 0; i < noAttributes; i++)
            {
                int selectorRefNumber = (int) card[c++];
                int attRefMult = (int) card[c++];
                propertySelector.attributes.Add(new ConceptPropertyAttributeRef(selectorRefNumber, attRefMult));
            }

            conceptPropertySelectors.Add(propertySelectorNumber, propertySelector);
        }

        private void ParseIdent(SifCard card)
        {
            SuperElementLevel = (int) card[0];
            // This type number is also what GetHierarchy gives its default root.
            SuperElementTypeNumber = (int) card[1];
            SuperElementModelDimension = (int) card[2];
        }

        private void AddUnits(SifCard card)
        {
            double lengthFactor = card[2];
            double forceFactor = card[3];
            double tempFactor = card[4];

            // Each test is an absolute tolerance: the reference minus the factor must be under
            // 0.001. Example: 1.0004 gives m and 0.0008 gives mm. Any other length factor throws,
            // which ends Load.
            if (Math.Abs(1 - lengthFactor) / 0.001 < 1) {
                lengthUnit = "m";
            } else if (Math.Abs(0.001 - lengthFactor) / 0.001 < 1) {
                lengthUnit = "mm";
            } else if (Math.Abs(0.3048 - lengthFactor) / 0.001 < 1) {
                lengthUnit = "ft";
            } else {
                throw new Exception("Length factor not recognized on Units card.");
            }

            // The mass unit follows from force and length together. N with m gives kg, N with mm
            // gives tonne, kN with m gives tonne and lbf with ft gives slug; every other pairing
            // throws.
            if (Math.Abs(1 - forceFactor) / 0.001 < 1) {
                forceUnit = "N";
                if (lengthUnit == "m") {
                    massUnit = "kg";
                } else if (lengthUnit == "mm") {
                    massUnit = "tonne";
                } else {
                    throw new Exception("Unit combination not supported. " + forceUnit + " and " + lengthUnit);
                }
            } else if (Math.Abs(1000 - forceFactor) / 0.001 < 1)  {
                forceUnit = "kN";
                if (lengthUnit == "m") {
                    massUnit = "tonne";
                } else {
                    throw new Exception("Unit combination not supported. " + forceUnit + " and " + lengthUnit);
                }
            } else if (Math.Abs(4.44822216 - forceFactor) / 0.001 < 1)  {
                forceUnit = "lbf";
                if (lengthUnit == "ft") {
                    massUnit = "slug";
                } else {
                    throw new Exception("Unit combination not supported. " + forceUnit + " and " + lengthUnit);
                }
            } else if (Math.Abs(4448.22216 - forceFactor) / 0.001 < 1) {
                // kipf is recognized only so the exception can name it; no length is accepted with
                // it.
                forceUnit = "kipf";
                throw new Exception("Unit combination not supported. " + forceUnit + " and " + lengthUnit);
            } else {
                // Only this message includes the card's line number.
                throw new Exception(string.Format("Model file line number {0}: Force factor {1:E} not supported on UNITS card.", card.LineNumber, forceFactor));
            }

            // Temperature factors use the same tolerance; 1 gives C and the second factor gives F,
            // and anything else throws.
            if (Math.Abs(1 - tempFactor) / 0.001 < 1) {
                tempUnit = "C";
            } else if (Math.Abs(0.5555555 - tempFactor) / 0.001 < 1) {
                tempUnit = "F";
            } else {
                throw new Exception("Temperature factor not recognized on Units card.");
            }
        }

        private void AddCoord(SifCard card)
        {
            // Node numbers are one-based and stored at number minus one. GCOORD 5 on an empty list
            // adds four Undefined entries, then the point at index 4. A later GCOORD 2 overwrites
            // index 1.
            int nodeNumber = (int) card[0] - 1;

            while (nodeCoordinates.Count < nodeNumber)
            {
                nodeCoordinates.Add(Point3D.Undefined);
            }

            Point3D p = new Point3D(card[1], card[2], card[3]);

            if (nodeNumber == nodeCoordinates.Count)
            {
                nodeCoordinates.Add(p);
            }
            else
            {
                nodeCoordinates[nodeNumber] = p;
            }
        }

        private void AddNode(SifCard card)
        {
            int externalNodeNumber = (int) card[0];
            int internalNodeNumber = (int) card[1];
            // Nodes must arrive with internal numbers 1, 2, 3 in order. A mismatch is reported,
            // but the node is still appended at the next position, so indexes follow card order
            // rather than field 1.
            if (internalNodeNumber != externalNodeNumbers.Count + 1)
            {
                ReportError(card, "Internal node number is not increasing.");
            }
            externalNodeNumbers.Add(externalNodeNumber);
            // Placeholder that keeps nodeMasses index-aligned with externalNodeNumbers until a
            // BNMASS card fills it.
            nodeMasses.Add(null);
        }

        private void AddBoundaryCondition(SifCard card)
        {
            NodeBoundaryCondition nodeBoundaryCondition = new NodeBoundaryCondition()
            {
                NodeNumber = (int) card[0],
                DegreesOfFreedom = (int) card[1],
                NodeBoundaryConditonCodes = new List<int>()
            };

            // Only the first BNBCD card for a node is kept; later ones are dropped without a
            // report.
            if (boundaryConditonsNodes.Any(x => x.NodeNumber == nodeBoundaryCondition.NodeNumber))
                return;
            
            if (card.Length < nodeBoundaryCondition.DegreesOfFreedom + 2)
            {
                ReportError(card, "Wrong number of fields.");
                return;
            }

            // Codes are taken from fields 2 to DegreesOfFreedom + 1. Example: 6 degrees of freedom
            // need 8 fields.
            for (int i = 1; i <= nodeBoundaryCondition.DegreesOfFreedom; i++)
            {
                nodeBoundaryCondition.NodeBoundaryConditonCodes.Add((int) card[1 + i]);
            }

            boundaryConditonsNodes.Add(nodeBoundaryCondition);
        }

        private void AddNodeMass(SifCard card)
        {
            int Nodeno = (int) card[0];
            int NOMDIM = (int) card[1];
            // NOMDIM mass values follow the two header fields, so the card needs NOMDIM + 2
            // fields.
            if (NOMDIM < 0 || card.Length < (long)NOMDIM + 2)
            {
                ReportError(card, "Wrong number of fields.");
                return;
            }

            // The node must already have been declared by GNODE, since nodeMasses grows only
            // there; a BNMASS card before its GNODE is reported and dropped.
            if (Nodeno < 1 || Nodeno > nodeMasses.Count)
            {
                ReportError(card, "Node {0} not found.", Nodeno);
                return;
            }

            double[] Ms = new double[NOMDIM];
            for (int i = 0; i < NOMDIM; i++)
            {
                Ms[i] = card[2 + i];
            }

            int no = Nodeno - 1;
            nodeMasses[no] = Ms;
        }
        
        private void AddElement(Element e)
        {
            // Stored at element number minus one through AddOrSet, matching the index GetElement
            // uses.
            elements.AddOrSet(e, e.ElementNumber - 1);
        }

        private void AddElement(SifCard card)
        {
            // The factory returns null for types it cannot build; field 2 is read as the element
            // type only for the report.
            Element e = ElementFactory.CreateElement(card);
            if (e == null)
            {
                ReportError(card, "Could not create element of type {0}.", (ElementType) (int) card[2]);
                return; 
            }

            AddElement(e);
        }

        private void AddSetName(SifTextCard card)
        {
            int setNo = (int) card[1];
            Set set = GetOrCreateSet(setNo);
            set.Name = card.Text;
        }

        private Set GetSet(int setNo)
        {
            // One-based set numbers past the end of the list give null, which tells GetOrCreateSet
            // to create the set.
            if (setNo - 1 >= sets.Count)
                return null;
            return sets[setNo - 1];
        }

        private Set GetOrCreateSet(int setNo)
        {
            var set = GetSet(setNo);
            if (set != null)
                return set;
            
            set = new Set() {SetNumber = setNo};
            // Stored at set number minus one, matching the index GetSet reads.
            sets.AddOrSet(    set, setNo - 1);
            return set;
        }

        private void AddSetMembers(SifCard card)
        {
            int number = (int) card[0];
            int setNumber = (int) card[1];
            Set set = GetOrCreateSet(setNo: setNumber);
            SetGroup setGroup = new SetGroup();
            setGroup.Type = (SetType) (int) card[3];
            setGroup.OriginType = (SetOriginType) (int) card[4];
            // Field 0 is taken as the card's own field count, so members are fields 5 up to field
            // 0 minus 1. Example: a value of 8 gives members in fields 5, 6 and 7. Field 2 is not
            // read.
            int c = number - 5;
            for (int i = 0; i < c; i++)
            {
                var member = (int)card[5+i];
                setGroup.Members.Add(member);
            }

            // Any type other than ElementSet is filed as a node set group.
            if (setGroup.Type == SetType.ElementSet)
            {
                set.ElementSetGroups.Add(setGroup);
            }
            else
            {
                set.NodeSetGroups.Add(setGroup);
            }
        }

        private void AddCard(SifCard card, SuperElementLoadingOptions options)
        {
            // Idents without a case are skipped silently, so unsupported cards do not stop the
            // load.
            switch (card.Ident)
            {
                case "IDENT":
                    ParseIdent(card);
                    break;
                case "UNITS":
                    AddUnits(card);
                    break;
                case "HIERARCH":
                    AddHierarchy(card);
                    break;
                case "GELMNT2":
                    AddGelmnt2Hierarchy(card);
                    break;
                case "HSUPTRAN":
                    AddHierarchyTransformation(card);
                    break;
                case "GCOORD":
                    AddCoord(card);
                    break;
                case "GNODE":
                    AddNode(card);
                    break;
                case "BNBCD":
                    AddBoundaryCondition(card);
                    break;
                case "MISOHNL":
                case "MISOSEL":
                case "MORSSEL":
                case "MORSSOL":
                case "MORSMEL":
                case "MTENONL":
                case "MISOAL":
                case "MISOHL":
                case "MISOPL":
                case "MISTEL":
                    AddMaterial(card);
                    break;
                case "GELMNT1":
                    AddElement(card);
                    break;
                case "GBEAMG":
                    AddBeamData(card);
                    break;
                case "GBARM":
                case "GCHAN":
                case "GLSEC":
                case "GIORH":
                case "GPIPE":
                case "GUSYI":
                case "GIORHR":
                case "GCHANR":
                case "GLSECR":
                case "GBOX":
                    AddBeamSection(card);
                    break;
                case "GELTH":
                    AddThickness(card);
                    break;
                case "GECCEN":
                    AddEccentricity(card);
                    break;
                case "TDMATER":
                    // Text idents are cast with as, so the handlers depend on the reader returning
                    // SifTextCard for these idents.
                    AddMaterialName(card as SifTextCard);
                    break;
                case "TDSECT":
                    AddSectionName(card as SifTextCard);
                    break;
                case "TDLOAD":
                    AddLoadCaseName(card as SifTextCard);
                    break;
                case "TDSETNAM":
                    // With IgnoreSets, both set names and set members are skipped, and GetSets
                    // stays empty.
                    if (options.IgnoreSets)
                        break;
                    AddSetName(card as SifTextCard);
                    break;
                case "GSETMEMB":
                    if (options.IgnoreSets)
                        break;
                    AddSetMembers(card);
                    break;
                // coordinate transformations
                case "BNTRCOS":
                    AddTransformation(card);
                    break;
                // Local coordinate system
                case "GUNIVEC":
                    AddLocalCoordinateSystem(card);
                    break;
                case "GELREF1":
                    AddReference(card);
                    break;
                case "MGMASS":
                    AddOneNodedMassElement(card);
                    break;
                case "MGSPRNG":
                    AddGroundSpringElement(card);
                    break;
                case "MSHGLSP":
                    AddTwoNodedSpringElement(card);
                    break;
                case "MGLMASS":
                    AddTwoNodedMassElement(card);
                    break;
                case "BNMASS":
                    AddNodeMass(card);
                    break;
                case "BEUSLO":
                    AddSurfaceLoads(card);
                    break;
                case "SCONCEPT":
                    AddConcept(card);
                    break;
                case "SCONMESH":
                    AddConceptFiniteElementRepresentation(card);
                    break;
                case "SCONPLIS":
                    AddConceptPropertyList(card);
                    break;
                case "SPROSELE":
                    AddConceptPropertySelector(card);
                    break;
                case "SPROHYDR":
                    AddConceptHydrodynamicAttributes(card);
                    break;
                case "TDSCONC":
                    AddConceptName(card as SifTextCard);
                    break;
                    
            }
        }
        
    }
}
