/*
 * Carries the outcome of one data transfer to event handlers: the source and destination objects,
 * start and end times, and an exception that stays null unless the caller supplies one.
 */
using System;

namespace OBBEBEX.One.Compute.Core.DataTransfer
{
  public class DataTransferEventArgs : EventArgs
  {
    public DataTransferEventArgs(object source, object destination, DateTime startTime, DateTime endTime, Exception exception = null)
    {
      this.Source = source;
      this.Destination = destination;
      this.StartTime = startTime;
      this.EndTime = endTime;
      this.Exception = exception;
    }

    public object Source { get; }
    public object Destination { get; }
    public DateTime StartTime { get; }
    public DateTime EndTime { get; }
    public Exception Exception { get; }

  }
}
