/*
 * Copies a ProjectFile's directory, file name and workspace-relative path, together with the given
 * plain and timestamped workspace names, into a new FileInformation without validating or changing
 * them.
 */
using MELVENIX.Sesam.Wind.StructureCompute;
using SesamWindManager.Models;
using MELVENIX.Sesam.Wind.Common;

namespace SesamWindManager.Providers;

internal static class FileInformationProvider
{
    public static FileInformation ToFileInformation(ProjectFile file, string workspaceName, string workspaceNameTimestamped)
    {
        var fileInformation = new FileInformation
        {
            WorkspaceName = workspaceName,
            WorkspaceNameTimeStamped = workspaceNameTimestamped,
            WorkspaceDirectory = file.WorkspaceDirectory,
            FileName = file.FileName,
            FilePathInWorkspace = file.FilePathInWorkspace
        };

        return fileInformation;
    }
}
