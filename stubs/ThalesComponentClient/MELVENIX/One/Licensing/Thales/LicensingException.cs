// Stand-in for MELVENIX.One.Licensing (the MELVENIX wrapper of the Thales licensing client).
using System;

namespace MELVENIX.One.Licensing.Thales
{
    /// <summary>
    /// Thrown when the licence client refuses a licence. ErrorCode is the licence client's status.
    /// </summary>
    public class LicensingException : Exception
    {
        public LicensingException(string message, int errorCode)
            : base(message)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; }
    }
}
