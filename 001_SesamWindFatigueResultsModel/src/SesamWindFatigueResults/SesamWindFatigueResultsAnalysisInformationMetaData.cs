/*
 * Holds the project settings and one flag per kind of analysis. XmlSerializer reads each from an
 * element named like its property, and a flag whose element is absent reads as false.
 */
using System.Xml.Serialization;

namespace SesamWindFatigueResults
{
    /// <summary>
    /// The kind of analysis that ran and the settings it ran with.
    /// </summary>
    public class SesamWindFatigueResultsAnalysisInformationMetaData
    {
        public SesamWindFatigueResultsAnalysisInformationMetaDataProjectSettings ProjectSettings { get; set; }

        public bool WaveWindAnalysis { get; set; }

        public bool SuperElementCreation { get; set; }

        public bool SpatialConvergence { get; set; }

        public bool DynamicDirectTimeIntegrationAnalysis { get; set; }

        public bool DynamicModalSuperpositionAnalysis { get; set; }

        public bool QuasiStaticAnalysis { get; set; }

        public string CheckSum { get; set; }

        /// <summary>
        /// These three runtimes are kept as the text of the file, so no unit or number format is
        /// parsed here.
        /// </summary>
        public string PredictedRuntime { get; set; }

        public string LowerPredictedRuntime { get; set; }

        public string UpperPredictedRuntime { get; set; }
    }
}
