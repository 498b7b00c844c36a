using System.Collections.Generic;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// Presenting a NODEBCON.
    /// </summary>
    public class NodeBoundaryCondition
    {
        /// <summary>
        /// Gets the node number.
        /// </summary>
        public int NodeNumber { get; internal set; }
        /// <summary>
        /// The degrees of freedom.
        /// </summary>
        public int DegreesOfFreedom { get; internal set; }
        /// <summary>
        /// Gets Node boundary condition code.
        /// </summary>
        public List<int> NodeBoundaryConditonCodes { get; internal set; }
    }
}
