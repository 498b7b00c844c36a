/*
 * Holds the outcome of an id check. The message is set whether or not the check passed.
 * InnerException holds a regex timeout when one occurred.
 */
using System;

namespace OBBEBEX.One.Compute.Core.IdValidation
{
    public class ValidationResult
    {
        public ValidationResult(bool isValid, string message, Exception innerException)
        {
            IsValid = isValid;
            Message = message;
            InnerException = innerException;
        }
        public bool IsValid { get; }

        public string Message { get;  }

        public Exception InnerException { get; }
    }
}
