namespace GALDALOR.Sesam.Commons.ElementModel
{
    #region Using Directives

    using System.Collections.Generic;
    using System.Linq;

    #endregion

    /// <summary>
    /// Elements and nodes belong to concepts.
    /// </summary>
    public class StructureConcept
    {
        #region Constants and Fields

        /// <summary>
        /// Joints are other concepts connected to this one.
        /// <remarks>
        /// The parent and role are given in the property CONCEPT.
        /// </remarks>
        /// </summary>
        private readonly int[] joints;

        /// <summary>
        /// The other concepts belonging to this one.
        /// <remarks>
        /// The parent and role are given in the property CONCEPT.
        /// </remarks>
        /// </summary>
        private readonly int[] parts;

        /// <summary>
        /// The elements this concept contains.
        /// </summary>
        internal readonly IList<int> elements = new List<int>();

        /// <summary>
        /// The nodes this concept contains.
        /// </summary>
        internal readonly IList<int> nodes = new List<int>();

        /// <summary>
        /// The parent concept number.
        /// </summary>
        private readonly int parentConcept;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="StructureConcept" /> class.
        /// </summary>
        /// <param name="conceptNumber">
        /// The concept number.
        /// </param>
        /// <param name="type">
        /// The concept type.
        /// </param>
        /// <param name="role">
        /// The concept role.
        /// </param>
        /// <param name="parentConcept">
        /// The parent concept number.
        /// </param>
        /// <param name="parts">
        /// The part concepts.
        /// </param>
        /// <param name="joints">
        /// The joint concepts.
        /// </param>
        public StructureConcept(int conceptNumber, ConceptType type, ConceptRole role, int parentConcept, IEnumerable<int> parts, IEnumerable<int> joints)
        {
            this.ConceptNumber = conceptNumber;
            this.ConceptRole = role;
            this.ConceptType = type;
            this.parentConcept = parentConcept;
            // ToArray takes a snapshot of the part and joint numbers, so later changes to the
            // caller's sequences do not reach this concept; null for either sequence throws here.
            this.parts = parts.ToArray();
            this.joints = joints.ToArray();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the concept number.
        /// </summary>
        /// <value>
        /// The number in a series counting from 1.
        /// </value>
        public int ConceptNumber { get; private set; }

        /// <summary>
        /// Gets the concept role.
        /// </summary>
        /// <value>
        /// The concept role.
        /// </value>
        public ConceptRole ConceptRole { get; private set; }

        /// <summary>
        /// Gets the concept type.
        /// </summary>
        /// <value>
        /// The concept type.
        /// </value>
        public ConceptType ConceptType { get; private set; }

        /// <summary>
        /// Gets the concept name.
        /// </summary>
        /// <value>
        /// Concept name.
        /// </value>
        public string Name { get; private set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Gets the parent concept from the element.
        /// </summary>
        /// <param name="parent">
        /// The parent.
        /// </param>
        /// <returns>
        /// The concept.
        /// </returns>
        public StructureConcept GetParentConcept(SuperElement parent)
        {
            // Resolves the stored parent number through the given super element at call time, so
            // the result depends on which super element is passed in.
            return parent.GetConcept(this.parentConcept);
        }

        /// <summary>
        /// Gets the concept property attributes (if any).
        /// </summary>
        /// <value>
        /// The concept property attributes;
        /// </value>
        public IEnumerable<ConceptPropertyAttributes> PropertyAttributes { get; private set; }

        /// <summary>
        /// Gets the elements in the concept.
        /// </summary>
        /// <param name="parent">
        /// The super element.
        /// </param>
        /// <returns>
        /// An enumeration of elements.
        /// </returns>
        public IEnumerable<Element> GetElements(SuperElement parent)
        {
            // Lazy: element numbers are looked up only when enumerated, so elements added to the
            // list before enumeration are included.
            return this.elements.Select(parent.GetElement);
        }

        /// <summary>
        /// Gets the joints in the concept.
        /// </summary>
        /// <param name="parent">
        /// The super element.
        /// </param>
        /// <returns>
        /// An enumeration of joints.
        /// </returns>
        public IEnumerable<StructureConcept> GetJoints(SuperElement parent)
        {
            // Joint numbers are resolved lazily through the given super element on each
            // enumeration.
            return this.joints.Select(parent.GetConcept);
        }

        /// <summary>
        /// Gets the parts in the concept.
        /// </summary>
        /// <param name="parent">
        /// The super element.
        /// </param>
        /// <returns>
        /// An enumeration of parts.
        /// </returns>
        public IEnumerable<StructureConcept> GetParts(SuperElement parent)
        {
            // Part numbers are resolved lazily through the given super element on each
            // enumeration.
            return this.parts.Select(parent.GetConcept);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initializes the specified temporary data.
        /// </summary>
        /// <param name="temporaryData">
        /// The temporary data.
        /// </param>
        internal void Initialize(SuperElementLoader temporaryData)
        {
            // Name and PropertyAttributes stay null until this runs, so Initialize must be called
            // before they are read.
            this.PropertyAttributes = temporaryData.GetPropertyAttributes(this.ConceptNumber);
            this.Name = temporaryData.GetConceptName(this.ConceptNumber);
        }

        #endregion
    }
}
