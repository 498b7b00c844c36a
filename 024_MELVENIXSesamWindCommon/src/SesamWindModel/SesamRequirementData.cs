using System.Collections.Generic;
using System.Linq;
using MELVENIX.Sesam.Wind.Helpers.File;

namespace SesamWindModel
{
    /// <summary>
    /// The Sesam files that a floating response reconstruction needs besides its input files: the
    /// unit responses written by the Sesam Core precompute step (see PrecomputeFiles). Kept here
    /// rather than in 008 because it needs PrecomputeFiles.
    /// </summary>
    public static class SesamRequirementData
    {
        public static IEnumerable<string> GetFiles()
        {
            return new[]
                {
                    PrecomputeFiles.DiffractionUnitResponsesFile,
                    PrecomputeFiles.NodalUnitResponsesFile,
                    PrecomputeFiles.WaveUnitResponsesFile,
                    PrecomputeFiles.StaticUnitResponsesFile
                }
                .Concat(PrecomputeFiles.RadiationUnitResponsesFiles);
        }
    }
}
