/*
 * Holds the simulation length and three time steps as doubles read by XmlSerializer, and each
 * absent element leaves 0.
 */
using System.Xml.Serialization;

namespace SesamWindFatigueResults
{
    /// <summary>
    /// The simulation length and time steps.
    /// </summary>
    public class SesamWindFatigueResultsAnalysisInformationTiming
    {
        public double SimulationLength { get; set; }

        public double WaveTimeStep { get; set; }

        public double StructuralAnalysisTimeStep { get; set; }

        public double FinalTimeStep { get; set; }
    }
}
