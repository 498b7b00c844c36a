/*
 * An immutable outcome of a validation check, created only through the factory methods because the
 * constructor is private. A passed result may still carry a message, which serves as a warning.
 */
using MELVENIX.Sesam.Wind.Common;

namespace SesamWindManager.Validation
{
    public record ValidationResult
    {
        public bool IsValid { get; }

        public string Message { get; }

        /// <summary>
        /// Detailed message including unique codes or filenames where relevant to allow searching in log files.
        /// </summary>
        public string DetailedMessage { get; }

        private ValidationResult(bool isValid, string message, string detailedMessage)
        {
            IsValid = isValid;
            Message = message;
            DetailedMessage = detailedMessage;
        }

        #region Factory methods

        /// <summary>
        /// Messages default to empty strings, so a plain pass carries no text.
        /// </summary>
        public static ValidationResult Passed(string message = "", string detailedMessage = "") => new(true, message, detailedMessage);
        /// <summary>
        /// With one argument, the same text serves as both the short and the detailed message.
        /// </summary>
        public static ValidationResult Failed(string message) => new(false, message, message);
        public static ValidationResult Failed(string message, string detailedMessage) => new(false, message, detailedMessage);

        #endregion
    }
}
