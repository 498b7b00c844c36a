/*
 * Settable holder behind IFatigueResult; FloatingResultsProvider creates one for each valid result
 * line, with Damage already multiplied by the load case's scale and the source file path kept.
 */
namespace MELVENIX.Sesam.Results.Floating.Core
{
    public class FatigueResult : IFatigueResult
    {
        public string LoadCaseId { get; set; }

        public string LoadCaseName { get; set; }

        public int CheckpointId { get; set; }

        public int ElementId { get; set; }

        public FatigueCheckPointSide PlateSide { get; set; }

        public DamageType DamageType { get; set; }

        public double Damage { get; set; }

        public FloatingFlsReportType ReportType { get; set; }

        public string ResultFilePath { get; set; }
    }
}
