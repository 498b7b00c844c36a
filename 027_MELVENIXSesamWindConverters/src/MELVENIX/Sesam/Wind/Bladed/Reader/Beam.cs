using OBBEBEX.One.Geometry;

namespace MELVENIX.Sesam.Wind.Bladed.Reader
{
    /// <summary>
    /// A member of a Bladed multi-member structure: its number, end nodes and material.
    /// </summary>
    public class Beam
    {
        public int Number { get; set; }

        public int StartNodeNumber { get; set; }

        public int EndNodeNumber { get; set; }

        public Point3D StartNode { get; set; }

        public Point3D EndNode { get; set; }

        public string MaterialName { get; set; }
    }
}
