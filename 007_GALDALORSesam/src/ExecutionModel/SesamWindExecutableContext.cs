/*
 * Base settings for Sesam Wind tasks: arguments, completion text, several working-directory paths,
 * a container URL and a config path. The static application finder is shared by every instance,
 * and whether it is set decides IsCloudContext.
 */
using System.Collections.Generic;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel;

namespace GALDALOR.Sesam.ExecutionModel
{
    public class SesamWindExecutableContext : ExecutableTaskContextBase
    {
        /// <summary>
        /// Static, so assigning it switches IsCloudContext for every context in the process, not
        /// just one instance.
        /// </summary>
        public static IApplicationFinder CurrentApplicationFinder { get; set; }
        public static bool IsCloudContext => CurrentApplicationFinder != null;

        public string Arguments { get; set; }

        public string CompletionMessage { get; set; }

        public string InitialWorkingDirectory { get; set; }

        public string WorkingDirectory { get; set; }

        public string WorkingDirectoryBlob { get; set; }

        public string StaticLoadCaseWorkingDirectory { get; set; }

        public List<string> FrameworkWorkingDirectories { get; set; }

        public string ClientWorkingDirectory { get; set; }
        public string AppVersionServiceLocatorConfigPath { get; set; }

        public string ContainerUrl { get; set; }

        /// <summary>
        /// Returns ClientWorkingDirectory unless it is null or empty, otherwise WorkingDirectory,
        /// which may itself be null.
        /// </summary>
        public string GetClientWorkingDirectory()
        {
            if (!string.IsNullOrEmpty(ClientWorkingDirectory))
            { return ClientWorkingDirectory; }

            return WorkingDirectory;
        }
    }
}
