/*
 * Groups a flat coordinate list into elements, given the coordinates per panel.
 */
using System.Collections.Generic;

namespace MELVENIX.Sesam.Commons.IO.Hydro.WamitFiles
{
    public interface ICoordinateProcessor
    {
        List<Element> ArrangeCoordinates(IList<double> coordinates, int coordinatesPerPanel);
    }
}
