/*
 * Wraps another logger and forwards each call only when its level passes the process-wide
 * threshold in LogHelper, so one setting controls verbosity for every FilteredLogger. The check
 * uses TraceLevel ordering (Off 0, Error 1, Warning 2, Info 3, Verbose 4), and a level passes when
 * it is at or below the threshold. With MaxLogLevel at Warning, errors and warnings reach the
 * inner logger while information calls are dropped.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using OBBEBEX.One.Compute.Core.ServiceContracts;

namespace OBBEBEX.One.Compute.StorageLibrary.Logging
{
    public class FilteredLogger : ILogger, IDisposable
    {
        private readonly ILogger innerLogger;

        public FilteredLogger(ILogger innerLogger)
        {
            // A null inner logger is rejected here, so no forwarding call has to check for it.
            this.innerLogger = innerLogger ?? throw new ArgumentNullException(nameof(innerLogger), "An inner logger must be given");
        }

        public void LogError(string source, string message)
        {
            if (ShouldLog(TraceLevel.Error))
            {
                this.innerLogger.LogError(source, message);
            }
        }

        public async Task LogErrorAsync(string source, string message)
        {
            if (ShouldLog(TraceLevel.Error))
            {
                await this.innerLogger.LogErrorAsync(source, message);
            }
        }

        public void LogWarning(string source, string message)
        {
            if (ShouldLog(TraceLevel.Warning))
            {
                this.innerLogger.LogWarning(source, message);
            }
        }

        public async Task LogWarningAsync(string source, string message)
        {
            if (ShouldLog(TraceLevel.Warning))
            {
                await this.innerLogger.LogWarningAsync(source, message);
            }
        }

        public void LogInformation(string source, string message)
        {
            if (ShouldLog(TraceLevel.Info))
            {
                this.innerLogger.LogInformation(source, message);
            }
        }

        public async Task LogInformationAsync(string source, string message)
        {
            if (ShouldLog(TraceLevel.Info))
            {
                await this.innerLogger.LogInformationAsync(source, message);
            }
        }

        /// <summary>
        /// Disposes the inner logger only if it implements IDisposable; otherwise does nothing.
        /// </summary>
        public void Dispose()
        {
            (this.innerLogger as IDisposable)?.Dispose();
        }

        private static bool ShouldLog(TraceLevel level)
        {
            return LogHelper.ShouldLog(level);
        }
    }
}
