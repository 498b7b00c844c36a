using System.Net;

namespace OBBEBEX.One.Compute.Core.PlatformClient.ApiErrors
{
    /// <summary>
    /// Represents an error caused by forbidden access to a service.
    /// </summary>
    public class ForbiddenErrorInfo : ApiErrorInfo
    {
        /// <summary>
        /// Possible reasons for an forbidden response.
        /// </summary>
        public enum Reason
        {
            /// <summary>
            /// User do not have access to the selected application.
            /// </summary>
            NoApplicationAccess,

            /// <summary>
            /// User is not connected to the account holder requested.
            /// </summary>
            UserNotConnectedToAccount,

            /// <summary>
            /// No account holder with the given id was found.
            /// </summary>
            AccountNotPresent,
        }

        /// <summary>
        /// Create a new Forbidden error response.
        /// </summary>
        /// <param name="declineReason">The reason for the error.</param>
        /// <param name="message">An optional message to return to the user.</param>
        public ForbiddenErrorInfo(Reason declineReason, string message = null)
            : base((int)HttpStatusCode.Forbidden, HttpStatusCode.Forbidden.ToString(), message)
        {
            // The reason tells apart forbidden cases that share status code 403.
            DeclineReason = declineReason;
        }

        /// <summary>
        /// The declined reason.
        /// </summary>
        public Reason DeclineReason { get; }
    }
}
