using System;

namespace MELVENIX.Sesam.Wind.StructureCompute
{
    /// <summary>
    /// A status line from the compute client for the user.
    /// </summary>
    public class LogStatusUpdateEventArgs : EventArgs
    {
        public LogStatusUpdateEventArgs(string status)
        {
            Status = status;
        }

        public string Status { get; }
    }
}
