using System.Globalization;
using OBBEBEX.One.Geometry;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// Presenting a node.
    /// </summary>
    public class Node
    {
        /// <summary>
        /// Gets the degrees of freedom.
        /// </summary>
        public int[] DegreesOfFreedom { get; internal set; }

        /// <summary>
        /// Gets the external node number.
        /// </summary>
        public int ExternalNodeNumber { get; internal set;}

        /// <summary>
        /// Gets the mass.
        /// </summary>
        public double[] Mass { get; internal set; }

        /// <summary>
        /// Gets the node number.
        /// </summary>
        public int NodeNumber { get; internal set; }

        /// <summary>
        /// Gets the node position.
        /// </summary>
        public Point3D Position { get; internal set; }

        /// <summary>
        /// Returns a string presenting the properties of a node.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Invariant culture keeps the decimal separator as '.' whatever the machine locale.
            return $"{NodeNumber} ({Position.ToString("0.0", CultureInfo.InvariantCulture)})";
        }
    }
}
