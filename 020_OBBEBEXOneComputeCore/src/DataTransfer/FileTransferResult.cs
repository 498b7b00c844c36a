/*
 * Holds the outcome of one file transfer: the source file, a message and a WorkStatus value. The
 * constructor sets all three and none can change afterwards.
 */
using OBBEBEX.One.Compute.Core.Scheduling;

namespace OBBEBEX.One.Compute.Core.DataTransfer
{
  public class FileTransferResult
  {
    public FileTransferResult(string sourceFile, string message, WorkStatus transferStatus)
    {
      this.SourceFile = sourceFile;
      this.Message = message;
      this.TransferStatus = transferStatus;
    }

    public string SourceFile { get; }
    public string Message { get; }
    public WorkStatus TransferStatus { get; }
  }
}
