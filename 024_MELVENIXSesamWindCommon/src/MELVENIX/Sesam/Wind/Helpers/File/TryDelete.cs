namespace MELVENIX.Sesam.Wind.Helpers.File
{
    /// <summary>
    /// Deletes that do not stop the caller when they fail.
    /// </summary>
    public static class TryDelete
    {
        /// <summary>
        /// Deletes the file when it exists; false, with a warning in the log, when it cannot be deleted.
        /// </summary>
        public static bool File(string path)
        {
            return FileUtils.TryToDeleteFile(path, throwOnError: false);
        }
    }
}
