namespace MELVENIX.Sesam.Results.Floating.Core
{
    /// <summary>
    /// The fatigue damage of one checkpoint and damage type in one load case, scaled by the
    /// load case's occurrence factor.
    /// </summary>
    public interface IFatigueResult
    {
        string LoadCaseId { get; }

        string LoadCaseName { get; }

        int CheckpointId { get; }

        int ElementId { get; }

        FatigueCheckPointSide PlateSide { get; }

        DamageType DamageType { get; }

        double Damage { get; }

        FloatingFlsReportType ReportType { get; }

        string ResultFilePath { get; }
    }
}
