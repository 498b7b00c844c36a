/*
 * Reads a flat list of coordinates from a reader, given the expected panel count and coordinates
 * per panel.
 */
using System.Collections.Generic;
using System.IO;

namespace MELVENIX.Sesam.Commons.IO.Hydro.WamitFiles
{
    public interface ICoordinateReader
    {
        List<double> ReadCoordinatesFromFile(StreamReader fileStreamReader, int numberOfExpectedPanels, int coordinatesPerPanel);
    }
}
