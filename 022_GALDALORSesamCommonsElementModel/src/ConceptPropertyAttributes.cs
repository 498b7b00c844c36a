using System.Collections.Generic;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// Holds a type number and a reference number, both passed in at construction and read-only
    /// afterwards.
    /// </summary>
    internal class ConceptPropertyAttributeRef
    {
        public ConceptPropertyAttributeRef(int typeprop, int irpattr)
        {
            PropertyAttributeTypeNumber = typeprop;
            ReferenceNumber = irpattr;
        }

        public int PropertyAttributeTypeNumber { get; private set; }

        public int ReferenceNumber { get; private set; }
    }

    /// <summary>
    /// Concept property attributes shared between properties.
    /// </summary>
    public abstract class ConceptPropertyAttributes
    {
        /// <summary>
        /// The typeattr code selects which value is set. Subclasses decide which codes they accept.
        /// </summary>
        internal abstract void SetProperty(int typeattr, double value);
    }

    internal class ConceptPropertyList
    {
        public ConceptPropertyList()
        {
            selectors = new List<ConceptPropertySelectorRef>();
        }

        /// <summary>
        /// Created empty in the constructor and never replaced, since the setter is private.
        /// </summary>
        internal List<ConceptPropertySelectorRef> selectors { get; private set;}
    }

    internal class ConceptPropertySelector
    {
        public ConceptPropertySelector()
        {
            attributes = new List<ConceptPropertyAttributeRef>();
        }

        internal List<ConceptPropertyAttributeRef> attributes { get; private set; }
    }

    internal class ConceptPropertySelectorRef
    {
        public ConceptPropertySelectorRef(int typeprop, int irpattr)
        {
            PropertyAttributeTypeNumber = typeprop;
            ReferenceNumber = irpattr;
        }

        public int PropertyAttributeTypeNumber { get; private set; }

        public int ReferenceNumber { get; private set; }
    }

    /// <summary>
    /// Concept property attributes specifying Hydrodynamic coefficients.
    /// </summary>
    public class HydrodynamicConceptPropertyAttributes : ConceptPropertyAttributes
    {
        /// <summary>
        /// The drag coefficient in local X direction.
        /// </summary>
        public double DragCoefficientX { get; private set; }

        /// <summary>
        /// The drag coefficient in local Y direction.
        /// </summary>
        public double DragCoefficientY { get; private set; }

        /// <summary>
        /// The drag coefficient in local Z direction.
        /// </summary>
        public double DragCoefficientZ { get; private set; }

        /// <summary>
        /// The ratio of flooding between area in [0-1] where 0 means no flooding.
        /// </summary>
        public double FloodingCoefficient { get; private set; }

        /// <summary>
        /// The inertia coefficient in local X direction.
        /// </summary>
        public double InertiaCoefficientX { get; private set; }

        /// <summary>
        /// The inertia coefficient in local Y direction.
        /// </summary>
        public double InertiaCoefficientY { get; private set; }

        /// <summary>
        /// The inertia coefficient in local Z direction.
        /// </summary>
        public double InertiaCoefficientZ { get; private set; }

        internal override void SetProperty(int typeattr, double value)
        {
            // Codes 500 to 506 map to flooding, then drag X, Y, Z, then inertia X, Y, Z. Any other
            // code is ignored without error, and a repeated code overwrites the earlier value.
            switch (typeattr)
            {
                case 500:
                    FloodingCoefficient = value;
                    break;
                case 501:
                    DragCoefficientX = value;
                    break;
                case 502:
                    DragCoefficientY = value;
                    break;
                case 503:
                    DragCoefficientZ = value;
                    break;
                case 504:
                    InertiaCoefficientX = value;
                    break;
                case 505:
                    InertiaCoefficientY = value;
                    break;
                case 506:
                    InertiaCoefficientZ = value;
                    break;
            }
        }
    }
}
