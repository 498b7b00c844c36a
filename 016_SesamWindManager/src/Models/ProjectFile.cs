namespace SesamWindManager.Models
{
    public class ProjectFile
    {
        public string? WorkspaceDirectory { get; set; }
        public string? FileName { get; set; }
        public string? FilePathInWorkspace { get; set; }
        public double Size { get; set; }

        /// <summary>
        /// A file that an analysis writes, which is not uploaded with the inputs of a cloud job.
        /// </summary>
        public bool IsOutputFile { get; set; }

        /// <summary>
        /// Invariant culture keeps the decimal separator in Size fixed whatever the user's locale.
        /// FilePathInWorkspace is left out of the text.
        /// </summary>
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} (WorkspaceDirectory: {1}, FileName: {2}, Size: {3})",
                GetType().Name, WorkspaceDirectory, FileName, Size);
        }
    }
}
