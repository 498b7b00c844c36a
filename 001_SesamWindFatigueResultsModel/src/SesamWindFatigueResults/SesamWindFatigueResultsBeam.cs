using System.Xml.Serialization;

namespace SesamWindFatigueResults
{
    /// <summary>
    /// The fatigue damage of one beam, by joint, position and hotspot.
    /// </summary>
    public class SesamWindFatigueResultsBeam
    {
        public int InternalNumber { get; set; }

        public string ElementName { get; set; }

        [XmlElement("Joint")]
        public SesamWindFatigueResultsBeamJoint[] Joint { get; set; }
    }
}
