using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MELVENIX.Sesam.Wind.Helpers.File;
using SesamWindFatigueResults;
using SesamWindModel;

namespace MELVENIX.Sesam.Wind.DamageResults
{
    /// <summary>
    /// Facts about a results summary, for telemetry.
    /// </summary>
    public static class Helpers
    {
        /// <summary>
        /// The size of the model as the analysis recorded it in ApplicationsUsed.xml.
        /// </summary>
        public class ModelDataInfo
        {
            public int NumberOfNodes { get; set; }

            public int NumberOfElements { get; set; }

            public int ElementsBetweenSeaLevelAndMudLine { get; set; }
        }

        /// <summary>
        /// Seconds rounded up to a multiple of 30, e.g. 31 gives 60 and 0 gives 0.
        /// </summary>
        public static double RoundUpToNearest30Seconds(double seconds)
        {
            return Math.Ceiling(seconds / 30.0) * 30.0;
        }

        /// <summary>
        /// The selected combinations, their number and the number of Framework runs of each
        /// (the base journal file and the additional ones).
        /// </summary>
        public static (List<SesamWindExtensionSetUpWaveWindCombination> SelectedCombinations, int NumberOfCombinations, int NumberOfFrameworkRuns) GetSelectedCombinationsInfo(SesamWindExtensionSetUp model)
        {
            List<SesamWindExtensionSetUpWaveWindCombination> selected = model?.WaveWindCombination?.Where(wwc => wwc.Selected).ToList() ?? new List<SesamWindExtensionSetUpWaveWindCombination>();
            int runs = 1 + Math.Max(0, model?.ProjectSettings?.NumberOfAdditionalFrameworkFiles ?? 0);
            return (selected, selected.Count, runs);
        }

        /// <summary>
        /// The model data recorded in ApplicationsUsed.xml of the first selected combination's
        /// folder; zeros when there is none.
        /// </summary>
        public static ModelDataInfo GetModelDataFromFirstSelectedCombination(string projectFolderPath, SesamWindExtensionSetUp model)
        {
            var info = new ModelDataInfo();
            SesamWindExtensionSetUpWaveWindCombination first = model?.WaveWindCombination?.FirstOrDefault(wwc => wwc.Selected);
            if (first == null)
            {
                return info;
            }

            string file = Path.Combine(FileUtils.GeneratePathForWaveWindCombinationOrTakeExistingIfExists(projectFolderPath, first), "ApplicationsUsed.xml");
            if (!File.Exists(file))
            {
                return info;
            }

            SesamWindFatigueResultsAnalysisInformationModelData modelData = SesamWindFatigueResultsModel.Operations.GetDeserialized(file).AnalysisInformation?.ModelData;
            if (modelData != null)
            {
                info.NumberOfNodes = modelData.NumberOfNodes;
                info.NumberOfElements = modelData.NumberOfElements;
                info.ElementsBetweenSeaLevelAndMudLine = modelData.ElementsBetweenSeaLevelAndMudLine;
            }

            return info;
        }
    }
}
