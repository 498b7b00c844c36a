using System;
using System.IO;

namespace MELVENIX.Sesam.Wind.Logger
{
    /// <summary>
    /// Hands out the logs and owns the one log file, SesamWindManager.log, that all of them write
    /// to. The file lies in the user's local application data folder until
    /// SetLogOutputDirectory moves it, e.g. into the opened workspace folder.
    /// </summary>
    public static class LoggerFactory
    {
        public const string LogFileName = "SesamWindManager.log";

        private static readonly object WriteLock = new object();

        public static LogLevel Level { get; set; } = LogLevel.Debug;

        public static string LogOutputDirectory { get; private set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SesamWindManager");

        public static string LogOutputPath => Path.Combine(LogOutputDirectory, LogFileName);

        public static bool LogFileExists => File.Exists(LogOutputPath);

        public static ISWiMLog CreateLogger(Type type)
        {
            return new SWiMLog(type?.FullName ?? string.Empty);
        }

        public static ISWiMLog CreateLogger(string name)
        {
            return new SWiMLog(name ?? string.Empty);
        }

        public static void SetLogOutputDirectory(string directory)
        {
            if (string.IsNullOrEmpty(directory)) return;
            lock (WriteLock)
            {
                LogOutputDirectory = directory;
            }
        }

        internal static void WriteLine(string line)
        {
            lock (WriteLock)
            {
                try
                {
                    Directory.CreateDirectory(LogOutputDirectory);
                    File.AppendAllText(LogOutputPath, line + Environment.NewLine);
                }
                catch (IOException)
                {
                    // A log that cannot be written must not stop the program.
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }
    }
}
