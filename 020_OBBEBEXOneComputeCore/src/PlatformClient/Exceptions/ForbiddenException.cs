using System;
using OBBEBEX.One.Compute.Core.PlatformClient.ApiErrors;

namespace OBBEBEX.One.Compute.Core.PlatformClient.Exceptions
{
    /// <summary>
    /// Thrown by a platform client when the platform answers 403 Forbidden.
    /// </summary>
    public class ForbiddenException : Exception
    {
        public ForbiddenException(ForbiddenErrorInfo errorInfo)
            : base(errorInfo.Message ?? errorInfo.StatusDescription)
        {
            ErrorInfo = errorInfo;
        }

        public ForbiddenErrorInfo ErrorInfo { get; }
    }
}
