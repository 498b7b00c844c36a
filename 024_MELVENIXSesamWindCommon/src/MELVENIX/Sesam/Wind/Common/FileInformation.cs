namespace MELVENIX.Sesam.Wind.Common
{
    /// <summary>
    /// A workspace file to upload or download: where it lies in the workspace and which
    /// workspace it belongs to.
    /// </summary>
    public class FileInformation
    {
        public FileInformation()
        {
        }

        public FileInformation(string description, string filePath)
        {
            Description = description;
            FilePath = filePath;
            FileName = System.IO.Path.GetFileName(filePath);
        }

        public string Description { get; set; }

        public string FilePath { get; set; }

        public string WorkspaceName { get; set; }

        public string WorkspaceNameTimeStamped { get; set; }

        public string WorkspaceDirectory { get; set; }

        public string FileName { get; set; }

        /// <summary>
        /// The same path as FilePath, under the name the program sets.
        /// </summary>
        public string FilePathInWorkspace { get => FilePath; set => FilePath = value; }
    }
}
