using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using SesamWindModel;

namespace MELVENIX.Sesam.Wind.DamageResults
{
    /// <summary>
    /// The detailed view of one results row: its value in each load case, largest first.
    /// </summary>
    public static class GenerateResults
    {
        /// <summary>
        /// The scaled damage of the hotspot in each load case, per run and summed.
        /// </summary>
        public static Task<ObservableCollection<DetailedResultsTableRow>> GenerateResultsTable(DamageResultsTableRow row, List<SesamWindExtensionSetUpWaveWindCombination> combinations)
        {
            return Task.Run(() =>
            {
                List<Damage> damages = row?.Damages ?? new List<Damage>();
                int runs = damages.Count == 0 ? 0 : damages.Max(damage => damage.Run) + 1;

                IEnumerable<DetailedResultsTableRow> rows = damages
                    .GroupBy(damage => damage.Lc)
                    .Select(group => new DetailedResultsTableRow
                    {
                        LoadCaseId = group.Key,
                        LoadCaseName = GetLoadCaseName(combinations, group.Key),
                        Damage = group.Sum(damage => damage.Scaled),
                        DamageDataRuns = Enumerable.Range(0, runs).Select(run => group.Where(damage => damage.Run == run).Sum(damage => damage.Scaled)).ToList()
                    })
                    .OrderByDescending(detailed => detailed.Damage);

                return new ObservableCollection<DetailedResultsTableRow>(rows);
            });
        }

        /// <summary>
        /// The highest utilisation of the member or joint in each load case, per run and over the
        /// runs, with where it is. There is one run value for the base Framework file and one for
        /// each additional file of the model.
        /// </summary>
        public static Task<ObservableCollection<DetailedResultsTableRow>> GenerateResultsTable(UlsResultsTableRow ulsRow, List<SesamWindExtensionSetUpWaveWindCombination> combinations, SesamWindExtensionSetUp model)
        {
            return Task.Run(() =>
            {
                List<UlsResult> results = ulsRow?.Results ?? new List<UlsResult>();
                int runs = Math.Max(1 + Math.Max(0, model?.ProjectSettings?.NumberOfAdditionalFrameworkFiles ?? 0),
                                    results.Count == 0 ? 0 : results.Max(result => result.Run) + 1);

                IEnumerable<DetailedResultsTableRow> rows = results
                    .GroupBy(result => result.LoadCaseId)
                    .Select(group =>
                    {
                        UlsResult maximum = group.OrderByDescending(result => result.Utilization).First();
                        return new DetailedResultsTableRow
                        {
                            LoadCaseId = group.Key,
                            LoadCaseName = GetLoadCaseName(combinations, group.Key) ?? maximum.LoadCaseName,
                            Damage = maximum.Utilization,
                            DamageDataRuns = Enumerable.Range(0, runs).Select(run => group.Where(result => result.Run == run).Select(result => result.Utilization).DefaultIfEmpty(0.0).Max()).ToList(),
                            Position = maximum.Position,
                            Chord = maximum.Chord,
                            Brace = maximum.Brace
                        };
                    })
                    .OrderByDescending(detailed => detailed.Damage);

                return new ObservableCollection<DetailedResultsTableRow>(rows);
            });
        }

        private static string GetLoadCaseName(List<SesamWindExtensionSetUpWaveWindCombination> combinations, string loadCaseId)
        {
            return combinations?.Find(combination => combination.UniqueId == loadCaseId)?.Name;
        }
    }
}
