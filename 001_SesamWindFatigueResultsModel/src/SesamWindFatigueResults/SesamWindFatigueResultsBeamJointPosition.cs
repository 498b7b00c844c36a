using System.Xml.Serialization;

namespace SesamWindFatigueResults
{
    /// <summary>
    /// One position around the joint.
    /// </summary>
    public class SesamWindFatigueResultsBeamJointPosition
    {
        [XmlElement("Hotspot")]
        public SesamWindFatigueResultsBeamJointPositionHotspot[] Hotspot { get; set; }
    }
}
