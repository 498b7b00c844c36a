using System.Collections.Generic;
using System.Linq;
using MELVENIX.Sesam.Results.Floating.Core;
using MELVENIX.Sesam.Wind.DamageResults.Floating;

namespace MELVENIX.Sesam.Results.Floating
{
    public static class DetailedFloatingResultsProvider
    {
        /// <summary>
        /// The load case rows behind one summed row: those of the checkpoint, side and damage type
        /// (any damage type when null) and of the report type when given, largest damage first.
        /// </summary>
        public static IEnumerable<FatigueDamageResultModel> PrepareDetailedResults(IEnumerable<FatigueDamageResultModel> loadCaseResults, FloatingFlsReportType? reportType,
            int checkpointId, FatigueCheckPointSide side, DamageType? damageType)
        {
            return (loadCaseResults ?? Enumerable.Empty<FatigueDamageResultModel>())
                .Where(result => result.CheckpointId == checkpointId
                                 && CheckpointSideHelper.GetFatigueCheckPointSideFromName(result.PlateSide) == side
                                 && (damageType == null || result.DominatingDamageType == damageType)
                                 && (reportType == null || result.ReportType == null || result.ReportType == reportType))
                .OrderByDescending(result => result.Damage)
                .ToList();
        }
    }
}
