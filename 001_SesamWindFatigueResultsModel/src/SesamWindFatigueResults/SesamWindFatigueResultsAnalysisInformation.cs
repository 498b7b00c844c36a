/*
 * Groups the four parts of the analysis facts. XmlSerializer fills each part from a child element
 * named like its property, and any part whose element is missing stays null.
 */
using System.Xml.Serialization;

namespace SesamWindFatigueResults
{
    /// <summary>
    /// Facts about the analysis that ran.
    /// </summary>
    public class SesamWindFatigueResultsAnalysisInformation
    {
        public SesamWindFatigueResultsAnalysisInformationModelData ModelData { get; set; }

        public SesamWindFatigueResultsAnalysisInformationMetaData MetaData { get; set; }

        public SesamWindFatigueResultsAnalysisInformationTiming Timing { get; set; }

        public SesamWindFatigueResultsAnalysisInformationSelectedAnalysisStepsForTheRun SelectedAnalysisStepsForTheRun { get; set; }
    }
}
