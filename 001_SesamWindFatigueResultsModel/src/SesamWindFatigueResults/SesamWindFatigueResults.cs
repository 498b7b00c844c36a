using System.Xml.Serialization;

namespace SesamWindFatigueResults
{
    /// <summary>
    /// The record of one load case run, ApplicationsUsed.xml: the Sesam programs that ran, facts about the analysis, and the fatigue damage of each beam.
    /// </summary>
    [XmlRoot("SesamWindFatigueResults", Namespace = "", IsNullable = false)]
    public class SesamWindFatigueResults
    {
        [XmlArrayItem("Application", IsNullable = false)]
        public SesamWindFatigueResultsApplication[] ApplicationsUsed { get; set; }

        public SesamWindFatigueResultsAnalysisInformation AnalysisInformation { get; set; }

        [XmlElement("Beam")]
        public SesamWindFatigueResultsBeam[] Beam { get; set; }
    }
}
