using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using MELVENIX.Sesam.Results.Floating.Core;
using MELVENIX.Sesam.Wind.Helpers.Extensions;

namespace MELVENIX.Sesam.Wind.DamageResults.Floating
{
    /// <summary>
    /// Writes floating fatigue results as a text report: '#' lines describe the report, then a
    /// header line and one line per row, columns separated by tabs, damage as "E6" in invariant
    /// culture.
    /// </summary>
    public static class FloatingResultsWriter
    {
        /// <summary>
        /// Rows with a load case (the detailed view) get load case columns. With
        /// includeOnlyOutputWithinReportType only the columns of the report type are written: no
        /// plate side for element screening, the damage type only for the multi-directional
        /// hotspot report. includeZs2OutReference adds the result file each row was read from.
        /// </summary>
        public static void FloatingFlsToFile(List<FatigueDamageResultModel> results, string fileName, FloatingFlsReportType? reportType,
            bool includeOnlyOutputWithinReportType, bool includeZs2OutReference)
        {
            List<FatigueDamageResultModel> rows = results ?? new List<FatigueDamageResultModel>();
            bool withLoadCase = rows.Any(row => !string.IsNullOrEmpty(row.LoadCaseId));
            bool withSide = !includeOnlyOutputWithinReportType || reportType != FloatingFlsReportType.ElementScreening;
            bool withDamageType = !includeOnlyOutputWithinReportType || reportType == FloatingFlsReportType.HotSpotMultiDirectional;

            var header = new List<string>();
            if (withLoadCase)
            {
                header.AddRange(new[] { "Load case", "Load case id" });
            }

            header.AddRange(new[] { "Checkpoint", "Element" });
            if (withSide)
            {
                header.Add("Plate side");
            }

            if (withDamageType)
            {
                header.Add("Damage type");
            }

            header.Add("Damage");
            if (includeZs2OutReference)
            {
                header.Add("Result file");
            }

            var lines = new List<string>
            {
                $"# Floating fatigue damage (FLS) report: {(reportType == null ? string.Empty : ((FloatingFlsReportType)reportType).GetDescription())}",
                string.Join('\t', header)
            };

            foreach (FatigueDamageResultModel row in rows)
            {
                var fields = new List<string>();
                if (withLoadCase)
                {
                    fields.AddRange(new[] { row.LoadCaseName, row.LoadCaseId });
                }

                fields.AddRange(new[] { row.CheckpointId.ToString(CultureInfo.InvariantCulture), row.ElementId.ToString(CultureInfo.InvariantCulture) });
                if (withSide)
                {
                    fields.Add(row.PlateSide);
                }

                if (withDamageType)
                {
                    fields.Add(row.DominatingDamageType?.ToString());
                }

                fields.Add(row.Damage.ToString("E6", CultureInfo.InvariantCulture));
                if (includeZs2OutReference)
                {
                    fields.Add(row.ResultFilePath);
                }

                lines.Add(string.Join('\t', fields.Select(field => field ?? string.Empty)));
            }

            File.WriteAllLines(fileName, lines, Encoding.UTF8);
        }
    }
}
