using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using MELVENIX.Sesam.Wind.Helpers.AVM;
using MELVENIX.Sesam.Wind.Logger;

namespace MELVENIX.Sesam.Wind.Helpers.AppStarter
{
    /// <summary>
    /// Starts the programs that show the workspace's folders, files and models: the file
    /// explorer, the text viewer, the web browser, and the Sesam programs Xtract and Framework as
    /// the Application Version Manager finds them. Each returns the started process, or null when
    /// nothing could be started.
    /// </summary>
    public static class StartApplication
    {
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        public const string Xtract = "Xtract";
        public const string Framework = "Framework";

        /// <summary>
        /// Shows the folder in the file explorer (explorer.exe on Windows, the desktop's file
        /// manager elsewhere).
        /// </summary>
        public static Process StartExplorer(string folder)
        {
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                Log.Error($"{nameof(StartExplorer)}: folder not found: '{folder}'");
                return null;
            }

            return OperatingSystem.IsWindows()
                ? Start("explorer.exe", Path.GetFullPath(folder), null)
                : OpenWithShell(Path.GetFullPath(folder));
        }

        /// <summary>
        /// Opens the file in the text editor that the settings name, or in the program the
        /// system opens such files with when no editor is set.
        /// </summary>
        public static Process OpenTextFileViewer(string folder, string fileName, string textEditor)
        {
            var filePath = Path.GetFullPath(Path.Combine(folder ?? string.Empty, fileName ?? string.Empty));
            if (!System.IO.File.Exists(filePath))
            {
                Log.Error($"{nameof(OpenTextFileViewer)}: file not found: '{filePath}'");
                return null;
            }

            return string.IsNullOrWhiteSpace(textEditor)
                ? OpenWithShell(filePath)
                : Start(textEditor, filePath, Path.GetDirectoryName(filePath));
        }

        /// <summary>
        /// Opens a web address (http or https) in the browser when isWebAddress is true, and
        /// otherwise a local file or folder with the program the system opens it with.
        /// </summary>
        public static Process OpenWebPage(string address, bool isWebAddress)
        {
            if (string.IsNullOrEmpty(address))
            {
                return null;
            }

            if (isWebAddress)
            {
                if (!Uri.TryCreate(address, UriKind.Absolute, out var uri) ||
                    (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
                {
                    Log.Error($"{nameof(OpenWebPage)}: not a web address: '{address}'");
                    return null;
                }

                return OpenWithShell(uri.AbsoluteUri);
            }

            var path = Path.GetFullPath(address);
            if (!System.IO.File.Exists(path) && !Directory.Exists(path))
            {
                Log.Error($"{nameof(OpenWebPage)}: not found: '{path}'");
                return null;
            }

            return OpenWithShell(path);
        }

        /// <summary>
        /// Opens the model file in the folder with Xtract.
        /// </summary>
        public static Process StartXtract(string folder, string fileName)
        {
            return StartSesamProgram(Xtract, fileName, folder);
        }

        /// <summary>
        /// Runs the Framework input file with Framework, in the file's folder.
        /// </summary>
        public static Process StartFramework(string filePath)
        {
            return StartSesamProgram(Framework, Path.GetFileName(filePath), Path.GetDirectoryName(Path.GetFullPath(filePath ?? string.Empty)));
        }

        private static Process StartSesamProgram(string application, string fileName, string folder)
        {
            var exe = InstalledVersions.GetExe(application);
            if (string.IsNullOrEmpty(exe))
            {
                Log.Error($"{application} is not installed in the Application Version Manager.");
                return null;
            }

            return Start(exe, fileName, folder);
        }

        private static Process Start(string program, string argument, string workingDirectory)
        {
            var startInfo = new ProcessStartInfo(program) { UseShellExecute = false };
            if (!string.IsNullOrEmpty(argument))
            {
                startInfo.ArgumentList.Add(argument);
            }

            if (!string.IsNullOrEmpty(workingDirectory))
            {
                startInfo.WorkingDirectory = workingDirectory;
            }

            Log.Info($"Starting '{program}' '{argument}' in '{workingDirectory}'");
            return Process.Start(startInfo);
        }

        private static Process OpenWithShell(string target)
        {
            Log.Info($"Opening '{target}'");
            return Process.Start(new ProcessStartInfo(target) { UseShellExecute = true });
        }
    }
}
