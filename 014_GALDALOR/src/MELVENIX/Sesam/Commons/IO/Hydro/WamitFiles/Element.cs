using System.Collections.Generic;

namespace MELVENIX.Sesam.Commons.IO.Hydro.WamitFiles
{
    /// <summary>
    /// One panel of a Wamit geometry file, as its coordinates x, y, z of each vertex in turn.
    /// </summary>
    public class Element
    {
        public Element(IEnumerable<double> coordinates)
        {
            this.Coordinates = new List<double>(coordinates);
        }

        public List<double> Coordinates { get; }
    }
}
