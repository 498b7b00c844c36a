using System;
using System.Collections.Generic;

namespace MELVENIX.Sesam.Wind.Common
{
    /// <summary>
    /// Names shared by the program and the cloud jobs it starts.
    /// </summary>
    public static class CommonConstants
    {
        // The names of the user properties stored with a cloud job; callers use them through nameof.
        public const string JobDescription = nameof(JobDescription);

        public const string TimeStampedWorkspaceName = nameof(TimeStampedWorkspaceName);

        // The files a coupled (floating) analysis reads per load case: the output files prefix of
        // the combination followed by each extension. SIMA writes motions, wave elevation, wave
        // components and forces; Wasim reads either the wave or the wave components file.
        public static List<string> CoupledAnalysisSimaFileExtensions => new List<string> { ".motion", ".wave", ".wavecomponents", ".force" };

        // Bladed: the positions and the sea state files that Wasim reads.
        public static List<string> CoupledAnalysisBladedFileExtensions => new List<string> { ".POS", ".SEA" };

        // The response reconstruction also reads the Bladed member loads (data and header file).
        public static List<string> CoupledAnalysisResponseReconstructionBladedFileExtensions => new List<string> { ".POS", ".SEA", ".$25", ".%25" };

        // The extensions an input file of a combination has once it is unpacked from its zip-file.
        public static List<string> UnpackedInterfaceLoadFileExtensions => new List<string> { ".interface", ".wind" };

        public static List<string> UnpackedInterfaceDisplacementFileExtensions => new List<string> { ".interfaceDisp" };

        public static List<string> UnpackedSeismicAccelerationFileExtensions => new List<string> { ".quakeAcc" };

        public static List<string> UnpackedSeismicDisplacementFileExtensions => new List<string> { ".quakeDisp" };

        // Formats that make no superelement job: a plain analysis (None).
        public static readonly HashSet<SuperelementFormatType> NoSuperelementJobFormats = new HashSet<SuperelementFormatType>
        {
            SuperelementFormatType.None
        };

        /// <summary>
        /// The text shown for each analysis step tag of a job description, keyed by the
        /// <see cref="JobDescriptionTag"/> name.
        /// </summary>
        public static Dictionary<string, string> GetAnalysisJobDescriptions()
        {
            return new Dictionary<string, string>
            {
                [nameof(JobDescriptionTag.Wajac)] = "Wajac",
                [nameof(JobDescriptionTag.Merger)] = "Merger",
                [nameof(JobDescriptionTag.FloatingWasimSetup)] = "Wasim setup",
                [nameof(JobDescriptionTag.FloatingWasimSolve)] = "Wasim solve",
                [nameof(JobDescriptionTag.FloatingWasimSnapshots)] = "Wasim snapshots",
                [nameof(JobDescriptionTag.StructuralAnalysis)] = "Structural analysis",
                [nameof(JobDescriptionTag.PostProcessing)] = "Post-processing",
                [nameof(JobDescriptionTag.PrecomputeUnitResponse)] = "Precompute unit response",
                [nameof(JobDescriptionTag.ResponseReconstruction)] = "Response reconstruction"
            };
        }

        /// <summary>
        /// The text shown for a superelement job, keyed by the <see cref="SuperelementFormatType"/>
        /// name that is the whole job description of such a job.
        /// </summary>
        public static Dictionary<string, string> GetSuperelementJobDescriptions()
        {
            var descriptions = new Dictionary<string, string>();
            foreach (SuperelementFormatType format in Enum.GetValues(typeof(SuperelementFormatType)))
            {
                if (!NoSuperelementJobFormats.Contains(format))
                {
                    descriptions[format.ToString()] = format.ToString();
                }
            }

            return descriptions;
        }

        /// <summary>
        /// The text put between a job state and the time it is told: the separator and the format
        /// followed by a blank for a superelement job ("Faulted for superelement Bladed at ..."),
        /// otherwise one blank.
        /// </summary>
        public static string GetTypeInfo(SuperelementFormatType format, string separator)
        {
            return GetSuperelementJobDescriptions().TryGetValue(format.ToString(), out string description)
                ? separator + description + " "
                : " ";
        }
    }
}
