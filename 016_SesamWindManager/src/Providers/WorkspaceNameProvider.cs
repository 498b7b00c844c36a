using System;
using System.Globalization;
using System.IO;

namespace SesamWindManager.Providers
{
    /// <summary>
    /// Gives the name of a workspace (the name of its folder) and, for a cloud job, that name
    /// with the time the provider was made. The time is taken once, so every use of one provider
    /// gives the same timestamped name.
    /// </summary>
    public class WorkspaceNameProvider : IWorkspaceNameProvider
    {
        private const string TimestampFormat = "yyyyMMdd_HHmmss";

        /// <param name="workspacePath">The workspace folder, or the workspace (setup) file in it.</param>
        public WorkspaceNameProvider(string workspacePath)
        {
            var folder = Directory.Exists(workspacePath)
                ? workspacePath
                : Path.GetDirectoryName(workspacePath);
            WorkspaceName = Path.GetFileName((folder ?? string.Empty).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
            WorkspaceNameTimestamped = WorkspaceName + "_" + DateTime.Now.ToString(TimestampFormat, CultureInfo.InvariantCulture);
        }

        /// <inheritdoc />
        public string WorkspaceName { get; }

        /// <inheritdoc />
        public string WorkspaceNameTimestamped { get; }
    }
}
