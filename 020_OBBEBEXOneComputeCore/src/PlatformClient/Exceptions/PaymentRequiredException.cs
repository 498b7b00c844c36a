using System;
using OBBEBEX.One.Compute.Core.PlatformClient.ApiErrors;

namespace OBBEBEX.One.Compute.Core.PlatformClient.Exceptions
{
    /// <summary>
    /// Thrown by a platform client when the platform answers 402 Payment Required.
    /// </summary>
    public class PaymentRequiredException : Exception
    {
        public PaymentRequiredException(PaymentRequiredErrorInfo errorInfo)
            : base(errorInfo.Message ?? errorInfo.StatusDescription)
        {
            ErrorInfo = errorInfo;
        }

        public PaymentRequiredErrorInfo ErrorInfo { get; }
    }
}
