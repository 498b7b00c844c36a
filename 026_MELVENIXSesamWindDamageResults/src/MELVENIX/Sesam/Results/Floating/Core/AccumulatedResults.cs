/*
 * Settable holder behind IAccumulatedResults; FloatingResultsProvider fills one per checkpoint and
 * side, with the largest damage-type sum and the count of distinct load cases.
 */
namespace MELVENIX.Sesam.Results.Floating.Core
{
    public class AccumulatedResults : IAccumulatedResults
    {
        public int CheckpointId { get; set; }

        public int ElementId { get; set; }

        public FatigueCheckPointSide PlateSide { get; set; }

        public DamageType DominatingDamageType { get; set; }

        public double Damage { get; set; }

        public FloatingFlsReportType ReportType { get; set; }

        public int NumberOfLoadCases { get; set; }
    }
}
