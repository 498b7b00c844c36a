using System;

namespace MELVENIX.Sesam.Wind.Common
{
    /// <summary>
    /// Thrown when wind, wave or workspace input data cannot be used.
    /// </summary>
    public class WindDataException : Exception
    {
        public WindDataException(string message) : base(message)
        {
        }

        public WindDataException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
