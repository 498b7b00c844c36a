using System.Linq;
using SesamWindModel;

namespace SesamWindManager.Helpers
{
    /// <summary>
    /// Sums NumberofOccurrences either over all wave-wind combinations or only over the selected
    /// ones.
    /// </summary>
    public static class OccurenceHelper
    {
        /// <summary>
        /// This is to sum the probability for selected combinations following BSEE requirements
        /// </summary>
        public static double GetSumOfOccurrences(bool sumProbabilitiesForSelectedOnly, SesamWindExtensionSetUp model)
        {
            // A null WaveWindCombination or a null entry in it throws here; an empty list gives 0.
            if (sumProbabilitiesForSelectedOnly)
            {
                return model.WaveWindCombination
                    .Where(x => x.Selected)
                    .Sum(x => x.NumberofOccurrences);
            }

            return model.WaveWindCombination
                .Sum(x => x.NumberofOccurrences);
        }
    }
}
