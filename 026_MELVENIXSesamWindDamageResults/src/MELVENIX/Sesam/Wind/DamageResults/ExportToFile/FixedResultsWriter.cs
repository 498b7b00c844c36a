using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using SesamWindModel;

namespace MELVENIX.Sesam.Wind.DamageResults.ExportToFile
{
    /// <summary>
    /// Writes the results tables of fixed structures as text reports: '#' lines describe the
    /// report, then a header line and one line per row, columns separated by tabs, numbers in
    /// invariant culture ("E6" for damage, "F4" for utilisation).
    /// </summary>
    public static class FixedResultsWriter
    {
        private const char Separator = '\t';

        /// <summary>
        /// The fatigue report. With more than one relative lifetime (weights) each Framework run
        /// gets a column of its partial damage; showGuid adds the unique id of the worst load case.
        /// </summary>
        public static void FlsToFile(IEnumerable<DamageResultsTableRow> rows, string reportFile, bool showGuid, IReadOnlyList<double> weights)
        {
            bool showRuns = weights != null && weights.Count > 1;
            var header = new List<string> { "Element", "Joint", "Side", "Hotspot", "Damage" };
            if (showRuns)
            {
                header.AddRange(weights.Select((weight, run) => $"Damage run {run} (rel. lifetime {Number(weight)})"));
            }

            header.Add("Worst load case");
            if (showGuid)
            {
                header.Add("Worst load case id");
            }

            var lines = new List<string> { "# Fatigue damage (FLS) report", Join(header) };
            foreach (DamageResultsTableRow row in rows ?? Enumerable.Empty<DamageResultsTableRow>())
            {
                var fields = new List<string> { row.ElementName, row.JointName, row.SideDescription, row.HotspotNr.ToString(CultureInfo.InvariantCulture), Damage(row.Damage) };
                if (showRuns)
                {
                    fields.AddRange(Enumerable.Range(0, weights.Count).Select(run => Damage(run < row.DamageLifetime.Count ? row.DamageLifetime[run] : 0.0)));
                }

                fields.Add(row.WorstLoadCaseName);
                if (showGuid)
                {
                    fields.Add(row.WorstLoadCaseId);
                }

                lines.Add(Join(fields));
            }

            File.WriteAllLines(reportFile, lines, Encoding.UTF8);
        }

        /// <summary>
        /// The ULS member or punch check report, one line per member or joint with its highest
        /// utilisation and whether it passes (utilisation at most 1). hasAdditionalRuns adds the
        /// utilisation of each Framework run.
        /// </summary>
        public static void UlsToFile(IEnumerable<UlsResultsTableRow> rows, string reportFile, bool showGuid, bool hasAdditionalRuns)
        {
            List<UlsResultsTableRow> list = rows?.ToList() ?? new List<UlsResultsTableRow>();
            int runs = hasAdditionalRuns && list.Count > 0 ? list.Max(row => row.UtilizationRuns.Count) : 0;

            var header = new List<string> { "Member", "Position", "Joint", "Chord", "Brace", "Utilization", "Check", "Load case" };
            if (showGuid)
            {
                header.Add("Load case id");
            }

            header.AddRange(Enumerable.Range(0, runs).Select(run => $"Utilization run {run}"));

            var lines = new List<string> { "# Ultimate limit state (ULS) report", Join(header) };
            foreach (UlsResultsTableRow row in list)
            {
                UlsResult maximum = row.MaximumUlsOfRuns ?? new UlsResult();
                var fields = new List<string> { row.Member, maximum.Position, row.Joint, maximum.Chord, maximum.Brace, Utilization(maximum.Utilization), row.CheckPassed ? "OK" : "FAILED", maximum.LoadCaseName };
                if (showGuid)
                {
                    fields.Add(maximum.LoadCaseId);
                }

                fields.AddRange(Enumerable.Range(0, runs).Select(run => Utilization(run < row.UtilizationRuns.Count ? row.UtilizationRuns[run] : 0.0)));
                lines.Add(Join(fields));
            }

            File.WriteAllLines(reportFile, lines, Encoding.UTF8);
        }

