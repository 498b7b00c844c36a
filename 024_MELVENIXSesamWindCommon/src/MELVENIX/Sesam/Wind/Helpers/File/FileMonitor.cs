using System;
using System.IO;

namespace MELVENIX.Sesam.Wind.Helpers.File
{
    /// <summary>
    /// Watches the files of a folder (not its subfolders) that match a pattern, e.g. "WAJAC*.INP",
    /// and raises OnFileUpdated when one is written, created or renamed to a matching name.
    /// </summary>
    public sealed class FileMonitor : IDisposable
    {
        private readonly FileSystemWatcher watcher;

        public event EventHandler OnFileUpdated;

        public FileMonitor(string folder, string filePattern)
        {
            watcher = new FileSystemWatcher(folder, filePattern)
            {
                NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.FileName | NotifyFilters.Size,
                IncludeSubdirectories = false
            };
            watcher.Changed += FileUpdated;
            watcher.Created += FileUpdated;
            watcher.Renamed += FileUpdated;
            watcher.EnableRaisingEvents = true;
        }

        private void FileUpdated(object sender, FileSystemEventArgs e)
        {
            OnFileUpdated?.Invoke(this, e);
        }

        public void Dispose()
        {
            watcher.EnableRaisingEvents = false;
            watcher.Dispose();
        }
    }
}
