using System.IO;
using System.Text;
using SesamWindModel;

namespace MELVENIX.Sesam.Wind.Helpers.File
{
    /// <summary>
    /// The unit response files that the Sesam Core precompute step writes into the workspace's
    /// precompute folder (ResponseReconstruction.PrecomputeSubFolderPath) and that the response
    /// reconstruction reads.
    /// </summary>
    public static class PrecomputeFiles
    {
        public const string DiffractionUnitResponsesFile = "DiffractionUnitResponsesR1.SIN";

        public const string NodalUnitResponsesFile = "ResponseDatabase.json";

        public const string WaveUnitResponsesFile = "WaveUnitResponsesR1.SIN";

        public const string StaticUnitResponsesFile = "StaticUnitResponsesR1.SIN";

        /// <summary>
        /// The radiation unit responses, one for each rigid body motion.
        /// </summary>
        public static readonly string[] RadiationUnitResponsesFiles =
        {
            "RadiationTxUnitResponsesR1.SIN", "RadiationTyUnitResponsesR1.SIN", "RadiationTzUnitResponsesR1.SIN",
            "RadiationRxUnitResponsesR1.SIN", "RadiationRyUnitResponsesR1.SIN", "RadiationRzUnitResponsesR1.SIN"
        };

        /// <summary>
        /// The full paths of the precomputed files: the message (string.Empty when all are there,
        /// else one line "messagePrefix + File '...' does not exist." per missing file), the
        /// diffraction, nodal and wave unit responses, the six radiation unit responses (Tx, Ty,
        /// Tz, Rx, Ry, Rz), the static unit responses and, when the Morison loads are included,
        /// the Morison model file. A missing file gives string.Empty in its place.
        /// </summary>
        public static (string, string, string, string, string, string, string, string, string, string, string, string)
            GetPrecomputedUnitResponseFilesAndMessages(SesamWindExtensionSetUp model, string projectDirectory, string messagePrefix = "")
        {
            var message = new StringBuilder();
            var folder = Path.Combine(projectDirectory ?? string.Empty,
                model?.ProjectSettings?.ResponseReconstruction?.PrecomputeSubFolderPath ?? string.Empty);

            string Find(string fileName)
            {
                var path = Path.Combine(folder, fileName);
                if (System.IO.File.Exists(path)) return path;
                message.Append(messagePrefix).Append($"File '{path}' does not exist.").AppendLine();
                return string.Empty;
            }

            var diffraction = Find(DiffractionUnitResponsesFile);
            var nodal = Find(NodalUnitResponsesFile);
            var wave = Find(WaveUnitResponsesFile);
            var radiation = new string[RadiationUnitResponsesFiles.Length];
            for (int i = 0; i < radiation.Length; i++)
            {
                radiation[i] = Find(RadiationUnitResponsesFiles[i]);
            }
            var staticResponses = Find(StaticUnitResponsesFile);

            string morisonModelFile = string.Empty;
            if (model?.ProjectSettings?.ResponseReconstruction?.IncludeMorisonLoads ?? false)
            {
                var fileMessage = FilesInFolders.CheckIfFileExists(projectDirectory, model.ProjectSettings.MorisonModelFile, "Morison model file", ref morisonModelFile);
                if (!string.IsNullOrEmpty(fileMessage)) message.Append(messagePrefix).Append(fileMessage).AppendLine();
            }

            return (message.ToString(), diffraction, nodal, wave, radiation[0], radiation[1], radiation[2], radiation[3], radiation[4], radiation[5],
                staticResponses, morisonModelFile);
        }
    }
}