        /// <summary>
        /// The damage of one hotspot in each load case; with additional Framework files a column
        /// per run headed by its relative lifetime.
        /// </summary>
        public static void DetailedFlsToFile(IEnumerable<DetailedResultsTableRow> rows, string reportFile, bool showGuid, int numberOfAdditionalFrameworkFiles,
            IReadOnlyList<double> relativeLifetimes, SesamWindExtensionSetUp model)
        {
            int runs = numberOfAdditionalFrameworkFiles > 0 ? numberOfAdditionalFrameworkFiles + 1 : 0;
            var header = new List<string> { "Load case" };
            if (showGuid)
            {
                header.Add("Load case id");
            }

            header.Add("Damage");
            header.AddRange(Enumerable.Range(0, runs).Select(run =>
                relativeLifetimes != null && run < relativeLifetimes.Count ? $"Damage run {run} (rel. lifetime {Number(relativeLifetimes[run])})" : $"Damage run {run}"));

            var lines = new List<string> { "# Detailed fatigue damage (FLS) report", $"# Structure: {model?.ProjectSettings?.StructureFile}", Join(header) };
            foreach (DetailedResultsTableRow row in rows ?? Enumerable.Empty<DetailedResultsTableRow>())
            {
                var fields = new List<string> { row.LoadCaseName };
                if (showGuid)
                {
                    fields.Add(row.LoadCaseId);
                }

                fields.Add(Damage(row.Damage));
                fields.AddRange(Enumerable.Range(0, runs).Select(run => Damage(run < row.DamageDataRuns.Count ? row.DamageDataRuns[run] : 0.0)));
                lines.Add(Join(fields));
            }

            File.WriteAllLines(reportFile, lines, Encoding.UTF8);
        }

        /// <summary>
        /// The utilisation of one member or joint in each load case, with the utilisation of each
        /// Framework run when hasAdditionalRuns.
        /// </summary>
        public static void DetailedUlsToFile(IEnumerable<DetailedResultsTableRow> rows, string reportFile, bool showGuid, bool hasAdditionalRuns, SesamWindExtensionSetUp model)
        {
            List<DetailedResultsTableRow> list = rows?.ToList() ?? new List<DetailedResultsTableRow>();
            int runs = hasAdditionalRuns && list.Count > 0 ? list.Max(row => row.DamageDataRuns.Count) : 0;

            var header = new List<string> { "Load case" };
            if (showGuid)
            {
                header.Add("Load case id");
            }

            header.AddRange(new[] { "Position", "Chord", "Brace", "Utilization", "Check" });
            header.AddRange(Enumerable.Range(0, runs).Select(run => $"Utilization run {run}"));

            var lines = new List<string> { "# Detailed ultimate limit state (ULS) report", $"# Structure: {model?.ProjectSettings?.StructureFile}", Join(header) };
            foreach (DetailedResultsTableRow row in list)
            {
                var fields = new List<string> { row.LoadCaseName };
                if (showGuid)
                {
                    fields.Add(row.LoadCaseId);
                }

                fields.AddRange(new[] { row.Position, row.Chord, row.Brace, Utilization(row.Damage), row.Damage <= 1.0 ? "OK" : "FAILED" });
                fields.AddRange(Enumerable.Range(0, runs).Select(run => Utilization(run < row.DamageDataRuns.Count ? row.DamageDataRuns[run] : 0.0)));
                lines.Add(Join(fields));
            }

            File.WriteAllLines(reportFile, lines, Encoding.UTF8);
        }

        private static string Join(IEnumerable<string> fields)
        {
            return string.Join(Separator, fields.Select(field => field ?? string.Empty));
        }

        private static string Damage(double value)
        {
            return value.ToString("E6", CultureInfo.InvariantCulture);
        }

        private static string Utilization(double value)
        {
            return value.ToString("F4", CultureInfo.InvariantCulture);
        }

        private static string Number(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
