using System.Xml.Serialization;

namespace SesamWindFatigueResults
{
    /// <summary>
    /// One hotspot and its summed damage.
    /// </summary>
    public class SesamWindFatigueResultsBeamJointPositionHotspot
    {
        public double DamageSum { get; set; }
    }
}
