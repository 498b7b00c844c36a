using MELVENIX.Sesam.Results.Floating.Core;

namespace MELVENIX.Sesam.Wind.DamageResults.Floating
{
    /// <summary>
    /// One row of the floating fatigue results: the damage of a checkpoint summed over the load
    /// cases, or (in the detailed view) in one load case, where LoadCaseId and LoadCaseName are
    /// set.
    /// </summary>
    public class FatigueDamageResultModel
    {
        public string LoadCaseId { get; set; }

        public string LoadCaseName { get; set; }

        public int CheckpointId { get; set; }

        public int ElementId { get; set; }

        /// <summary>
        /// Name of the FatigueCheckPointSide.
        /// </summary>
        public string PlateSide { get; set; }

        public DamageType? DominatingDamageType { get; set; }

        public double Damage { get; set; }

        public FloatingFlsReportType? ReportType { get; set; }

        /// <summary>
        /// The result file the damage was read from; empty for summed rows.
        /// </summary>
        public string ResultFilePath { get; set; }

        public int NumberOfLoadCases { get; set; }
    }
}
