using System.Collections.Generic;
using System.Linq;
using SesamWindModel;

namespace MELVENIX.Sesam.Wind.DamageResults
{
    /// <summary>
    /// Builds and filters the fatigue (FLS) results table.
    /// </summary>
    public static class Operations
    {
        /// <summary>
        /// One row per hotspot, from the scaled sums of the FatDam results (DamSum, RunSum), with
        /// the load case whose scaled damages add up to the most.
        /// </summary>
        public static List<DamageResultsTableRow> CreateDamageResultsTable(List<FatDam> fatDamResults, IEnumerable<SesamWindExtensionSetUpWaveWindCombination> combinations)
        {
            var names = new Dictionary<string, string>();
            foreach (SesamWindExtensionSetUpWaveWindCombination combination in combinations ?? Enumerable.Empty<SesamWindExtensionSetUpWaveWindCombination>())
            {
                if (combination.UniqueId != null)
                {
                    names[combination.UniqueId] = combination.Name;
                }
            }

            var table = new List<DamageResultsTableRow>();
            foreach (FatDam fatDam in fatDamResults ?? new List<FatDam>())
            {
                string worstLoadCaseId = fatDam.Damages
                    .GroupBy(damage => damage.Lc)
                    .OrderByDescending(group => group.Sum(damage => damage.Scaled))
                    .Select(group => group.Key)
                    .FirstOrDefault();

                table.Add(new DamageResultsTableRow
                {
                    ElementName = fatDam.ElementName,
                    ElementNumber = fatDam.ElementNumber,
                    JointName = fatDam.JointName,
                    SideDescription = fatDam.SideDescription,
                    HotspotNr = fatDam.HotspotNr,
                    Damage = fatDam.DamSum,
                    DamageLifetime = fatDam.RunSum.ToList(),
                    WorstLoadCaseId = worstLoadCaseId,
                    WorstLoadCaseName = worstLoadCaseId != null && names.TryGetValue(worstLoadCaseId, out string name) ? name : string.Empty,
                    Damages = fatDam.Damages.ToList()
                });
            }

            return table;
        }

        /// <summary>
        /// The rows to show, highest damage first: with useBoundaryValue only damages above
        /// lowestResultBoundaryValue, with onlyWorstForEachNode only the highest damage of each
        /// joint (node).
        /// </summary>
        public static List<DamageResultsTableRow> FilterResultsTable(List<DamageResultsTableRow> completeTable, bool useBoundaryValue,
            double lowestResultBoundaryValue, bool onlyWorstForEachNode)
        {
            IEnumerable<DamageResultsTableRow> rows = completeTable ?? new List<DamageResultsTableRow>();

            if (useBoundaryValue)
            {
                rows = rows.Where(row => row.Damage > lowestResultBoundaryValue);
            }

            if (onlyWorstForEachNode)
            {
                rows = rows.GroupBy(row => row.JointName).Select(group => group.OrderByDescending(row => row.Damage).First());
            }

            return rows.OrderByDescending(row => row.Damage).ToList();
        }
    }
}
