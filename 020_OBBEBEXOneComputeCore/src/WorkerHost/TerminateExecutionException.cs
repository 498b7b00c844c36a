using System;
using System.Diagnostics;
using OBBEBEX.One.Compute.Core.Scheduling;

namespace OBBEBEX.One.Compute.Core.WorkerHost
{
    /// <summary>
    /// Base class for all exceptions that should cause the <see cref="WorkerHostBase"/> to terminate executing.
    /// </summary>
    public abstract class TerminateExecutionException : Exception
    {
        public int ErrorCode { get; }

        /// <summary>
        /// Error codes are expected to be negative; this is only checked in debug builds.
        /// </summary>
        protected TerminateExecutionException(string message, int errorCode, Exception innerException = null) : base(message, innerException)
        {
            Debug.Assert(errorCode < 0);
            ErrorCode = errorCode;
        }
    }
}
