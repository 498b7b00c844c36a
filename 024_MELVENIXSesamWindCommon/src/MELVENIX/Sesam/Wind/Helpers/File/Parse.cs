using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using GALDALOR.Sesam.Commons.IO;
using SesamWindModel;

namespace MELVENIX.Sesam.Wind.Helpers.File
{
    /// <summary>
    /// Counts read from the input and result files of a run, for the model data and the Framework
    /// post-processing.
    /// </summary>
    public static class Parse
    {
        // Result cards whose first field is the result (load) case number.
        private static readonly HashSet<string> LoadCaseResultCards = new HashSet<string>
        {
            "RDRESREF", "RVFORCES", "RVNODDIS", "RVNODVEL", "RVNODACC", "RVNODREA", "RVSTRESS"
        };

        /// <summary>
        /// The number of check points in the Sesam Core hot spot model file (a json file in the
        /// project folder, one "CheckPointId" per check point); 0 when no file is set or found.
        /// </summary>
        public static int GetNumberOfHotspots(string projectFolder, SesamWindExtensionSetUpProjectSettings projectSettings)
        {
            return NumberOfCheckPoints(projectFolder, projectSettings?.SesamCoreHotSpotModelFile);
        }

        /// <summary>
        /// The number of check points in the Sesam Core screening model file, one per screened
        /// element; 0 when no file is set or found.
        /// </summary>
        public static int GetNumberOfScreenedElements(string projectFolder, SesamWindExtensionSetUpProjectSettings projectSettings)
        {
            return NumberOfCheckPoints(projectFolder, projectSettings?.SesamCoreScreeningModelFile);
        }

        /// <summary>
        /// The Bladed sea file and the SIMA wave components file hold a header line and one line per
        /// wave component; the count of their non-empty lines is given (components plus one). The
        /// paths are relative to the load case working directory; the first one given is read. A
        /// SIMA wave elevation file lists no components, so it gives "0", as does a missing file.
        /// </summary>
        public static string GetNumberOfWaveComponentsFromBladedOrSimaFile(string loadcaseWorkingDirectory,
            string relativeBladedSeaFilePath, string relativeSimaWaveElevationFilePath,
            string relativeSimaWaveComponentsFilePath)
        {
            string relativePath = !string.IsNullOrEmpty(relativeBladedSeaFilePath)
                ? relativeBladedSeaFilePath
                : relativeSimaWaveComponentsFilePath;
            if (string.IsNullOrEmpty(relativePath))
            {
                return "0";
            }

            string path = Path.GetFullPath(Path.Combine(loadcaseWorkingDirectory ?? string.Empty, relativePath));
            if (!System.IO.File.Exists(path))
            {
                return "0";
            }

            return System.IO.File.ReadLines(path).Count(line => !string.IsNullOrWhiteSpace(line)).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The highest result case number in a results (SIN) file: the first field of its result
        /// cards. A path that is not rooted is taken in the folder. 0 when there are none.
        /// </summary>
        public static int HighestLoadCaseNumber(this string sinFilePath, string folder)
        {
            string path = Path.IsPathRooted(sinFilePath) || string.IsNullOrEmpty(folder) ? sinFilePath : Path.Combine(folder, sinFilePath);
            int highest = 0;
            using (var reader = new SifReader(System.IO.File.OpenRead(path)))
            {
                SifCard card;
                while ((card = reader.ReadCard()) != null)
                {
                    if (LoadCaseResultCards.Contains(card.Ident) && card.Data.Length > 0 && (int)card.Data[0] > highest)
                    {
                        highest = (int)card.Data[0];
                    }
                }
            }

            return highest;
        }

        private static int NumberOfCheckPoints(string projectFolder, string modelFile)
        {
            if (string.IsNullOrEmpty(modelFile))
            {
                return 0;
            }

            string path = Path.Combine(projectFolder ?? string.Empty, modelFile);
            if (!System.IO.File.Exists(path))
            {
                return 0;
            }

            return System.IO.File.ReadLines(path).Count(line => line.Contains("CheckPointId"));
        }
    }
}
