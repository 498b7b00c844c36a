namespace MELVENIX.Sesam.Results.Floating.Core
{
    /// <summary>
    /// The fatigue damage of one checkpoint summed over the load cases: the damage type with the
    /// largest sum and that sum.
    /// </summary>
    public interface IAccumulatedResults
    {
        int CheckpointId { get; }

        int ElementId { get; }

        FatigueCheckPointSide PlateSide { get; }

        DamageType DominatingDamageType { get; }

        double Damage { get; }

        FloatingFlsReportType ReportType { get; }

        int NumberOfLoadCases { get; }
    }
}
