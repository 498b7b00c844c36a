/*
 * Maps the two kinds of accumulation result onto the single FatigueDamageResultModel row type.
 * Per-load-case results keep their load case and result file and count as one load case.
 * Accumulated results leave those fields empty and carry their own load-case count.
 */
using MELVENIX.Sesam.Results.Floating.Core;

namespace MELVENIX.Sesam.Wind.DamageResults.Floating
{
    /// <summary>
    /// Turns accumulation results into result rows.
    /// </summary>
    public static class FloatingResultsConverter
    {
        public static FatigueDamageResultModel FromIFatigueResult(IFatigueResult result)
        {
            // A single result comes from exactly one load case, hence NumberOfLoadCases is 1.
            return new FatigueDamageResultModel
            {
                LoadCaseId = result.LoadCaseId,
                LoadCaseName = result.LoadCaseName,
                CheckpointId = result.CheckpointId,
                ElementId = result.ElementId,
                PlateSide = result.PlateSide.ToString(),
                DominatingDamageType = result.DamageType,
                Damage = result.Damage,
                ReportType = result.ReportType,
                ResultFilePath = result.ResultFilePath,
                NumberOfLoadCases = 1
            };
        }

        public static FatigueDamageResultModel FromIAccumulatedResults(IAccumulatedResults result)
        {
            // The empty LoadCaseId marks a summed row. FloatingResultsWriter adds load case
            // columns only when some row has a non-empty LoadCaseId.
            return new FatigueDamageResultModel
            {
                LoadCaseId = string.Empty,
                LoadCaseName = string.Empty,
                CheckpointId = result.CheckpointId,
                ElementId = result.ElementId,
                PlateSide = result.PlateSide.ToString(),
                DominatingDamageType = result.DominatingDamageType,
                Damage = result.Damage,
                ReportType = result.ReportType,
                ResultFilePath = string.Empty,
                NumberOfLoadCases = result.NumberOfLoadCases
            };
        }
    }
}
