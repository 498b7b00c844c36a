/*
 * Returns the smallest and largest water depth difference across a setup's wave-wind combinations,
 * falling back to zero.
 */
using System.Linq;
using SesamWindModel;

namespace SesamWindManager.Helpers
{
    public static class TideCalculator
    {
        public static (double wipMl, double wipPl) CalculateTide(SesamWindExtensionSetUp model)
        {
            try
            {
                // A null model, a null list or an empty list gives 0, and null entries are
                // skipped. Example: differences -1.5, 0 and 2.0 give (-1.5, 2.0). Any exception
                // yields (0, 0).
                var wipMl = model?.WaveWindCombination?.Min(wwc => wwc?.WaterDepthDifference) ?? 0;
                var wipPl = model?.WaveWindCombination?.Max(wwc => wwc?.WaterDepthDifference) ?? 0;

                return (wipMl, wipPl);
            }
            catch
            {
                return (0, 0);
            }
        }
    }
}
