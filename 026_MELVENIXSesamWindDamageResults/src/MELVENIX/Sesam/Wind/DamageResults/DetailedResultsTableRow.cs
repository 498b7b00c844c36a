using System.Collections.Generic;

namespace MELVENIX.Sesam.Wind.DamageResults
{
    /// <summary>
    /// One load case of the detailed view of a fatigue row (damage) or an ULS row (utilisation).
    /// </summary>
    public class DetailedResultsTableRow
    {
        public string LoadCaseId { get; set; }

        public string LoadCaseName { get; set; }

        /// <summary>
        /// FLS: the scaled damage summed over the runs. ULS: the highest utilisation of the runs.
        /// </summary>
        public double Damage { get; set; }

        /// <summary>
        /// The value of each Framework run, index = run number.
        /// </summary>
        public List<double> DamageDataRuns { get; set; } = new List<double>();

        /// <summary>
        /// ULS only: where the highest utilisation is (member position, or chord and brace).
        /// </summary>
        public string Position { get; set; }

        public string Chord { get; set; }

        public string Brace { get; set; }
    }
}
