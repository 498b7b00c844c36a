/*
 * Writes each log entry to the Trace listeners at the matching level, to standard output and to a
 * file opened by the constructor, and also echoes errors to standard error. Each entry is a
 * timestamp, a tab, the source, a colon and a tab, then the level tag and message, for example
 * 14:03:07 GMT, then Worker, then ERROR - disk full, when timestamps are in UTC. The async methods
 * do the same work: only the stderr write is truly awaited, and the file write runs synchronously
 * inside LogAsync. After Dispose, file writes stop while console and trace output continue.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using OBBEBEX.One.Compute.Core.ServiceContracts;

namespace OBBEBEX.One.Compute.StorageLibrary.Logging
{
    /// <summary>
    /// A logger implementation that logs to a file. The filename is by default oc_output.txt.
    /// </summary>
    public class FileLogger : ILogger, IDisposable
    {
        private const string DefaultLogFile = "oc_output.txt";
        private StreamWriter logWriter;

        public FileLogger(string logFileName = DefaultLogFile)
        {
            // File.Create overwrites any existing file of that name, so each logger starts a fresh
            // log.
            var logFile = File.Create(logFileName);
            logWriter = new StreamWriter(logFile);
        }

        public void LogError(string source, string message)
        {
            var logMessage = GetCurrentTime() + "\t" + source + ":\tERROR - " + message;

            Trace.TraceError(logMessage);

            Console.Error.WriteLine(logMessage);
            Log(logMessage);
        }

        public async Task LogErrorAsync(string source, string message)
        {
            var logMessage = GetCurrentTime() + "\t" + source + ":\tERROR - " + message;

            Trace.TraceError(logMessage);

            await Console.Error.WriteLineAsync(logMessage);
            await LogAsync(logMessage);
        }

        public void LogWarning(string source, string message)
        {
            var logMessage = GetCurrentTime() + "\t" + source + ":\tWARNING - " + message;

            Trace.TraceWarning(logMessage);

            Log(logMessage);
        }

        public async Task LogWarningAsync(string source, string message)
        {
            var logMessage = GetCurrentTime() + "\t" + source + ":\tWARNING - " + message;

            Trace.TraceWarning(logMessage);
            
            await LogAsync(logMessage);
        }

        public void LogInformation(string source, string message)
        {
            var logMessage = GetCurrentTime() + "\t" + source + ":\tINFO - " + message;

            Trace.TraceInformation(logMessage);

            Log(logMessage);
        }

        public async Task LogInformationAsync(string source, string message)
        {
            var logMessage = GetCurrentTime() + "\t" + source + ":\tINFO - " + message;

            Trace.TraceInformation(logMessage);

            await LogAsync(logMessage);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                lock (this.logWriter)
                {
                    logWriter.Dispose();
                    // Clearing the field is what makes Log skip the file once disposed.
                    logWriter = null;
                }
            }
        }

        private static string GetCurrentTime()
        {
            return LogHelper.GetTimestamp();
        }

        private async Task LogAsync(string logMessage)
        {
            Log(logMessage);
            // Returns an already completed task, so awaiting LogAsync adds no asynchrony.
            await Task.CompletedTask;
        }

        private void Log(string logMessage)
        {
            Console.WriteLine(logMessage);
            if (logWriter != null)
            {
                lock (this.logWriter)
                {
                    logWriter.WriteLine(logMessage);
                    // Flushing after every line keeps the file current even if the process ends
                    // without Dispose.
                    logWriter.Flush();
                }
            }
        }
    }
}
