using System.Net;

namespace OBBEBEX.One.Compute.Core.PlatformClient.ApiErrors
{
    /// <summary>
    /// Represents an error caused by the requested service is reachable, but the service requires payment.
    /// </summary>
    public class PaymentRequiredErrorInfo : ApiErrorInfo
    {
        /// <summary>
        /// Possible reasons for the error.
        /// </summary>
        public enum Reason
        {
            /// <summary>
            /// The service requires credit.
            /// </summary>
            NoCredit,

            /// <summary>
            /// The service used to store job data no longer exists
            /// </summary>
            StorageExpired,
        }

        /// <summary>
        /// Create a new payment error response.
        /// </summary>
        /// <param name="declineReason">The reason for the error.</param>
        /// <param name="message">An optional message to return to the user.</param>
        public PaymentRequiredErrorInfo(Reason declineReason, string message = null)
            : base((int)HttpStatusCode.PaymentRequired, HttpStatusCode.PaymentRequired.ToString(), message)
        {
            // The reason tells apart payment cases that share status code 402.
            DeclineReason = declineReason;
        }

        /// <summary>
        /// The declined reason.
        /// </summary>
        public Reason DeclineReason { get; }
    }
}
