using System.Collections.Generic;
using MELVENIX.Sesam.Wind.Common;
using SesamWindManager.Models;
using SesamWindModel;

namespace SesamWindManager.Providers
{
    /// <summary>
    /// Makes the JobDescription user property of a cloud job, which
    /// <see cref="CloudJobDescriptionProvider"/> reads back: for a superelement job the name of
    /// the superelement format, otherwise the ';'-separated tags of the analysis steps that run.
    /// </summary>
    public sealed class JobDescriptionProvider
    {
        public string CreateDescription(AnalysisSteps analysisSteps, StructureType structureType, WorkflowType workflowType,
            SuperelementFormatType superelementFormatType)
        {
            if (!CommonConstants.NoSuperelementJobFormats.Contains(superelementFormatType))
            {
                return superelementFormatType.ToString();
            }

            var floating = structureType == StructureType.Floating;
            var tags = new List<string>();
            if (!floating && analysisSteps.RunWajac) tags.Add(nameof(JobDescriptionTag.Wajac));
            if (!floating && analysisSteps.RunMerger) tags.Add(nameof(JobDescriptionTag.Merger));
            if (floating && analysisSteps.RunFloatingWasimSetup) tags.Add(nameof(JobDescriptionTag.FloatingWasimSetup));
            if (floating && analysisSteps.RunFloatingWasimSolve) tags.Add(nameof(JobDescriptionTag.FloatingWasimSolve));
            if (floating && analysisSteps.RunFloatingWasimSnapshots) tags.Add(nameof(JobDescriptionTag.FloatingWasimSnapshots));
            // The structural analysis is Sestra for a fixed structure and Wasim Stru for a floating one.
            if (floating ? analysisSteps.RunFloatingWasimStru : analysisSteps.RunSestra) tags.Add(nameof(JobDescriptionTag.StructuralAnalysis));
            if (analysisSteps.RunPostProcessing) tags.Add(nameof(JobDescriptionTag.PostProcessing));
            if (analysisSteps.RunPrecomputeUnitResponse) tags.Add(nameof(JobDescriptionTag.PrecomputeUnitResponse));
            if (analysisSteps.RunResponseReconstruction) tags.Add(nameof(JobDescriptionTag.ResponseReconstruction));

            return string.Join(";", tags);
        }
    }
}
