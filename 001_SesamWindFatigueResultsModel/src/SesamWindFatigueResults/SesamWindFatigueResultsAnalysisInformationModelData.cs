/*
 * Sizes of the structure model as XmlSerializer reads them. The node and element counts parse as
 * integers and are 0 when absent, while the last three counts stay as text.
 */
using System.Xml.Serialization;

namespace SesamWindFatigueResults
{
    /// <summary>
    /// The size of the structure model.
    /// </summary>
    public class SesamWindFatigueResultsAnalysisInformationModelData
    {
        public int NumberOfNodes { get; set; }

        public int NumberOfElements { get; set; }

        public int ElementsBetweenSeaLevelAndMudLine { get; set; }

        public string NumberOfWaveComponents { get; set; }

        public string NumberOfScreenedElements { get; set; }

        public string NumberOfHotspots { get; set; }
    }
}
