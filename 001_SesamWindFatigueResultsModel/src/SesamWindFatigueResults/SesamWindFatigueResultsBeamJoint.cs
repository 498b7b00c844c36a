using System.Xml.Serialization;

namespace SesamWindFatigueResults
{
    /// <summary>
    /// One end of a beam.
    /// </summary>
    public class SesamWindFatigueResultsBeamJoint
    {
        [XmlElement("Position")]
        public SesamWindFatigueResultsBeamJointPosition[] Position { get; set; }
    }
}
