using MELVENIX.Sesam.Results.Floating.Accumulation;
using SesamWindModel;

namespace MELVENIX.Sesam.Wind.DamageResults.Floating
{
    /// <summary>
    /// The part of a wave/wind combination that the floating fatigue accumulation reads.
    /// </summary>
    public class SlimWaveWindCombination : IAccumulationLoadCase
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string ResultFilePath { get; set; }

        /// <summary>
        /// The length of the fatigue window (offset time to fatigue end).
        /// </summary>
        public double SimulationLength { get; set; }

        public double NumberOfOccurrences { get; set; }

        /// <summary>
        /// Where the coupled analysis (Bladed or Sima) output of the combination is.
        /// </summary>
        public string OutputFilesFolder { get; set; }

        public string OutputFilesName { get; set; }

        /// <summary>
        /// simulationLength is the whole simulation; the fatigue window is cut from it with the
        /// combination's offset and fatigue stop times.
        /// </summary>
        public static SlimWaveWindCombination ConvertFrom(SesamWindExtensionSetUpWaveWindCombination combination, string resultFilePath, double simulationLength,
            string outputFilesFolder, string outputFilesName)
        {
            return new SlimWaveWindCombination
            {
                Id = combination.UniqueId,
                Name = combination.Name,
                ResultFilePath = resultFilePath,
                SimulationLength = TimingsCalculator.GetRealSimulationLength(simulationLength, combination.OffsetTime, combination.FatigueStopTime),
                NumberOfOccurrences = combination.NumberofOccurrences,
                OutputFilesFolder = outputFilesFolder,
                OutputFilesName = outputFilesName
            };
        }
    }
}
