using System.Collections.Generic;

namespace MELVENIX.Sesam.Wind.DamageResults
{
    /// <summary>
    /// One row of the fatigue (FLS) results table: the accumulated damage of one hotspot.
    /// </summary>
    public class DamageResultsTableRow
    {
        public string ElementName { get; set; }

        public int ElementNumber { get; set; }

        public string JointName { get; set; }

        public string SideDescription { get; set; }

        public int HotspotNr { get; set; }

        /// <summary>
        /// The scaled damage summed over load cases and runs.
        /// </summary>
        public double Damage { get; set; }

        /// <summary>
        /// The scaled damage of each Framework run, index = run number.
        /// </summary>
        public List<double> DamageLifetime { get; set; } = new List<double>();

        /// <summary>
        /// The load case that gives the largest part of the damage.
        /// </summary>
        public string WorstLoadCaseId { get; set; }

        public string WorstLoadCaseName { get; set; }

        /// <summary>
        /// The damages of the hotspot per load case and run, for the detailed view.
        /// </summary>
        public List<Damage> Damages { get; set; } = new List<Damage>();
    }
}
