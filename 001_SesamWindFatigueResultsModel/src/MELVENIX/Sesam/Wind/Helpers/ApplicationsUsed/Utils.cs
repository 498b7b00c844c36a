using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using MELVENIX.Sesam.Wind.Helpers.Extensions;
using SesamWindFatigueResults;
using SesamWindModel;

namespace MELVENIX.Sesam.Wind.Helpers.ApplicationsUsed
{
    /// <summary>
    /// What a run records about itself in ApplicationsUsed.xml: the machine it ran on (disk space,
    /// memory, processors, operating system), the versions of the programs, the processing times.
    /// It lies in this project, beside the ApplicationsUsed model it reads.
    /// </summary>
    public static class Utils
    {
        private const string ApplicationsUsedFileName = "ApplicationsUsed.xml";

        private const long BytesInGb = 1024L * 1024L * 1024L;

        /// <summary>
        /// The free space, in whole GB, of the disk of the folder.
        /// </summary>
        public static long GetTotalFreeSpaceInGb(string folder)
        {
            var root = Path.GetPathRoot(Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder));
            return new DriveInfo(string.IsNullOrEmpty(root) ? "/" : root).TotalFreeSpace / BytesInGb;
        }

        /// <summary>
        /// The memory available to this process, in GB with one decimal.
        /// </summary>
        public static double GetAvailableMemoryInGb()
        {
            var info = GC.GetGCMemoryInfo();
            return System.Math.Round((info.TotalAvailableMemoryBytes - info.MemoryLoadBytes) / (double)BytesInGb, 1);
        }

        public static int GetAvailableProcessors()
        {
            return Environment.ProcessorCount;
        }

        /// <summary>
        /// The number of processes running on the machine.
        /// </summary>
        public static int GetAvailableProcesses()
        {
            return Process.GetProcesses().Length;
        }

        public static string GetMachineName()
        {
            return Environment.MachineName;
        }

        public static string GetOs()
        {
            return RuntimeInformation.OSDescription;
        }

        /// <summary>
        /// The names of the machine's disks, each replaced by a hash, so that the record tells
        /// how many disks there were and whether two runs used the same ones, but not their names.
        /// </summary>
        public static string GetObfuscatedGetDiskNames()
        {
            return string.Join(",", DriveInfo.GetDrives().Select(d => d.Name.GetStableHashCode().ReplaceDigitsWithLetters()));
        }

        /// <summary>
        /// The file version of the dll beside this program, string.Empty when there is none.
        /// </summary>
        public static string GetVersionOfThisDll(string dllName)
        {
            var path = Path.Combine(AppContext.BaseDirectory, dllName);
            if (!System.IO.File.Exists(path)) return string.Empty;
            return FileVersionInfo.GetVersionInfo(path).FileVersion ?? string.Empty;
        }

        /// <summary>
        /// The version with the parts it leaves out set to 0, so that 10.9 and 10.9.0.0 compare as
        /// equal.
        /// </summary>
        public static Version NormalizeVersion(Version version)
        {
            return new Version(version.Major, version.Minor, System.Math.Max(version.Build, 0), System.Math.Max(version.Revision, 0));
        }

        /// <summary>
        /// The workflow the run was made with, as its metadata records it; Undefined when not
        /// recorded.
        /// </summary>
        public static WorkflowType GetWorkflowType(SesamWindFatigueResultsAnalysisInformationMetaDataProjectSettings projectSettings)
        {
            return Enum.TryParse(projectSettings?.WorkflowType, out WorkflowType workflowType) ? workflowType : WorkflowType.Undefined;
        }

        /// <summary>
        /// The processing times of the programs of the run in the folder ("Wajac 12 sec. Sestra
        /// 40 sec. "), read from its ApplicationsUsed.xml, followed by those of its post-processing
        /// (the first Framework or Sesam Core folder in it that has the file). applicationsUsed and
        /// postProcessing are the records read (null when missing). includeErrorMessage adds the
        /// error messages of the programs.
        /// </summary>
        public static string GetProcessingTimeText(string folder, out SesamWindFatigueResults.SesamWindFatigueResults applicationsUsed,
            out SesamWindFatigueResults.SesamWindFatigueResults postProcessing, bool includeErrorMessage = true)
        {
            applicationsUsed = null;
            postProcessing = null;
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder)) return string.Empty;

            var text = System.IO.File.Exists(Path.Combine(folder, ApplicationsUsedFileName))
                ? SesamWindFatigueResultsModel.Operations.GetProcessingTimeSummary(folder, out applicationsUsed, includeErrorMessage)
                : string.Empty;

            var postProcessingFolder = Directory.GetDirectories(folder)
                .Where(d => Path.GetFileName(d).StartsWith("Framework", StringComparison.Ordinal) ||
                            Path.GetFileName(d).StartsWith("SesamCore", StringComparison.Ordinal))
                .OrderBy(d => d, StringComparer.Ordinal)
                .FirstOrDefault(d => System.IO.File.Exists(Path.Combine(d, ApplicationsUsedFileName)));
            if (postProcessingFolder != null)
            {
                text += SesamWindFatigueResultsModel.Operations.GetProcessingTimeSummary(postProcessingFolder, out postProcessing, includeErrorMessage);
            }
            return text;
        }
    }
}
