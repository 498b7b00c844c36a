using System.Collections.Generic;
using MELVENIX.Sesam.Results.Floating.Core;
using MELVENIX.Sesam.Wind.DamageResults.Floating;
using SesamWindModel;

namespace MELVENIX.Sesam.Insight.Integrator.Upload
{
    /// <summary>
    /// The workspace whose results are packed for Sesam Insight, and the results shown for it.
    /// </summary>
    public class PackageCreationInput
    {
        public string ProjectFolderPath { get; set; }

        public SesamWindExtensionSetUp Model { get; set; }

        /// <summary>
        /// The setup file, relative to the project folder.
        /// </summary>
        public string SetupFileName { get; set; }

        public StructureType StructureType { get; set; }

        public WorkspaceType WorkspaceType { get; set; }

        public bool ShallUploadMemberCheckResults { get; set; }

        public bool ShallUploadJointPunchCheckResults { get; set; }

        public FloatingFlsReportType? FloatingFlsReportType { get; set; }

        public IEnumerable<FatigueDamageResultModel> FloatingFlsResults { get; set; }

        /// <summary>
        /// Empty for fixed structures.
        /// </summary>
        public string FloatingFlsDescription { get; set; }
    }
}
