using System.Collections.Generic;

namespace MELVENIX.Sesam.Wind.DamageResults
{
    /// <summary>
    /// One row of an ULS results table: a member (member check) or a joint (punch check) with its
    /// highest utilisation over all load cases and runs.
    /// </summary>
    public class UlsResultsTableRow
    {
        /// <summary>
        /// The member of a member check row; empty for a punch check row.
        /// </summary>
        public string Member { get; set; } = string.Empty;

        /// <summary>
        /// The joint of a punch check row; empty for a member check row.
        /// </summary>
        public string Joint { get; set; } = string.Empty;

        public UlsResult MaximumUlsOfRuns { get; set; }

        /// <summary>
        /// The highest utilisation of each Framework run, index = run number.
        /// </summary>
        public List<double> UtilizationRuns { get; set; } = new List<double>();

        /// <summary>
        /// A utilisation above 1 fails the check.
        /// </summary>
        public bool CheckPassed => MaximumUlsOfRuns == null || MaximumUlsOfRuns.Utilization <= 1.0;

        /// <summary>
        /// All utilisations of the member or joint, for the detailed view.
        /// </summary>
        public List<UlsResult> Results { get; set; } = new List<UlsResult>();
    }
}
