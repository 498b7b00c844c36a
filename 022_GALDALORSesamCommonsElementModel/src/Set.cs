using System.Collections.Generic;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// Containing a set.
    /// </summary>
    public class Set
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="Set"/> class.
        /// </summary>
        public Set()
        {
            // Both lists start empty and are never null. Callers add groups to them directly.
            ElementSetGroups = new List<SetGroup>();
            NodeSetGroups = new List<SetGroup>();
        }

        /// <summary>
        /// Gets the element set groups.
        /// </summary>
        public List<SetGroup> ElementSetGroups { get; private set; }

        /// <summary>
        /// Gets the node set groups.
        /// </summary>
        public List<SetGroup> NodeSetGroups { get; private set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the set number.
        /// </summary>
        public int SetNumber { get; set; }

        /// <summary>
        /// Returns a string presenting the properties of a set.
        /// </summary>
        public override string ToString()
        {
            // A null Name prints as an empty string, giving for example " - 5".
            return Name + " - " + SetNumber;
        }
    }
}
