// Stand-in for the Sesam Insight integrator (MELVENIX.Sesam.Insight.Integrator.Upload): a file to
// upload to a private container.
using System.IO;

namespace MELVENIX.Sesam.Insight.Integrator.Upload
{
    /// <summary>
    /// A file on this machine and the name it gets in the container (its own name unless given).
    /// </summary>
    public class FileToUpload
    {
        public FileToUpload(string filePath, ContainerWorkspaceType workspaceType) : this(filePath, Path.GetFileName(filePath), workspaceType)
        {
        }

        public FileToUpload(string filePath, string fileName, ContainerWorkspaceType workspaceType)
        {
            FilePath = filePath;
            FileName = fileName;
            WorkspaceType = workspaceType;
        }

        public string FilePath { get; }

        public string FileName { get; }

        public ContainerWorkspaceType WorkspaceType { get; }
    }
}
