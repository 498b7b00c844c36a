using System.Xml.Serialization;

namespace SesamWindFatigueResults
{
    /// <summary>
    /// The project settings of the workspace, by name.
    /// </summary>
    public class SesamWindFatigueResultsAnalysisInformationMetaDataProjectSettings
    {
        public string StructureType { get; set; }

        public string WorkflowType { get; set; }

        public string WorkspaceType { get; set; }

        public string CoupledAnalysisType { get; set; }
    }
}
