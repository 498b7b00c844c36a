/*
 * Exception for input files that fail to download. It uses a default message when none is given
 * and passes the fixed value -100 to TerminateExecutionException.
 */
using System;
using OBBEBEX.One.Compute.Core.WorkerHost;

namespace OBBEBEX.One.Compute.Core.DataTransfer
{
  public class InputFileTransferException : TerminateExecutionException
  {
    public InputFileTransferException(string message = null, Exception innerException = null) :
      base(
        message ?? "Failed to download one or more input files. Terminating execution.",
        -100,
        innerException)
    {
    }
  }
}
